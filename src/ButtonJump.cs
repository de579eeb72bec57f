/*
 * Fades a UI jump button in from transparent and positions it by screen aspect ratio; pressing it
 * sets the shared controller's jump flag. Start zeroes alpha and places the button, then
 * FixedUpdate raises alpha until it reaches 255.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonJump : MonoBehaviour {
    public float fadeSpeed;
    private bool isFade;
    private Image image;
    public float buttonX;
    private float adaptatedButtonX;
    public float buttonY;
    private float adaptatedButtonY;
    // Use this for initialization
	void Start () {
        image = GetComponent<Image>();
        isFade = true;
        image.color = new Color(255, 255, 255, 0);
        screenAdaptation();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setIsJumpButtonDown() {
        ControllerOfMoblie.instance.isJump = true;
    }

    void FixedUpdate() {
        if (isFade) {
            if (image.color.a < 255) {
                // Alpha rises by fadeSpeed per second of fixed timestep.
                image.color = new Color(255, 255, 255, image.color.a + fadeSpeed * Time.deltaTime);
            }
            else if (image.color.a >= 255) {
                isFade = false;
            }
        }
    }

    void screenAdaptation()
    {
        // Scales buttonX percent by aspect relative to 16:9; e.g. 1920x1080 gives factor 1, so
        // buttonX 50 yields 0.5.
        adaptatedButtonX = (float)Screen.width / Screen.height / (16f/9) * (buttonX/100);
        adaptatedButtonY = buttonY / 100;
        transform.position = new Vector3(adaptatedButtonX, adaptatedButtonY, 90);
    }
}
