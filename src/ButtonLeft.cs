/*
 * A left-move button for mobile play that fades in and positions itself like the other buttons,
 * and reports press and release to ControllerOfMoblie through four shared flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonLeft : MonoBehaviour {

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

    //设置相应的bool值
    public void setIsLeftButtonDonw () {
        // Each setter leaves exactly one of the four left/right flags true, so pressing left also
        // clears any right press or release still recorded.
        ControllerOfMoblie.instance.isLeftButtonDonw = true;
        ControllerOfMoblie.instance.isLeftButtonUp = false;
        ControllerOfMoblie.instance.isRightButtonDonw = false;
        ControllerOfMoblie.instance.isRightButtonUp = false;
    }
    public void setIsLeftButtonUp () {
        ControllerOfMoblie.instance.isLeftButtonUp = true;
        ControllerOfMoblie.instance.isLeftButtonDonw = false;
        ControllerOfMoblie.instance.isRightButtonDonw = false;
        ControllerOfMoblie.instance.isRightButtonUp = false;
    }

    private void FixedUpdate () {
        if (isFade) {
            // Alpha rises until it reaches 255.
            if (image.color.a < 255) {
                // fadeSpeed is per second of fixed time, because Time.deltaTime returns the fixed
                // step inside FixedUpdate.
                image.color = new Color (255, 255, 255, image.color.a + fadeSpeed * Time.deltaTime);
            }
            else if (image.color.a >= 255) {
                isFade = false;
            }
        }
    }

    //按钮尺寸自适应
    void screenAdaptation () {
        // Example: on a 2560×1080 screen the factor is 2.37/1.78 ≈ 1.33, so buttonX -600 places x
        // at about -8; y is buttonY divided by 100 with no aspect change.
        adaptatedButtonX = (float) Screen.width / Screen.height / 1.7777778f * (buttonX / 100);
        adaptatedButtonY = buttonY / 100;

        transform.position = new Vector3 (adaptatedButtonX, adaptatedButtonY, 90);

    }
}
