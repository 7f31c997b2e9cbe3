/*
 * Loads the scene named in LevelName in the background behind a progress slider, and shows one of
 * five fact panels picked at random. Start hides every fact, starts the load with scene activation
 * held back, then reveals one fact. Update copies the load progress to the slider and allows
 * activation once progress passes 0.8.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour
{
    private float num;
    public string LevelName;
    public Slider loadingSlider;

    AsyncOperation asyncOper = null;
    public GameObject Fact1,Fact2,Fact3,Fact4,Fact5;

    // Use this for initialization
    void Start()
    {
        Fact1.SetActive(false);
        Fact2.SetActive(false);
        Fact3.SetActive(false);
        Fact4.SetActive(false);
        Fact5.SetActive(false);
        startLoading();
        FactsShowing();
    }

    public void startLoading()
    {
        StartCoroutine(load());
    }

    public void FactsShowing()
    {
        // The integer overload of Random.Range excludes its maximum, so i is 0 to 4, and each
        // value matches one fact.
        int i = Random.Range(0,5);
        if (i == 0)
        {
            Fact1.SetActive(true);
        }
        if (i == 1)
        {
            Fact2.SetActive(true);
        }
        if (i == 2)
        {
            Fact3.SetActive(true);
        }
        if (i == 3)
        {
            Fact4.SetActive(true);
        }
        if (i == 4)
        {
            Fact5.SetActive(true);
        }
    }

    IEnumerator load()
    {
        asyncOper = Application.LoadLevelAsync(LevelName);
        // While activation is held back, Unity stops progress at 0.9, so the 0.8 threshold in
        // Update can be reached; a threshold of 0.9 or more would never switch scenes.
        asyncOper.allowSceneActivation = false;
        yield return asyncOper;
    }

    public void ActivateScene()
    {
        asyncOper.allowSceneActivation = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The slider therefore stops near 0.9 until the new scene takes over.
        loadingSlider.value = asyncOper.progress;
        if (asyncOper.progress > 0.8f)
        {
            ActivateScene();
        }
    }
}
