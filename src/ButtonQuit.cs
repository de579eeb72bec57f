/*
 * A quit button that fades in and is placed relative to the screen's aspect ratio; QuitGame ends
 * the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonQuit : MonoBehaviour {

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

    //退出游戏
    public void QuitGame () {
        // Application.Quit has no effect when running in the editor, only in a built player.
        Application.Quit ();
    }

    private void FixedUpdate () {
        if (isFade) {
            // Alpha keeps rising each physics step until it reaches 255.
            if (image.color.a < 255) {
                image.color = new Color (255, 255, 255, image.color.a + fadeSpeed * Time.deltaTime);
            }
            else if (image.color.a >= 255) {
                isFade = false;
            }
        }
    }

    void screenAdaptation () {
        // Placement works as in the other buttons: on a 1920×1080 screen the factor is exactly 1,
        // so x is buttonX/100 and y is buttonY/100.
        adaptatedButtonX = (float) Screen.width / Screen.height / 1.7777778f * (buttonX / 100);
        adaptatedButtonY = buttonY / 100;

        transform.position = new Vector3 (adaptatedButtonX, adaptatedButtonY, 90);

    }
}
