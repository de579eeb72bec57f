/*
 * Shows its English or Chinese text to match GameController's language, checked once in Start.
 * goToSteam opens a fixed store web page through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonFullVersion : MonoBehaviour {

    public Text engText;
    public Text chiText;


    void Start () {
        checkLanguage ();
	}
	

	void Update () {
		
	}


    //检查语言状态
    public void checkLanguage () {
        //中文
        if (GameController.instance.language == GameController.Language.chinese) {
            engText.gameObject.SetActive (false);
            chiText.gameObject.SetActive (true);
        }

        if (GameController.instance.language == GameController.Language.english) {
            engText.gameObject.SetActive (true);
            chiText.gameObject.SetActive (false);
        }
    }

    //跳转到steam商店页面
    public void goToSteam () {

        // Application.OpenURL hands the address to the system's default handler, usually the web
        // browser.
        Application.OpenURL ("https://store.steampowered.com/app/1046740/Lonely/");

    }
}
