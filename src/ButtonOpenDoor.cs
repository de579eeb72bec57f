/*
 * A button that fades in, sets its position from the screen size and, when pressed, sets
 * GameController's isOpenDoor flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonOpenDoor : MonoBehaviour {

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

    //设置bool值
    public void setIsOpenDoor () {
        // This only ever sets the flag to true; nothing in this class clears it.
        GameController.instance.isOpenDoor = true;
    }

    private void FixedUpdate () {
        if (isFade) {
            // The fade keeps going until alpha reaches 255.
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
        // x shrinks on narrower screens: 1280×1024 gives a factor of about 0.70, so buttonX 400
        // becomes about 2.8 instead of 4, and z stays fixed at 90.
        adaptatedButtonX = (float) Screen.width / Screen.height / 1.7777778f * (buttonX / 100);
        adaptatedButtonY = buttonY / 100;

        transform.position = new Vector3 (adaptatedButtonX, adaptatedButtonY, 90);

    }
}
