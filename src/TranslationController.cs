/*
 * Applies a language through Language.SwitchLanguage and refreshes every found Text that has a
 * TextTranslator. On enable it applies English and then the saved LanguageText pref.
 * TranslationClick saves the choice before applying it.
 */
using UnityEngine;
using UnityEngine.UI;
public class TranslationController : MonoBehaviour {


	public Sprite[] CountryImage;
	public Font[] Fonts;
	public Text[] Texts;



	void OnEnable()
	{
		ChangeLanguageTo("EN");
		ResetLanguages ();
	}

	void Start () {
	
	}


	void ChangeLanguageTo(string newLanguage)
	{
		Language.SwitchLanguage(newLanguage);

		// FindObjectsOfType returns only active objects, so inactive texts refresh through their
		// own OnEnable instead.
		Text[] tempTexts = FindObjectsOfType<Text>();

		for(int i=0; i<tempTexts.Length; i++)
		{
			if(tempTexts[i].gameObject.GetComponent<TextTranslator>()!= null)
			{
				tempTexts[i].gameObject.GetComponent<TextTranslator>().UpdateText();
			}
		}

	}

	public void TranslationClick(string lan)
	{
		PlayerPrefs.SetString("LanguageText",lan);
		ChangeLanguageTo(lan);
	}
	public void TranslationSound(int Num)
	{
		PlayerPrefs.SetInt("LanguageSound",Num);
	}

	void PlayNationalSounds()
	{
	
	}
	void ResetLanguages()
	{
		string languageText = PlayerPrefs.GetString("LanguageText");
		ChangeLanguageTo(languageText);
	}
}
