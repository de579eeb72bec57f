using UnityEngine;

/// <summary>
/// Plays the time-back sound when a rewind key is pressed and rewinds remain.
/// </summary>
public class Hat : MonoBehaviour{

    public AudioSource aud;

	// Use this for initialization
	void Start () {
        aud = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {
        if (Player.instance.life > 0)//check whether player can time back
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Keypad0))//time back
            {
                aud.Play();
            }
        }
    }
}
