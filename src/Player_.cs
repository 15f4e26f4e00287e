/*
 * A self-contained player controller combining running, buffered and coyote jumps, wall slide and
 * wall jump, knockback, melee and ranged attack triggers, dash, death and restart. Update does
 * nothing while dead or dashing. Otherwise it starts attacks, runs PhysicsCheck, and handles the
 * dash and R restart keys. PhysicsCheck refreshes ground and wall state, then lets an active
 * knockback replace the wall-jump check, run and jump for that frame. The HealthSystem on the same
 * object is given Death, which launches the body, makes its collider a trigger and loads Level_1
 * after 2.5 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player_ : MonoBehaviour
{
    [Header("Basics")] [SerializeField] private float speed = 6.5f;
    private Rigidbody2D rbPlayer;
    private bool canMove = true;
    private int direction = 1;

    [Header("Jump")] 
    [SerializeField] private float jumpForce = 15f;
    [SerializeField] private float horizontalJumpForce = 6f;
    [SerializeField] private float wallJumpDuration = 0.25f;

    [SerializeField] private Transform groundCheck;
    [SerializeField] private LayerMask groundLayer;
    private bool jumpFromWall;
    private float jumpFinish;
    private float coyoteTime = 0.25f;
    private float coyoteTimeCounter = 0.2f;
    private float jumpBufferTime = 0.25f;
    private float jumpBufferTimeCounter = 0f;
    
    [Header("Ground")]
    [SerializeField] private bool inFloor = true;

    [Header("Anim")] [SerializeField] public Animator animPlayer;

    [Header("Health")] [SerializeField] private bool dead;
    private CapsuleCollider2D playerCollider;
    private HealthSystem healthSystem;
    public Knockback knockback;

    [Header("Attack")] [SerializeField] private bool isAttackingMelee;
    private RangedAttack rangedAttack;

    [Header("Dash")] [SerializeField] private Dash dash;
    [SerializeField] private TrailRenderer tr;
    [SerializeField] private GhostPlayer ghost;

    [Header("Wall")] [SerializeField] private bool onWall;
    [SerializeField] private Vector3 wallOffset;
    [SerializeField] private float wallRadius;
    [SerializeField] private LayerMask wallLayer;
    /// <summary>
    /// Slowest allowed descent while touching a wall; faster falls are clamped to this.
    /// </summary>
    private float maxWallFallSpeed = -1;

    void Awake()
    {
        rbPlayer = GetComponent<Rigidbody2D>();
        animPlayer = GetComponent<Animator>();
        playerCollider = GetComponent<CapsuleCollider2D>();
        knockback = GetComponent<Knockback>();
        healthSystem = GetComponent<HealthSystem>();
        // Death reaches this object only through this registration with the HealthSystem.
        healthSystem.SetDeathAction(Death);
        rangedAttack = GetComponent<RangedAttack>();
    }

    void Start()
    {
        dead = false;
    }

    void Update()
    {
        if (dead)
        {
            return;
        }

        // For the whole dash, attacks, movement, jumping and the restart key are all skipped.
        if (dash.IsDashing())
        {
            return;
        }

        AttackMelee();
        rangedAttack.StartAnimationAttackingRanged();
        PhysicsCheck();

        // A dash starts only on key down when Dash reports it available; on every other frame the
        // dash ghost flag is cleared.
        if (Input.GetKeyDown(dash.GetKeyToDash()) && dash.IsCanDash())
        {
            StartCoroutine(dash.DashAction(rbPlayer, this.transform, tr, animPlayer));
            ghost.SetDashGhost();
        }
        else
        {
            ghost.makeDashGhost = false;
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            RestartGame();
        }
    }

    void FixedUpdate()
    {
        if (dead)
        {
            return;
        }

        dash.IsDashing();
    }

    private void PhysicsCheck()
    {
        IsGrounded();
        IsOnWall();

        // While knockback is active it owns the velocity, so run and jump code cannot overwrite
        // it.
        if (!KnockbackLogic())
        {
            CheckJumpFromWall();
            Move();
            JumpPlayer();
        }
    }

    private void Move()
    {
        if (dead)
        {
            return;
        }

        if (!canMove)
        {
            return;
        }

        float moveX = Input.GetAxis("Horizontal");
        rbPlayer.velocity = new Vector2((moveX * speed), rbPlayer.velocity.y);

        animPlayer.SetFloat("Speed", Mathf.Abs(moveX));

        // Facing comes straight from the input sign, and any other x scale is reset to ±1. Zero
        // input keeps the last facing.
        if (moveX > 0.0f)
        {
            direction = 1;
            this.transform.localScale = new Vector3(1, 1, 1);
        }
        else if (moveX < 0.0f)
        {
            direction = -1;
            this.transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    /// <summary>
    /// Toggles direction and the scale sign together; only the wall jump calls it.
    /// </summary>
    private void Flip()
    {
        direction *= -1;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }
    

    private void AttackMelee()
    {
        if (dead)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            isAttackingMelee = true;
            animPlayer.SetBool("IsAttackingMelee", isAttackingMelee);
        }
    }

    private void EndAnimationAttackMelee()
    {
        isAttackingMelee = false;
        animPlayer.SetBool("IsAttackingMelee", isAttackingMelee);
    }

    private void JumpPlayer()
    {
        if (dead)
        {
            return;
        }

        setJumpBufferTime();

        if ((jumpBufferTimeCounter > 0f) && (coyoteTimeCounter > 0))
        {
            // This replaces the whole velocity, so x becomes 0 for this frame; Move restores
            // horizontal speed on the next one.
            rbPlayer.velocity = Vector2.up * jumpForce;
            jumpBufferTimeCounter = 0f;
            ghost.SetJumpGhost();
            animPlayer.SetBool("Jump", true);
        }
        else if ((jumpBufferTimeCounter > 0.0f) && onWall && !inFloor)
        {
            canMove = false;

            // Run control is locked out for at least wallJumpDuration (0.25 s).
            jumpFinish = Time.time + wallJumpDuration;
            jumpBufferTimeCounter = 0f;
            jumpFromWall = true;
            // Flip before the impulse when facing the wall, so direction points away from it.
            if (Physics2D.OverlapCircle(transform.position + new Vector3(wallOffset.x * direction, 0f), wallRadius, wallLayer))
                Flip();
            rbPlayer.velocity = Vector2.zero;
            // With the defaults and mass 1 the launch is (6 × direction, 15), away from the wall
            // after the flip above.
            rbPlayer.AddForce(new Vector2(horizontalJumpForce * direction, jumpForce), ForceMode2D.Impulse);
            ghost.SetJumpGhost();
            animPlayer.SetBool("Jump", true);
        }

        // Releasing jump while rising halves vertical speed for a short hop and ends the coyote
        // window.
        if (Input.GetButtonUp("Jump") && rbPlayer.velocity.y > 0)
        {
            rbPlayer.velocity = new Vector2(rbPlayer.velocity.x, (rbPlayer.velocity.y * 0.5f));
            coyoteTimeCounter = 0;
        }
    }

    private void CheckJumpFromWall()
    {
        if (jumpFromWall && Time.time > jumpFinish)
        {
            jumpFromWall = false;
        }
        
        if ((!jumpFromWall) && (canMove == false))
        {
            // Control returns after the lockout on any horizontal input or on touching the floor.
            if (Input.GetAxis("Horizontal") != 0 || inFloor)
            {
                canMove = true;
            }
        }
    }

    private void IsGrounded()
    {
        // Ground is detected along the segment from the pivot to groundCheck on groundLayer.
        inFloor = Physics2D.Linecast(transform.position, groundCheck.position, groundLayer);
        animPlayer.SetBool("OnGround", inFloor);
        
        Debug.DrawLine(transform.position, groundCheck.position, Color.blue);

        // Running here keeps the coyote counter current before JumpPlayer reads it later in the
        // same PhysicsCheck.
        setCoyoteTime();
    }

    private void IsOnWall()
    {
        onWall = false;
        // One circle per side at pivot height. Unlike the input-gated checks, either side counts
        // whatever the input is.
        bool onLeftWall = Physics2D.OverlapCircle(transform.position + new Vector3(-wallOffset.x, 0f), wallRadius, wallLayer);
        bool onRightWall = Physics2D.OverlapCircle(transform.position + new Vector3(wallOffset.x, 0f), wallRadius, wallLayer);
        
        if (onLeftWall || onRightWall)
        {
            onWall = true;
        }

        // With maxWallFallSpeed -1, a fall of -8 becomes -1; upward motion is left alone.
        if (onWall && rbPlayer.velocity.y < maxWallFallSpeed)
            rbPlayer.velocity = new Vector2(rbPlayer.velocity.x, maxWallFallSpeed);
        
        animPlayer.SetBool("OnWall", onWall);
    }

    private void setCoyoteTime()
    {
        if (inFloor)
        {
            coyoteTimeCounter = coyoteTime;
        }
        else
        {
            coyoteTimeCounter -= Time.deltaTime;
        }
    }

    private void setJumpBufferTime()
    {
        if (Input.GetButtonDown("Jump"))
        {
            // The counter keeps draining below zero between presses; only its sign matters.
            jumpBufferTimeCounter = jumpBufferTime;
        }
        else
        {
            jumpBufferTimeCounter -= Time.deltaTime;
        }
    }
    
    public void Death()
    {
        // May run many times; the dead check inside the coroutine lets only the first call act.
        StartCoroutine(DeathCoroutine());
    }

    public bool KnockbackLogic()
    {
        if (dead)
        {
            return false;
        }

        if (knockback.timer <= 0) return false;
        rbPlayer.velocity = new Vector2(0.0f, rbPlayer.velocity.y);
        // A hit from the right faces the player right and pushes left: forceX 4 and forceY 3 give
        // (-4, 3), reapplied every frame until the timer runs out.
        if (knockback.isRight)
        {
            this.transform.localScale = new Vector3(1, 1, 1);
            rbPlayer.velocity = new Vector2(-knockback.forceX, knockback.forceY);
        }
        else
        {
            this.transform.localScale = new Vector3(-1, 1, 1);
            rbPlayer.velocity = new Vector2(knockback.forceX, knockback.forceY);
        }

        // The timer drains by frame time, so knockback lasts about its starting value in seconds.
        knockback.timer -= Time.deltaTime;

        return true;
    }

    public void OnHit(float Damage)
    {
        healthSystem.OnHit(Damage);
    }

    public void OnRecoveredHealth(float Heal)
    {
        healthSystem.OnRecoveredHealth(Heal);
    }

    private IEnumerator DeathCoroutine()
    {
        if (!dead)
        {
            dead = true;
            animPlayer.SetTrigger("Death");

            // The short wait lets the Death trigger take effect before the body is launched.
            yield return new WaitForSeconds(0.1f);
            rbPlayer.velocity = Vector2.zero;
            rbPlayer.AddForce(Vector2.up * 15f, ForceMode2D.Impulse);
            // As a trigger, the collider stops blocking, so the launched body falls through the
            // level.
            playerCollider.isTrigger = true;
            // Called by name through Invoke; the R key in Update reaches the same method directly.
            Invoke("RestartGame", 2.5f);
        }
    }

    private void RestartGame()
    {
        // Loads Level_1 by name whatever scene is active.
        SceneManager.LoadScene("Level_1");
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position + new Vector3(-wallOffset.x, 0f), wallRadius);
        Gizmos.DrawWireSphere(transform.position + new Vector3(wallOffset.x, 0f), wallRadius);
    }

    private void JumpAnimationEnd()
    {
        animPlayer.SetBool("Jump", false);
    }
}
