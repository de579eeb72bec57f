/*
 * Drives the boy from mobile and keyboard input and keeps his animation, collider modes and sounds
 * in step with his motion. Update first applies input to the Rigidbody2D in move, then changeState
 * picks a BoyState from the resulting velocity. Next, state applies that state's colliders,
 * animator value and audio, and changeDirection flips the sprite. Input is applied only while the
 * boy is the active role, but the role-switch and R-key stops run every frame regardless.
 */
using UnityEngine;

public class Boy : MonoBehaviour {

    public enum BoyState { Idle, Walk, JumpUp, JumpDown };
    public BoyState boyState;

    public float jumpSpeed;
    public float walkSpeed;
    private float horizontal;
    private float horizontalTemp;

    public AudioClip jumpUpAudio;
    public AudioClip jumpDownAudio;
    public AudioClip walkAudio;
    private float jumpDownSpeed;
    public float musicVolumeConstant;

    private AudioSource aud;

    private Animator ani;
    private Rigidbody2D rig;

    public GameObject hatCollision;
    public GameObject footCollision;

    private EdgeCollider2D hatEdgeCollider2D;
    private BoxCollider2D footBoxCollider2D;



    void Start () {
        hatEdgeCollider2D = hatCollision.GetComponent<EdgeCollider2D> ();
        footBoxCollider2D = footCollision.GetComponent<BoxCollider2D> ();
        ani = GetComponent<Animator> ();
        aud = GetComponent<AudioSource> ();
        rig = GetComponent<Rigidbody2D> ();
    }
	
	void Update () {
        move ();
        changeState (horizontal);
        state ();
        changeDirection ();
        reStart ();
        whenChangeRole ();

    }

    public void move () {
        if (GameController.instance.currentRole == GameController.CurrentRole.boy) {
            horizontal = ControllerOfMoblie.instance.getHorizontal ();

            // Velocity is written when the input changes or is pinned at full left or right. A
            // steady partial or zero input leaves x to physics, so letting go sets x to 0 once,
            // and after that only physics changes it.
            if (horizontalTemp != horizontal || horizontal == -1 || horizontal == 1) {
                rig.velocity = new Vector2 (horizontal * walkSpeed, rig.velocity.y);
            }
            horizontalTemp = horizontal;

            if (ControllerOfMoblie.instance.getIsjump () || Input.GetKeyDown (KeyCode.W) || Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.JoystickButton0)) {
                // Jumping is allowed only from the ground states, and the mobile jump flag is
                // cleared only when a jump actually starts.
                if (boyState == BoyState.Walk || boyState == BoyState.Idle) {
                    rig.velocity = new Vector2 (rig.velocity.x, jumpSpeed);
                    playAudio (jumpUpAudio);
                    ControllerOfMoblie.instance.isJump = false;
                }
            }
        }
    }

    public void changeDirection () {
        int direction = 1;

        // Inputs within ±0.05 give direction 0, which leaves the scale, and so the last facing,
        // unchanged.
        if (horizontal > 0.05f) {
            direction = 1;
        }
        else if (horizontal < -0.05f) {
            direction = -1;
        }
        else {
            direction = 0;
        }

        if (direction != 0) {
            transform.localScale = new Vector2 (direction, 1);
        }
    }

    public void whenChangeRole () {
        if (ControllerOfMoblie.instance.getIsChange () || Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.JoystickButton1)) {
            horizontal = 0;
            rig.velocity = new Vector2 (0, 0);
        }
    }

    public void reStart () {
        if (Input.GetKeyDown (KeyCode.R)) {
            rig.velocity = new Vector2 (0, 0);
        }
    }

    public void state () {
        // Animator value per state: Idle 0, Walk 1, JumpUp 2, JumpDown 3.
        switch (boyState) {
            case BoyState.Idle:
                hatEdgeCollider2D.isTrigger = false;
                footBoxCollider2D.isTrigger = false;
                // On the ground a fall is over; a later bump is no landing.
                jumpDownSpeed = 0;
                ani.SetInteger ("boyState", 0);
                // Turning off looping lets the walk clip finish its current pass and then stop,
                // instead of being cut off.
                if (aud.clip == walkAudio) {
                    aud.loop = false;
                }

                break;
            case BoyState.JumpUp:

                // While rising, both hat and foot are triggers, so neither blocks movement.
                hatEdgeCollider2D.isTrigger = true;
                footBoxCollider2D.isTrigger = true;
                ani.SetInteger ("boyState", 2);
                break;
            case BoyState.Walk:

                hatEdgeCollider2D.isTrigger = false;
                footBoxCollider2D.isTrigger = false;
                jumpDownSpeed = 0;
                ani.SetInteger ("boyState", 1);
                playAudio (walkAudio);
                break;
            case BoyState.JumpDown:

                hatEdgeCollider2D.isTrigger = true;
                // While falling only the foot is solid, so the boy lands on the foot while the hat
                // still passes through.
                footBoxCollider2D.isTrigger = false;
                ani.SetInteger ("boyState", 3);
                aud.loop = false;
                // Saved on each falling frame; the value is negative, e.g. -12 while dropping, and
                // sets the landing volume in playAudio.
                jumpDownSpeed = gameObject.GetComponent<Rigidbody2D> ().velocity.y;

                break;



        }

    }

    public void changeState (float horizontal) {
        if (rig.velocity.y < -0.1f) {
           
            checkWhenChangeState (BoyState.JumpDown);
        }
        else if (rig.velocity.y > 0.1f) {
            
            checkWhenChangeState (BoyState.JumpUp);
        }
        else if (Mathf.Abs (horizontal) >= 0.01f) {
            
               checkWhenChangeState (BoyState.Walk);
        }
        else {
          
            checkWhenChangeState (BoyState.Idle);
        }

    }

    /// <summary>
    /// Each target state is refused from one current state: Idle and Walk from JumpUp, JumpUp from
    /// JumpDown, and JumpDown from Idle. So a jump can only end by falling first, an upward bounce
    /// while falling stays JumpDown, and moving down from Idle leaves the state at Idle.
    /// </summary>
    public void checkWhenChangeState (BoyState newState) {
        switch (newState) {
            case BoyState.Idle:
                if (boyState != BoyState.JumpUp) {
                    boyState = newState;
                }

                break;
            case BoyState.JumpUp:
                if (boyState != BoyState.JumpDown) {
                    boyState = newState;
                }

                break;
            case BoyState.JumpDown:
                if (boyState != BoyState.Idle) {
                    boyState = newState;
                }

                break;
            case BoyState.Walk:
                if (boyState != BoyState.JumpUp) {
                    boyState = newState;
                }

                break;
        }

    }

    public void playAudio (AudioClip newClip) {
        if (newClip == walkAudio) {
            // This is called each frame while walking, so the clip starts again only once nothing
            // is playing, not every frame.
            if (!aud.isPlaying) {
                aud.clip = newClip;
                aud.loop = true;
                aud.volume = 1;
                aud.Play ();
            }
        }
        else if (newClip == jumpDownAudio) {
            
                aud.clip = newClip;
                aud.loop = false;
                // Volume grows with fall speed: with musicVolumeConstant 0.05 and a stored speed
                // of -12 it is 0.6. On the ground the stored speed is 0, so the sound is silent.
                aud.volume = musicVolumeConstant*(-jumpDownSpeed);
               aud.Play ();            
        }
        else if (newClip == jumpUpAudio) {
            aud.clip = jumpUpAudio;
            aud.loop = false;
            aud.volume = 1;
            aud.Play ();
        }
        else {
            aud.clip = newClip;
            aud.Play ();
        }
    }

    public void OnCollisionEnter2D (Collision2D col) {
        // Every collision plays the landing sound, using the speed stored in the JumpDown state
        // of the fall just ended, or 0 once on the ground.
        playAudio (jumpDownAudio);
    }

}
