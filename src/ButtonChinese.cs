/*
 * Sets the language to Chinese and stores 2 under the PlayerPrefs key languageState, the same key
 * ButtonEnglish sets to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonChinese : MonoBehaviour {

    void Start () {

	}
	

	void Update () {
		
	}
    //修改语言状态
    public void changeLanguage () {
        GameController.instance.language = GameController.Language.chinese;
        saveLanguageState ();
    }

    void saveLanguageState () {
        PlayerPrefs.SetInt ("languageState", 2);
    }
}
