/*
 * Moves the player-controlled character each physics step from the mobile controller's input. It
 * records that input, one horizontal value and one jump value per step, into moveX and moveY, and
 * those lists are what the shadows replay. On a time back, makeShadom spawns a Shadom at
 * GameController's shadow start, sends the player back to its start and spends a life. The state
 * machine, animation and audio follow the girl's scheme, with the hat and foot colliders switched
 * by state.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour {

    /// <summary>
    /// Assigned in Start; shadows and the hat read the recording and the lives through it.
    /// </summary>
    public static Player instance;

    public PlayerState playerState;
    /// <summary>
    /// Number of time backs left. Each time back spends one, and at 0 the flag is ignored.
    /// </summary>
    public int life;
    public float jumpSpeed;
    public float speed;

    private float jumpDownSpeed;
    public float musicVolumeConstant;

    private float horizontal;
    private float horizontalTemp;
    /// <summary>
    /// move adds one entry to each list every FixedUpdate, and they are created and cleared
    /// together, so both always have the same length and index i in each refers to the same step.
    /// </summary>
    public List<float> moveX;
    public List<float> moveY;

    public GameObject hatCollision,footCollision;
    public EdgeCollider2D hatEdgeCollider2D;
    public BoxCollider2D footBoxCollider2D;

    public GameObject Shadom;

    public AudioClip jumpUpAudio, jumpDownAudio, walkAudio, timeBackAudio;

    public GameObject boomEffect;

    public AudioSource aud;
    public Animator ani;
    public Rigidbody2D rig;

    public int count;

    public enum PlayerState { Idle,Walk,JumpUp, JumpDown };


    // Use this for initialization
    void Awake () {
        ani = GetComponent<Animator>();
        aud = GetComponent<AudioSource>();
        rig = GetComponent<Rigidbody2D>();

        hatEdgeCollider2D = hatCollision.GetComponent<EdgeCollider2D>();
        footBoxCollider2D = footCollision.GetComponent<BoxCollider2D>();
    }
    void Start () {
        instance = this;

        moveX = new List<float>();
        moveY = new List<float>();
    }
    // Update is called once per frame
    void FixedUpdate () {
        move();
        changeState(horizontal);
        state();
        changeDirection();
    }
    void LateUpdate()
    {
        // Rewind is handled in LateUpdate, on the frame the flag is raised, instead of in the
        // physics step: the shadows, the levers and the hat have seen it by then, with the lives
        // still uncounted.
        makeShadom();
    }

    public void move()
    {
        horizontal = ControllerOfMoblie.instance.getHorizontal();
        // This is the same rule PlayerShadom.move applies to the recording, so the replay rewrites
        // velocity on the same steps.
        if (horizontalTemp != horizontal || horizontal== -1 || horizontal == 1)
        {
            rig.velocity = new Vector2(horizontal * speed, rig.velocity.y);
        }
        horizontalTemp = horizontal;
        moveX.Add(horizontal);

        // jumpSpeed is recorded only when a jump actually happens. A press in the air records 0
        // and leaves the controller's flag set.
        if (ControllerOfMoblie.instance.getIsjump())
        {
            if (playerState == PlayerState.Walk || playerState == PlayerState.Idle)
            {
                rig.velocity = new Vector2(rig.velocity.x, jumpSpeed);
                playAudio(jumpUpAudio);
                moveY.Add(jumpSpeed);
                ControllerOfMoblie.instance.isJump = false;
            }
            else
            {
                moveY.Add(0);
            }
        }
        else
        {
            moveY.Add(0);
        }
    }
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

        if(direction != 0)
        {
            transform.localScale = new Vector2(direction, 1);
        }
    }
    public void makeShadom()
    {
        if (life >0 && ControllerOfMoblie.instance.isTimeBack)
        {
            rig.velocity = new Vector2(0, 0);

            playerState = PlayerState.Idle;
            transform.localScale = new Vector2(1, 1);

            //spawn Shaow
            Instantiate(Shadom, GameController.instance.sStartPos, Quaternion.identity);

           Instantiate(boomEffect, transform.position, Quaternion.identity);

             // The boom effect marks the old spot before the player is moved back to its start.
             transform.position = GameController.instance.pStartPos;

            // Clearing the flag ends this time back. For example, with life 3 the player can
            // rewind three times.
            ControllerOfMoblie.instance.isTimeBack = false;
            life--;
        }
    }
    /// <summary>
    /// While rising, both hat and foot are triggers, so the player passes through what they touch.
    /// While falling, the hat stays a trigger but the feet are solid, so the player lands on what
    /// is below.
    /// </summary>
    public void state()
    {
        switch (playerState)
        {
            case PlayerState.Idle:
                hatEdgeCollider2D.isTrigger = false;
                footBoxCollider2D.isTrigger = false;

                ani.SetInteger("playerState", 0);

                if (aud.clip == walkAudio)
                {
                    aud.loop = false;
                }
                break;
            case PlayerState.JumpUp:
                hatEdgeCollider2D.isTrigger = true;
                footBoxCollider2D.isTrigger = true;

                ani.SetInteger("playerState", 2);
                break;
            case PlayerState.Walk:
                hatEdgeCollider2D.isTrigger = false;
                footBoxCollider2D.isTrigger = false;

                ani.SetInteger("playerState", 1);
                playAudio(walkAudio);
                break;
            case PlayerState.JumpDown:
                hatEdgeCollider2D.isTrigger = true;
                footBoxCollider2D.isTrigger = false;

                ani.SetInteger("playerState", 3);
                aud.loop = false;
                jumpDownSpeed = gameObject.GetComponent<Rigidbody2D>().velocity.y;  
                break;
        }
    }
    public void changeState(float horizontal)
    {
        if (rig.velocity.y < -0.1f)
        {
            checkWhenChangeState(PlayerState.JumpDown);
        }
        else if (rig.velocity.y > 0.1f)
        {
            checkWhenChangeState(PlayerState.JumpUp);
        }
        else
        {
            if (Mathf.Abs(horizontal) >= 0.01f && Mathf.Abs(rig.velocity.y) <= 0.1f)
            {
                checkWhenChangeState(PlayerState.Walk);
            }
            else
            {
                checkWhenChangeState(PlayerState.Idle);
            }
        }
    }
    /// <summary>
    /// These are the same guards as the girl's: JumpUp is held through the apex until the fall
    /// begins, and Idle cannot go straight to JumpDown.
    /// </summary>
    public void checkWhenChangeState(PlayerState newState)
    {
        switch (newState)
        {
            case PlayerState.Idle:
                {
                    if (playerState != PlayerState.JumpUp)
                    {
                        playerState = newState;
                    }
                    break;
                }
            case PlayerState.JumpUp:
                {
                    if (playerState != PlayerState.JumpDown)
                    {
                        playerState = newState;
                    }
                    break;
                }
            case PlayerState.JumpDown:
                {
                    if (playerState != PlayerState.Idle)
                    {
                        playerState = newState;
                    }
                    break;
                }
            case PlayerState.Walk:
                {
                    if (playerState != PlayerState.JumpUp)
                    {
                        playerState = newState;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Only the ground and shadow hats sound as a landing, at the volume saved during JumpDown.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "Ground"|| col.collider.tag == "Shadom_Hat")
        {
            playAudio(jumpDownAudio);
        }
    }

    /// <summary>
    /// Touching a shadow's hat trigger sets Idle directly, bypassing the guards. Because Idle
    /// cannot become JumpDown, a downward speed then leaves the player in Idle while on the hat.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Shadom_Hat")
        {
            playerState = PlayerState.Idle;
        }
    }

    /// <summary>
    /// Landing volume is musicVolumeConstant × -jumpDownSpeed; for example, 0.04 with a fall at
    /// -12.5 gives 0.5. The time-back clip and any other clip play at 0.2.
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
        else if (newClip == timeBackAudio)
        {
            aud.clip = timeBackAudio;
            aud.loop = false;
            aud.volume = 0.2f;
            aud.Play();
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
            aud.volume = 0.2f;
            aud.Play();
        }
    }
}
