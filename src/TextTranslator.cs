/*
 * Refreshes its Text from Language.Get(KEY) on each enable and on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTranslator : MonoBehaviour {

	public string KEY;

	void OnEnable ()
	{
		UpdateText ();
	}

	public void UpdateText ()
	{
		GetComponent<Text>().text = Language.Get(KEY);

	}
}
