/*
 * The right-move counterpart of ButtonLeft: it fades in, places itself by aspect ratio and writes
 * press and release into the four ControllerOfMoblie button flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonRight : MonoBehaviour {

    public float fadeSpeed;
    bool isFade;
    private Image image;

    public float buttonX;
    float adaptatedButtonX;
    public float buttonY;
    float adaptatedButtonY;

    void Start () {
        image = GetComponent<Image> ();
        isFade = true;

        image.color = new Color (255, 255, 255, 0);

        screenAdaptation ();
    }
	

	void Update () {
       
    }

    //设置相应bool值
    public void setIsRightButtonDown () {
        // As in ButtonLeft, each setter clears the left flags and the other right flag, so only
        // the latest press or release stays recorded.
        ControllerOfMoblie.instance.isLeftButtonDonw = false;
        ControllerOfMoblie.instance.isLeftButtonUp = false;
        ControllerOfMoblie.instance.isRightButtonDonw = true;
        ControllerOfMoblie.instance.isRightButtonUp = false;
    }
    public void setIsRightButtonUp () {
        ControllerOfMoblie.instance.isLeftButtonDonw = false;
        ControllerOfMoblie.instance.isLeftButtonUp = false;
        ControllerOfMoblie.instance.isRightButtonUp = true;
        ControllerOfMoblie.instance.isRightButtonDonw = false;
    }

    private void FixedUpdate () {
        if (isFade) {
            // Alpha keeps rising until it reaches 255.
            if (image.color.a < 255) {
                // With fadeSpeed 50 and a 0.02 s fixed step, alpha grows by 1 each step.
                image.color = new Color (255, 255, 255, image.color.a + fadeSpeed * Time.deltaTime);
            }
            else if (image.color.a >= 255) {
                isFade = false;
            }
        }
    }

    //尺寸自适应
    void screenAdaptation () {
        // Example: 1440×1080 gives 1.333/1.778 = 0.75, so buttonX 800 places x at 6 rather than 8.
        adaptatedButtonX = (float) Screen.width / Screen.height / 1.7777778f * (buttonX / 100);
        adaptatedButtonY = buttonY / 100;

        transform.position = new Vector3 (adaptatedButtonX, adaptatedButtonY, 90);

    }
}
