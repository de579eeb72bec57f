using UnityEngine;

/// <summary>
/// Kept across scene loads: the active role, the language, the open-door request, and the start
/// points of the level that made it.
/// </summary>
public class GameController : MonoBehaviour {

    public static GameController instance;

    public enum CurrentRole { boy, girl };
    public CurrentRole currentRole;

    public enum Language { english, chinese };
    public Language language;

    public bool isOpenDoor;

    public Vector3 pStartPos;
    public Vector3 sStartPos;

    void Awake () {
        // A level's own controller takes over from the one kept from the scene before.
        if (instance != null) {
            Destroy (instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad (gameObject);
        readLanguageState ();
    }

    //读取语言状态
    void readLanguageState () {
        // 1 is English and 2 Chinese, as ButtonEnglish and ButtonChinese save it; unset leaves English.
        int languageState = PlayerPrefs.GetInt ("languageState");
        if (languageState == 1) {
            language = Language.english;
        }

        if (languageState == 2) {
            language = Language.chinese;
        }
    }
}
