/*
 * Fades a role-switch button in and places it for the screen's aspect ratio. setIsChannge swaps
 * GameController's current role between boy and girl and leaves any other role as it is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonChange : MonoBehaviour {

    public float fadeSpeed;
    bool isFade;
    private Image image;


    public float buttonX;
    float adaptatedButtonX;
    public float buttonY;
    float adaptatedButtonY;

    private void Awake () {
        


    }

    void Start () {
        image = GetComponent<Image> ();
        isFade = true;

        image.color = new Color (255, 255, 255, 0);

        screenAdaptation ();

    }
	

	void Update () {

        


    }

    //人物线路切换
    public void setIsChannge () {
        if (GameController.instance.currentRole == GameController.CurrentRole.boy) {
            GameController.instance.currentRole = GameController.CurrentRole.girl;
        }
        else if (GameController.instance.currentRole == GameController.CurrentRole.girl) {
            GameController.instance.currentRole = GameController.CurrentRole.boy;
        }
    }

    private void FixedUpdate () {
        if (isFade) {
            // Alpha keeps rising until it reaches 255.
            if (image.color.a < 255) {
                // Time.deltaTime inside FixedUpdate is the fixed step, so alpha rises by fadeSpeed
                // per second of physics time.
                image.color = new Color (255, 255, 255, image.color.a + fadeSpeed * Time.deltaTime);
            }
            else if (image.color.a >= 255) {
                isFade = false;
            }
        }
    }

    //尺寸自适应
    void screenAdaptation () {
        // The cast keeps the width/height division from being integer division. x scales with
        // aspect: 1920×1080 gives a factor of 1, so buttonX 500 yields 5, while 1024×768 gives
        // 0.75, so it yields 3.75.
        adaptatedButtonX = (float) Screen.width / Screen.height / 1.7777778f * (buttonX / 100);
        adaptatedButtonY = buttonY / 100;

        transform.position = new Vector3 (adaptatedButtonX, adaptatedButtonY, 90);

    }
}
