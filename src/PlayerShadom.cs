/*
 * Replays a recording of the player's input as a shadow. Start takes Player.instance's moveX and
 * moveY and clears them. FixedUpdate then applies one sample from each list per physics step with
 * the velocity and jump rules Player uses, and once moveX runs out the shadow settles and stops.
 * Every time back returns the shadow to GameController's shadow start and replays from the first
 * sample, so earlier shadows repeat their runs alongside each new one. State, colliders, animation
 * and audio follow the player's scheme.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerShadom : MonoBehaviour {

    public ShadomState shadomState;
    /// <summary>
    /// Set once the shadow has been stopped after its recording, and cleared on each time back.
    /// </summary>
    public bool isOver;

    /// <summary>
    /// Index of the next sample to apply. It equals the list's Count once the recording is used up.
    /// </summary>
    private int arrayListIndexMoveX;
    private int arrayListIndexMoveY;

    public float speed;
    private float horizontalTemp;
    private List<float> moveX;
    private List<float> moveY;

    public GameObject hatCollision, footCollision;
    public EdgeCollider2D hatEdgeCollider2D;
    public BoxCollider2D footBoxCollider2D;

    public AudioClip jumpUpAudio, jumpDownAudio, walkAudio;

    private float jumpDownSpeed;
    public float musicVolumeConstant;

    public AudioSource aud;
    public Animator ani;
    public Rigidbody2D rig;


    public enum ShadomState { Idle,Walk,JumpUp, JumpDown };

    void Awake()
    {
        aud = GetComponent<AudioSource>();
        ani = GetComponent<Animator>();
        rig = GetComponent<Rigidbody2D>();

        hatEdgeCollider2D = hatCollision.GetComponent<EdgeCollider2D>();
        footBoxCollider2D = footCollision.GetComponent<BoxCollider2D>();
    }
    // Use this for initialization
    void Start () {

        // These are copies, because the player's lists are cleared right after and the shadow must
        // keep its own run.
        moveX = new List<float>(Player.instance.moveX);
        moveY = new List<float>(Player.instance.moveY);

        Player.instance.moveX.Clear();
        Player.instance.moveY.Clear();

        arrayListIndexMoveX = 0;
        arrayListIndexMoveY = 0;
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // This is read before move() advances the index, so the step that applies the final sample
        // still counts as replaying.
        bool isReplaying = arrayListIndexMoveX < moveX.Count;
        move();

        if (isReplaying)
        {
            // The state follows the sample just applied. Once the recording runs out, the
            // shadow's own velocity drives the state. isOver stops this from running again.
            changeState(moveX[arrayListIndexMoveX - 1]);
        }else if(!isOver)
        {
            // The first step this reads as Walk, the shadow is stopped and set to Idle. Steps read
            // as Idle or airborne leave isOver false and are checked again on the next step.
            changeState(rig.velocity.x);
            if (shadomState == ShadomState.Walk)
            {
                shadomState = ShadomState.Idle;
                rig.velocity = new Vector2(0, 0);
                isOver = true;
            }
                
        }

        state();
        changeDirection();
	}

    void Update()
    {
        resetPosition();
    }

    public void move()
    {
        if (arrayListIndexMoveX < moveX.Count)
        {
            // Velocity is rewritten only when the sample differs from the last one or is exactly
            // ±1, as in Player.move.
            if (horizontalTemp != moveX[arrayListIndexMoveX] || moveX[arrayListIndexMoveX] == -1 || moveX[arrayListIndexMoveX] == 1)
            {
                rig.velocity = new Vector2(moveX[arrayListIndexMoveX] * speed, rig.velocity.y);
            }
            horizontalTemp = moveX[arrayListIndexMoveX];
            arrayListIndexMoveX += 1;
        }

        if (arrayListIndexMoveY < moveY.Count)
        {
            // A non-zero sample is a jump the player made. The shadow jumps only from Walk or
            // Idle, and the sample is used up either way.
            if (moveY[arrayListIndexMoveY] != 0)
            {
                if (shadomState == ShadomState.Walk || shadomState == ShadomState.Idle)
                {
                    playAudio(jumpUpAudio);
                    rig.velocity = new Vector2(rig.velocity.x, moveY[arrayListIndexMoveY]);
                }
            }
            arrayListIndexMoveY += 1;
        }
    }
    /// <summary>
    /// Unlike the player's Idle, this Idle clears the loop flag whatever clip is set.
    /// </summary>
    public void state()
    {
        switch (shadomState)
        {
            case ShadomState.Idle:
                hatEdgeCollider2D.isTrigger = false;
                footBoxCollider2D.isTrigger = false;

                ani.SetInteger("shadomState", 0);
                aud.loop = false;
                break;
            case ShadomState.JumpUp:
                hatEdgeCollider2D.isTrigger = true;
                footBoxCollider2D.isTrigger = true;

                ani.SetInteger("shadomState", 2);
                break;
            case ShadomState.Walk:
                hatEdgeCollider2D.isTrigger = false;
                footBoxCollider2D.isTrigger = false;

                ani.SetInteger("shadomState", 1);
                playAudio(walkAudio);
                break;
            case ShadomState.JumpDown:
                hatEdgeCollider2D.isTrigger = true;
                footBoxCollider2D.isTrigger = false;

                jumpDownSpeed = gameObject.GetComponent<Rigidbody2D>().velocity.y;
                ani.SetInteger("shadomState", 3);
                aud.loop = false;
                break;
        }
    }
    /// <summary>
    /// While replaying, the horizontal argument is the sample just applied; after the recording
    /// ends, it is the x velocity.
    /// </summary>
    public void changeState(float horizontal)
    {
        if (rig.velocity.y < -0.1f)
        {
            checkWhenChangeState(ShadomState.JumpDown);
        }
        else if (rig.velocity.y > 0.1f)
        {
            checkWhenChangeState(ShadomState.JumpUp);
        }
        else
        {
            if (Mathf.Abs(horizontal) >= 0.01f && Mathf.Abs(rig.velocity.y) <= 0.1f)
            {
                checkWhenChangeState(ShadomState.Walk);
            }
            else
            {
                checkWhenChangeState(ShadomState.Idle);
            }
        }
    }
    /// <summary>
    /// These are the same guards as the player's: JumpUp is held through the apex, and Idle cannot
    /// go straight to JumpDown.
    /// </summary>
    public void checkWhenChangeState(ShadomState newState)
    {
        switch (newState)
        {
            case ShadomState.Idle:
                {
                    if (shadomState != ShadomState.JumpUp)
                    {
                        shadomState = newState;
                    }
                    break;
                }
            case ShadomState.JumpUp:
                {
                    if (shadomState != ShadomState.JumpDown)
                    {
                        shadomState = newState;
                    }
                    break;
                }
            case ShadomState.JumpDown:
                {
                    if (shadomState != ShadomState.Idle)
                    {
                        shadomState = newState;
                    }
                    break;
                }
            case ShadomState.Walk:
                {
                    if (shadomState != ShadomState.JumpUp)
                    {
                        shadomState = newState;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// The shadow faces by the last applied sample, so after the recording ends it keeps its final
    /// facing.
    /// </summary>
    public void changeDirection()
    {
        int direction = 1;
        // An empty recording has no sample to face by.
        if (arrayListIndexMoveX == 0)
        {
            return;
        }
        if (moveX[arrayListIndexMoveX-1] > 0.05f)//tiny amount of err
        {
            direction = 1;
        }
        else if (moveX[arrayListIndexMoveX - 1] < -0.05f)//tiny amount of err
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
    public void resetPosition()
    {
        // getIsTimeBack holds in the frame of the key, and Player.makeShadom takes the flag and a
        // life only in LateUpdate, so every shadow sees each time back.
        if (Player.instance.life > 0 && ControllerOfMoblie.instance.getIsTimeBack())
        {
            rig.velocity = new Vector2(0, 0);
            shadomState = ShadomState.Idle;
            transform.localScale = new Vector2(1, 1);

            transform.position = GameController.instance.sStartPos;
            // Restarting from index 0 with isOver cleared replays the same recording from the
            // shadow start, including the end-of-run handling.
            arrayListIndexMoveX = 0;
            arrayListIndexMoveY = 0;

            isOver = false;
        }
    }

    /// <summary>
    /// Only the three movement clips are handled, and any other clip plays nothing. Landing volume
    /// scales with the fall speed saved in JumpDown.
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
    }

    /// <summary>
    /// Entering a hat trigger, the player's or another shadow's, forces Idle, which keeps a falling
    /// shadow out of JumpDown while it stands there.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Shadom_Hat"|| other.tag =="Player_Hat")
        {
            shadomState = ShadomState.Idle;
        }
    }

    /// <summary>
    /// Contact with the ground or either kind of hat sounds as a landing.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "Ground" ||col.collider.tag =="Player_Hat" || col.collider.tag == "Shadom_Hat")
        {
            playAudio(jumpDownAudio);
        }
    }
}
