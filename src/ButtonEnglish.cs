/*
 * Sets the language to English and stores 1 under the PlayerPrefs key languageState, which
 * ButtonChinese sets to 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonEnglish : MonoBehaviour {

    void Start () {

	}
	

	void Update () {
		
	}

    //修改语言状态
    public void changeLanguage () {
        GameController.instance.language = GameController.Language.english;
        saveLanguageState ();
    }

    void saveLanguageState () {
        PlayerPrefs.SetInt ("languageState", 1);
    }
}
