/*
 * A restart button that fades in from transparent, sets its position from the screen's aspect
 * ratio and, when pressed, raises the isRestart flag on ControllerOfMoblie.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fading restart button; it asks ControllerOfMoblie to reload the scene.
/// </summary>
public class ButtonRestart : MonoBehaviour {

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

        // Alpha 0 is the starting point that the FixedUpdate fade raises from.
        image.color = new Color (255, 255, 255, 0);

        screenAdaptation ();
    }
	

	void Update () {
        
    }

    public void setIsRestart () {
        // This only raises the flag; the button does nothing else toward the restart.
        ControllerOfMoblie.instance.isRestart = true;
    }

    private void FixedUpdate () {
        if (isFade) {
            // Alpha is raised each physics step until it reaches 255.
            if (image.color.a < 255) {
                image.color = new Color (255, 255, 255, image.color.a + fadeSpeed * Time.deltaTime);
            }
            else if (image.color.a >= 255) {
                isFade = false;
            }
        }
    }

    //尺寸自适应
    void screenAdaptation () {
        // Screen.width is cast before dividing; otherwise 1920/1080 would be the integer 1 and the
        // aspect factor would be lost.
        adaptatedButtonX = (float) Screen.width / Screen.height / 1.7777778f * (buttonX / 100);
        adaptatedButtonY = buttonY / 100;

        transform.position = new Vector3 (adaptatedButtonX, adaptatedButtonY, 90);

    }
}
