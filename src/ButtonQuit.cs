using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fading button that quits the application.
/// </summary>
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
        // Application.Quit has no effect in the editor.
        Application.Quit ();
    }

    private void FixedUpdate () {
        if (isFade) {
            Color c = image.color;
            // Alpha keeps rising each physics step until it reaches 255; Color clamps it.
            if (c.a < 255) {
                float alpha = image.color.a;
                image.color = new Color (255, 255, 255, alpha + fadeSpeed * Time.deltaTime);
            }
            else if (image.color.a >= 255) {
                isFade = false;
            }
        }
    }

    void screenAdaptation () {
        // X is scaled by the screen aspect over 16:9; at exactly 16:9 it is just buttonX/100.
        adaptatedButtonX = (Screen.width * 1.0f / (Screen.height * 1.0f)) / (1.7777778f) * (buttonX / 100);
        adaptatedButtonY = buttonY / 100;

        transform.position = new Vector3 (adaptatedButtonX, adaptatedButtonY, 90);

    }
}
