/*
 * Each frame shows this button's English or Chinese text to match GameController's language and
 * hides the other; with any other language value both keep their current state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonBegin : MonoBehaviour {

    public Text engText;
    public Text chiText;

    void Start () {
       
	}
	
	
	void Update () {
        checkLanguage ();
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
}
