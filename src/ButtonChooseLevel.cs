/*
 * A level button that keeps its English or Chinese text in step with GameController's language
 * each frame and loads the scene whose build index is correspondScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonChooseLevel : MonoBehaviour {

    public Text engText;
    public Text chiText;

    public int correspondScene;

    void Start () {

    }


    void Update () {
        checkLanguage ();
    }

    //前往本身对应的关卡
    public void goToCorrespondScene () {
        // correspondScene is used as a build index, not a scene name.
        SceneManager.LoadScene (correspondScene);
    }

    //检查语言状态
    public void checkLanguage () {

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
