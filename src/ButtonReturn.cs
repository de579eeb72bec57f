/*
 * A fading, screen-placed button that goes back to the first scene; returnMainScenes destroys the
 * GameController and Transiton objects before loading build index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonReturn : MonoBehaviour {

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

    //返回游戏主界面
    public void returnMainScenes() {
        // Both instances must be set when this runs. Destroy is deferred to the end of the frame,
        // so they stay reachable for the rest of this call.
        Destroy (GameController.instance.gameObject);
        Destroy (Transiton.instance.gameObject);
        SceneManager.LoadScene (0);

    }

    private void FixedUpdate () {
        if (isFade) {
            // Alpha keeps rising until it reaches 255.
            if (image.color.a < 255) {
                // Each fixed step adds fadeSpeed times the fixed timestep to alpha.
                image.color = new Color (255, 255, 255, image.color.a + fadeSpeed * Time.deltaTime);
            }
            else if (image.color.a >= 255) {
                isFade = false;
            }
        }
    }

    //尺寸自适应
    void screenAdaptation () {
        adaptatedButtonX = (float) Screen.width / Screen.height / 1.7777778f * (buttonX / 100);
        adaptatedButtonY = buttonY / 100;

        transform.position = new Vector3 (adaptatedButtonX, adaptatedButtonY, 90);

    }
}
