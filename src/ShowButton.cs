/*
 * Shows and hides on-screen prompts, one kind per ButtonPicture value. NO1 and NO2 fade out on the
 * first move or jump key. NO3 and NO4 fade in when the Player enters their trigger, then fade out
 * on their own R or Space key. Fades run as repeating invokes that step the sprite's alpha, and
 * the object is destroyed once it is fully transparent.
 */
using UnityEngine;

public class ShowButton : MonoBehaviour
{
    public float fadeSpeed;
    public ButtonPicture buttonPicture;
    public enum ButtonPicture { NO1, NO2, NO3, NO4 };

    private SpriteRenderer spriteRenderer;

    public bool isTouch;

    // Use this for initialization
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        if (buttonPicture == ButtonPicture.NO3)
        {
            DontDestroyOnLoad(gameObject);
        }

    }

    // Update is called once per frame
    void Update()
    {
        switch (buttonPicture)
        {
            case ButtonPicture.NO1:
                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) ||Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.RightArrow))
                {
                    fade("fadeOut");
    
                }
                break;
            case ButtonPicture.NO2:
                if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Keypad8))
                {
                    fade("fadeOut");
                }
                break;
            case ButtonPicture.NO3:
                if (isTouch)
                {
                    fade("fadeIn");
                    // Removing the trigger collider means the prompt can fade in only once.
                    DestroyImmediate(GetComponent<BoxCollider2D>());
                    isTouch = false;
                }

                if (Input.GetKeyDown(KeyCode.R)|| Input.GetKeyDown(KeyCode.Keypad3))
                {
                    // Stopping a running fade-in first keeps it from raising alpha while the
                    // fade-out lowers it.
                    CancelInvoke("fadeIng");
                    fade("fadeOut");
                }
                break;
            case ButtonPicture.NO4:
                if (isTouch)
                {
                    fade("fadeIn");
                    DestroyImmediate(GetComponent<BoxCollider2D>());
                    isTouch = false;
                }

                if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Keypad0))
                {
                    CancelInvoke("fadeIng");
                    fade("fadeOut");
                }
                break;
        }

    }

    public void fade(string fade)
    {
        switch (fade)
        {
            case "fadeIn":
                {
                    // The repeat interval is the frame time at the moment of the call, so the fade
                    // steps at roughly the frame rate.
                    InvokeRepeating("fadeIng", 0f, Time.deltaTime);
                    break;
                }
            case "fadeOut":
                {
                    InvokeRepeating("fadeOuting", 0f, Time.deltaTime);
                    break;
                }
        }
    }
    public void fadeIng()
    {
        if (spriteRenderer.color.a < 1)
        {
            // For example, with fadeSpeed 2 and 0.02 s steps, alpha rises 0.04 per call and
            // reaches 1 in 25 calls.
            float newAlpha = spriteRenderer.color.a + fadeSpeed * Time.deltaTime;
            spriteRenderer.color = new Color(255, 255, 255, newAlpha);
        }
        else
        {
            CancelInvoke("fadeIng");
        }
    }

    public void fadeOuting()
    {
        if (spriteRenderer.color.a > 0)
        {
            float newAlpha = spriteRenderer.color.a - fadeSpeed * Time.deltaTime;
            spriteRenderer.color = new Color(255, 255, 255, newAlpha);
        }
        else
        {
            CancelInvoke("fadeOuting");
            // Reaching zero alpha ends the prompt: the object is destroyed, not just hidden.
            DestroyImmediate(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the Player tag arms NO3 and NO4; Update reads the flag.
        if (other.tag == "Player")
        {
            isTouch = true;
        }
    }
}
