/*
 * Turns a lever handle after a character touches it, then opens a group of boxes. OnTriggerEnter2D
 * sets isTouch, and Update then calls rotationHandle each frame until the handle has turned
 * rotationHandleAngle degrees. At that point the boxes become triggers, fade out, spawn boomEffect
 * and can free anotherSwitch. Update also restores the closed state on every frame that the boy's
 * time-back input is active while the player lives.
 */
using UnityEngine;

public class BoxSwitch : MonoBehaviour {

    public GameObject[] box;
    public GameObject handle;
    public GameObject boomEffect;
    public AudioClip boxBoomAudio;
    public AudioClip openSwitchAudio;

    private float rotationCount;
    public bool isTouch;
    public bool isOpenSwitch;

    private AudioSource aud;

    public bool isHaveAnotherSwitch;

    public float fadeSpeed = 2;
    public float rotationHandleAngle =60;
    public float rotationHandleSpeed =90;
    public GameObject anotherSwitch;

    void Start () {
        aud = GetComponent<AudioSource> ();
    }
	
	void Update () {
        // Holding this state every frame cancels any fade and keeps the handle closed; isTouch is
        // cleared, so turning needs a fresh trigger entry.
        if (GameController.instance.currentRole == GameController.CurrentRole.boy && (ControllerOfMoblie.instance.getIsTimeBack ()) && (Player.instance.life > 0)) {
            CancelInvoke ("fadeOut");
            setIsTriggerFalse ();
            setOpacity ();
            rotationCount = 0;
            // The handle's starting rotation is no rotation at all.
            handle.transform.rotation = Quaternion.identity;
            isOpenSwitch = false;
            isTouch = false;
        }

        if (isTouch && !isOpenSwitch) {
            rotationHandle ();
        }
    }

    private void OnTriggerEnter2D (Collider2D other) {
        if (other.tag == "Player" || other.tag == "Shadom" || other.tag == "Boy" || other.tag == "Girl") {
            if (handle != null) {
                isTouch =  true;
                playAudio (openSwitchAudio);
            }
        }
    }

    public void setIsTriggerTrue () {
        for (int i =0; i < box.Length; i++) {
            box[i].GetComponent<BoxCollider2D> ().isTrigger = true;
        }
    }

    public void setIsTriggerFalse () {
        for (int i = 0; i < box.Length; i++) {
            box[i].GetComponent<BoxCollider2D> ().isTrigger = false;
        }
    }

    public void doBoomEffect () {
        for (int i = 0; i < box.Length; i++) {
            Instantiate (boomEffect, box[i].GetComponent<Transform> ().position, Quaternion.identity);
        }

    }

    public void setOpacity () {
        for (int i = 0; i < box.Length; i++) {
            box[i].GetComponent<SpriteRenderer> ().color = new Color(255,255,255,1);
        }
    }

    public void fadeOut () {
        for (int i = 0; i < box.Length; i++) {
            float alpha = box[i].GetComponent<SpriteRenderer> ().color.a;
            box[i].GetComponent<SpriteRenderer> ().color = new Color (255, 255, 255, alpha - fadeSpeed * Time.deltaTime);
        }

        // box must hold at least one element, since only box[0]'s alpha decides when the fade
        // stops.
        if (box[0].GetComponent<SpriteRenderer> ().color.a <= 0) {
            CancelInvoke ("fadeOut");
        }
    }

    public void rotationHandle () {
        // The check runs before the turn, so opening comes one call after the limit is passed. At
        // speed 90 with 0.02 s frames each call adds 1.8: the 34th call reaches 61.2, and the 35th
        // opens the boxes when the angle is 60.
        if (rotationCount >= rotationHandleAngle) {
            setIsTriggerTrue ();
            InvokeRepeating ("fadeOut", 0, Time.deltaTime);
            doBoomEffect ();
            playAudio (boxBoomAudio);
            if (isHaveAnotherSwitch) {
                // A non-kinematic body is moved by physics, so the other switch starts to fall and
                // collide.
                anotherSwitch.GetComponent<Rigidbody2D> ().isKinematic = false;
            }
            isTouch = false;
            isOpenSwitch = true;
        }
        else {
           handle.transform.Rotate( new Vector3 (0,0,-rotationHandleSpeed*Time.deltaTime));
            rotationCount += rotationHandleSpeed * Time.deltaTime;
        }

    }

    /// <summary>
    /// All sounds share one AudioSource, so a new clip cuts off the current one.
    /// </summary>
    public void playAudio (AudioClip newClip) {
        aud.clip = newClip;
        aud.Play ();
    }


}
