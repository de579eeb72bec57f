/*
 * An end-of-story button that, once in Start, picks the text pair for its endForm and shows the
 * one matching GameController's language. endStory destroys GameController's object and loads
 * build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonEnd : MonoBehaviour {

    

    public Text endStoryEngText;
    public Text endStoryChiText;

    public Text continueStoryEngText;
    public Text continueStorChiText;

    Text engText;
    Text chiText;

    public enum EndForm { storyEnd, storyContinue };
    public EndForm endForm;

    void Start () {
        // chooseText must run first, since engText and chiText stay null until it assigns them and
        // checkLanguage reads them.
        chooseText ();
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


    //结束故事
    public void endStory () {
        Destroy (GameController.instance.gameObject);
        SceneManager.LoadScene (0);
    }

    //选择要显示的文本
    public void chooseText () {
        if (endForm == EndForm.storyEnd) {
            engText = endStoryEngText;
            chiText = endStoryChiText;
            
        }

        if (endForm == EndForm.storyContinue) {
            engText = continueStoryEngText;
            chiText = continueStorChiText;

        }

    }
}
