using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One a scene: the flags that the on-screen buttons set, read together with the keys by the
/// characters.
/// </summary>
public class ControllerOfMoblie : MonoBehaviour {

    public static ControllerOfMoblie instance;

    public bool isJump;
    public bool isLeftButtonDonw, isLeftButtonUp;
    public bool isRightButtonDonw, isRightButtonUp;
    public bool isRestart;
    public bool isTimeBack;

    private GameController.CurrentRole lastRole;

    void Awake () {
        instance = this;
    }

    void Update () {
        // The flag stays up until Player.makeShadom takes it.
        if (Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Keypad0)) {
            isTimeBack = true;
        }

        if (isRestart || Input.GetKeyDown (KeyCode.R)) {
            isRestart = false;
            SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
        }
    }

    void LateUpdate () {
        lastRole = GameController.instance.currentRole;
    }

    //按钮优先于键盘
    public float getHorizontal () {
        if (isLeftButtonDonw) {
            return -1;
        }
        if (isRightButtonDonw) {
            return 1;
        }
        return Input.GetAxis ("Horizontal");
    }

    public bool getIsjump () {
        // The tap's flag stays up until a character jumps and clears it.
        return isJump || Input.GetKeyDown (KeyCode.W) || Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.Keypad8);
    }

    public bool getIsTimeBack () {
        return isTimeBack || Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Keypad0);
    }

    /// <summary>
    /// True in the frame in which ButtonChange switched the role.
    /// </summary>
    public bool getIsChange () {
        return GameController.instance.currentRole != lastRole;
    }
}
