/*
 * Drives the player's punches. Each frame, while the ThirdPersonCharacter on the object tagged
 * MyPlayer reports isHit, a punch check repeats every half second; it is cancelled when isHit
 * turns false. The check damages, through EnemyHealthManager, each PlayerHandler object within
 * mindistance of Player. killmannumber counts kills and selects which Enemy entry KiDramaAeYaar
 * and EnemyEnd act on.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class EnemyScriptController : MonoBehaviour
{
    public GameObject Player;
    public PlayerHandler[] Enemy;
    public float mindistance;
    public GameObject GangsterHealthBar;
    ThirdPersonCharacter thirdperson;

    public int killmannumber;
    // Use this for initialization
    void Start()
    {
        Debug.Log("Enemy Script Manager Start");
        // With Enemy cleared, the first Update fills it with the PlayerHandler objects present
        // then. Objects that appear later are not added.
        Enemy = null;
        thirdperson = GameObject.FindGameObjectWithTag("MyPlayer").GetComponent<ThirdPersonCharacter>();
    }

    public void KiDramaAeYaar()
    {
        Vector3 ScaleC = GangsterHealthBar.transform.localScale;
        ScaleC = new Vector3(ScaleC.x + 1 , ScaleC.y, ScaleC.z);
        GangsterHealthBar.transform.localScale = ScaleC;

        // The x scale grows by 1 per call, so a bar starting at 0 or more always passes this
        // check.
        if (ScaleC.x >= 1)
        {
            for (int i = 0; i < Enemy.Length; i++)
            {
                if (i == killmannumber)
                {
                    Enemy[i].gameObject.GetComponent<Animator>().SetBool("Dead", true);
                    Debug.Log("reaction is true..........");
                    // EnemyEnd runs six seconds later and hides the entry chosen by killmannumber
                    // at that moment.
                    Invoke("EnemyEnd", 6);
                }
            }
        }
    }
    public void EnemyEnd()
    {
        for (int i = 0; i < Enemy.Length; i++)
        {
            if (i == killmannumber)
            {
                    Enemy[i].gameObject.SetActive(false);
                    Debug.Log("enemyy killed" + i);
            }
        }
    }
    void TestPunchHitOnEnemy()
    {
        for (int i = 0; i < Enemy.Length; i++)
        {
            if (Enemy[i] != null)
            {
                Debug.Log("TestPunchHitOnEnemy is called");

                float distance = Vector3.Distance(Player.transform.position, Enemy[i].gameObject.transform.position);
                if (distance < mindistance)
                {
                   // Assumes each in-range PlayerHandler object also has an EnemyHealthManager.
                   Enemy[i].gameObject.GetComponent<EnemyHealthManager>().Damage();
                    Debug.Log("here in TestPunchHitOnEnemy");
                }
            }
        }
    }
    void Update()
    {
        if (Enemy == null)
        {
            Enemy = FindObjectsOfType<PlayerHandler>();
        }
        if (thirdperson.isHit == true )
        {
            // Do punch here
            if (!IsInvoking("TestPunchHitOnEnemy"))
            {
                InvokeRepeating("TestPunchHitOnEnemy", 0.5f, 0.5f);
            }
        }
        else
        {
            CancelInvoke("TestPunchHitOnEnemy");
        }
    }
}
