/*
 * Drives the girl character from the shared mobile controller and the keyboard. Each frame Update
 * reads input, derives a GirlState from the rigidbody's vertical speed and that input, applies the
 * state to the foot collider, animator and audio, and flips the sprite. Input is read only while
 * GameController marks the girl as the current role, but the state, the facing, and the restart
 * and role-change resets run every frame. jumpDownSpeed links state and playAudio: the fall speed
 * recorded in JumpDown sets the landing sound's volume.
 */
using UnityEngine;

public class Girl : MonoBehaviour {

    public GirlState girlState;
    public float jumpSpeed;
    public float walkSpeed;

    public AudioClip jumpUpAudio, jumpDownAudio, walkAudio;
    private float jumpDownSpeed;
    public float musicVolumeConstant;
    private AudioSource aud;

    private Animator ani;
    private Rigidbody2D rig;

    public GameObject footCollision;
    private BoxCollider2D footBoxCollider2D;

    private float horizontal;
    private float horizontalTemp;

    public enum GirlState { Idle, Walk, JumpUp, JumpDown };

    // Use this for initialization
    void Awake()
    {
        ani = GetComponent<Animator>();
    }
    void Start () {
        footBoxCollider2D = footCollision.GetComponent<BoxCollider2D>();

        ani = GetComponent<Animator>();
        aud = GetComponent<AudioSource>();
        rig = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Order matters here. state() acts on the state changeState just chose, and the role-change
    /// reset runs last, so its zeroed horizontal is first used by the next frame's changeState and
    /// changeDirection.
    /// </summary>
    void Update()
    {
        move();
        changeState(horizontal);
        state();

        changeDirection();
        reStart();
        whenChangeRole();
    }

    public void move()
    {
        if (GameController.instance.currentRole == GameController.CurrentRole.girl)
        {
            horizontal = ControllerOfMoblie.instance.getHorizontal();
            // x velocity is rewritten only when the input changed or sits at full tilt. If a
            // partial input such as 0.5 is held for two frames, the second frame leaves the
            // physics-driven x velocity alone.
            if (horizontalTemp != horizontal || horizontal == -1 || horizontal == 1)
            {
                rig.velocity = new Vector2(horizontal * walkSpeed, rig.velocity.y);
            }
            horizontalTemp = horizontal;


            // A jump starts only from Walk or Idle, and the controller's jump flag is cleared only
            // when the jump is taken.
            if (ControllerOfMoblie.instance.getIsjump() || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Keypad8))
            {
                if (girlState == GirlState.Walk || girlState == GirlState.Idle)
                {
                    rig.velocity = new Vector2(rig.velocity.x, jumpSpeed);
                    playAudio(jumpUpAudio);
                    ControllerOfMoblie.instance.isJump = false;
                }
            }
        }
    }
    /// <summary>
    /// Inputs within ±0.05 count as none and keep the last facing; otherwise the x scale becomes 1
    /// or -1, which mirrors the sprite.
    /// </summary>
    public void changeDirection()
    {
        int direction = 1;
        if (horizontal > 0.05f)//tiny amount of err
        {
            direction = 1;
        }
        else if (horizontal < -0.05f)//tiny amount of err
        {
            direction = -1;
        }
        else
        {
            direction = 0;
        }

        if (direction != 0)
        {
            transform.localScale = new Vector2(direction, 1);
        }
    }
    public void whenChangeRole()
    {
        // Zeroing both the stored input and the velocity stops the girl from sliding on once a
        // role change is pressed.
        if (ControllerOfMoblie.instance.getIsChange() || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Keypad0))
        {
            horizontal = 0;
            rig.velocity = new Vector2(0, 0);
        }
    }
    public void reStart()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            rig.velocity = new Vector2(0, 0);
        }
    }
    /// <summary>
    /// Only JumpUp makes the foot collider a trigger, so the rising girl passes through what her
    /// feet touch. Idle only clears the walk clip's loop flag, so the current step sound finishes
    /// instead of being cut.
    /// </summary>
    public void state()
    {
        switch (girlState)
        {
            case GirlState.Idle:
                footBoxCollider2D.isTrigger = false;
                // On the ground a fall is over; a later bump is no landing.
                jumpDownSpeed = 0;

                ani.SetInteger("girlState", 0);

                if (aud.clip == walkAudio)
                {
                    aud.loop = false;
                }
                break;
            case GirlState.JumpUp:
                footBoxCollider2D.isTrigger = true;

                ani.SetInteger("girlState", 2);
                break;
            case GirlState.Walk:
                footBoxCollider2D.isTrigger = false;
                jumpDownSpeed = 0;

                ani.SetInteger("girlState", 1);
                playAudio(walkAudio);
                break;
            case GirlState.JumpDown:
                footBoxCollider2D.isTrigger = false; 

                ani.SetInteger("girlState", 3);
                aud.loop = false;
                jumpDownSpeed = gameObject.GetComponent<Rigidbody2D>().velocity.y;
                break;
        }
    }
    /// <summary>
    /// A vertical speed beyond ±0.1 requests a jump state. Otherwise a |horizontal| of at least
    /// 0.01 requests Walk, and anything smaller requests Idle.
    /// </summary>
    public void changeState(float horizontal)
    {
        if (rig.velocity.y < -0.1f)
        {
            checkWhenChangeState(GirlState.JumpDown);
        }
        else if (rig.velocity.y > 0.1f)
        {
            checkWhenChangeState(GirlState.JumpUp);
        }
        else
        {
            if (Mathf.Abs(horizontal) >= 0.01f)
            {
                checkWhenChangeState(GirlState.Walk);
            }
            else
            {
                checkWhenChangeState(GirlState.Idle);
            }
        }
    }
    /// <summary>
    /// Each guard blocks one transition, which fixes the jump cycle. The state goes from Idle or
    /// Walk to JumpUp while vy &gt; 0.1 and stays JumpUp at the apex, where vy is near 0. It
    /// becomes JumpDown once vy &lt; -0.1, then Idle or Walk on landing. Idle cannot go straight to
    /// JumpDown, but Walk can.
    /// </summary>
    public void checkWhenChangeState(GirlState newState)
    {
        switch (newState)
        {
            case GirlState.Idle:
                {
                    if (girlState != GirlState.JumpUp)
                    {
                        girlState = newState;
                    }
                    break;
                }
            case GirlState.JumpUp:
                {
                    if (girlState != GirlState.JumpDown)
                    {
                        girlState = newState;
                    }
                    break;
                }
            case GirlState.JumpDown:
                {
                    if (girlState != GirlState.Idle)
                    {
                        girlState = newState;
                    }
                    break;
                }
            case GirlState.Walk:
                {
                    if (girlState != GirlState.JumpUp)
                    {
                        girlState = newState;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// The walk clip starts only when nothing is playing and then loops, so calling this every Walk
    /// frame does not restart it. Landing volume is musicVolumeConstant times the negated fall
    /// speed. For example, 0.05 with a recorded speed of -10 gives 0.5, and it gives 0 once Idle or
    /// Walk has reset the speed.
    /// </summary>
    public void playAudio(AudioClip newClip)
    {
        if (newClip == walkAudio)
        {
            if (!aud.isPlaying)
            {
                aud.clip = newClip;
                aud.loop = true;
                aud.volume = 1f;
                aud.Play();
            }
        }
        else if (newClip == jumpDownAudio)
        {
            aud.clip = newClip;
            aud.loop = false;
            aud.volume = musicVolumeConstant * -jumpDownSpeed;
            aud.Play();
        }
        else if (newClip == jumpUpAudio)
        {
            aud.clip = jumpUpAudio;
            aud.loop = false;
            aud.volume = 1f;
            aud.Play();
        }
        else
        {
            aud.clip = newClip;
            aud.Play();
        }
    }

    /// <summary>
    /// Any collision plays the landing clip, with its loudness taken from jumpDownSpeed as state()
    /// last set it.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D col)
    {
        playAudio(jumpDownAudio);
    }
}
