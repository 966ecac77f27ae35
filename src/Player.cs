/*
 * Moves the player's 2D body using a loudness value set elsewhere. Each physics step decides
 * whether the body is grounded, then pushes it right or launches it up and right. Hitting an
 * obstacle or the destination, or falling below y -5, ends the run through MainController.
 */
using UnityEngine;
using UnityStandardAssets._2D;
using Bravivio;

public class Player : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so other scripts can reach the player, and the last instance to wake wins.
    /// </summary>
    public static Player instance;

    public bool isGrounded = false;
    public LayerMask platformLayerMask;

    public float loudness;
    public float dist2Ground;

    public Vector3 topLeft, bottomRight;
    public Transform rightPoint, leftFootPoint;

    /// <summary>
    /// Reset to 0 while grounded. In the air, strong pushes continue only while it is at most 3.
    /// </summary>
    private int numAddForce = 0;
    private Rigidbody2D rb;
    private Animator anim;

    private bool isDead = false;
    private bool readyDead = false;
    private bool reachDestination = false;

    CircleCollider2D playerCollider;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        playerCollider = GetComponent<CircleCollider2D>();
    }
	
    void FixedUpdate()
    {
        isGrounded = Physics2D.OverlapCircle(transform.position, dist2Ground, platformLayerMask);

        if (isGrounded)
        {
            // Ground contact counts only if the left foot ray also hits. If just the right ray
            // finds a platform, the player is treated as airborne.
            bool rightCheck = Physics2D.Raycast(transform.position, (rightPoint.position - transform.position), (rightPoint.position - transform.position).magnitude, platformLayerMask);
            bool leftCheck = Physics2D.Raycast(transform.position, (leftFootPoint.position - transform.position), (leftFootPoint.position - transform.position).magnitude, platformLayerMask);
            bool rightOnly = rightCheck && !leftCheck;

            if (rightOnly)
            {
                isGrounded = false;
            }
        }

        // After an obstacle hit, grounding stays off for the rest of the run.
        if (readyDead)
        {
            isGrounded = false;
        }

        anim.SetBool("isGrounded", isGrounded);

        // After the destination is reached, loudness is ignored and a constant push of 12 carries
        // the player to the right.
        if (reachDestination)
        {
            rb.AddForce(Vector3.right * 12);
            anim.SetBool("isMoving", true);
            return;
        }

        // Loudness below 2 counts as silence and is cleared.
        if (loudness < 2 || readyDead || isDead)
        {
            loudness = 0;
            anim.SetBool("isMoving", false);
            return;
        }

        anim.SetBool("isMoving", true);

        if (isGrounded || numAddForce <= 3)
        {
            if (isGrounded)
            {
                numAddForce = 0;
            }

            // For example, grounded with loudness 8 gives a flat push of 20. Loudness 12, or any
            // airborne push, uses (1,4)*loudness/1.2, which is (10,40) for 12.
            if (isGrounded && loudness < 10)
            {
                rb.AddForce(Vector2.right * loudness * 2.5f);
            }
            else
            {
                rb.AddForce(new Vector2(1f, 4f) * loudness / 1.2f);
            }

            numAddForce++;
        }
        else
        {
            // Once the push budget is spent in the air, only a weak forward nudge applies, for
            // example 1.5 for loudness 12.
            rb.AddForce(Vector2.right * loudness / 8f);
        }
    }

    void Update()
    {
        // Falling below y -5 counts as death. This check repeats every frame, so OnDead's isDead
        // guard keeps the game from ending twice.
        if (transform.position.y < -5)
        {
            OnDead();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Obstacle")
        {
            if (readyDead)
            {
                return;
            }

            // readyDead stops movement and grounding in FixedUpdate. 0.15 s later the collider is
            // disabled so the body can drop through platforms toward the fall check in Update.
            readyDead = true;
            Sound.instance.Play(Sound.Others.Hit, 1f);

            Timer.Schedule(this, 0.15f, () =>
            {
                playerCollider.enabled = false;
            });
        }
        else if (collision.gameObject.tag == "Destination")
        {
            if (reachDestination)
            {
                return;
            }

            reachDestination = true;
            // Clearing the camera target stops the camera from following, so the player moves out
            // of view before OnWin fires 1.7 s later.
            Camera.main.GetComponent<Camera2DFollow>().target = null;

            Timer.Schedule(this, 1.7f, () =>
            {
                MainController.instance.OnWin();
            });
        }
    }

    private void OnDead()
    {
        if (isDead)
        {
            return;
        }

        isDead = true;

        // An obstacle hit has already played the hit sound, so the sound plays here only for a
        // plain fall.
        if (!readyDead)
        {
            Sound.instance.Play(Sound.Others.Hit, 1f);
        }

        MainController.instance.OnGameOver();
    }
}
