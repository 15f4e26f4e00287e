/*
 * Runs 2D platforming for a Rigidbody2D player: running, jumps with coyote time and a jump buffer,
 * variable jump height, wall slide and climb, wall jumps, and footstep and jump sounds. Each
 * _Update reads input, then refreshes the ground, wall and wall-jump lockout state, then resolves
 * jumps, and only then applies run velocity. This order matters because the ground and wall
 * results feed the coyote counter and the jump choice in the same frame. The buffer and coyote
 * counters, jumpFromWall, jumpFinish and canMove carry state between frames.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [Header("Movement Settings")]
    [SerializeField] float speed = 6.5f;
    [SerializeField] float jumpForce = 15f;
    [SerializeField] private float horizontalJumpForce = 8f;
    [SerializeField] private float wallJumpDuration = 0.5f;
    [SerializeField] private float coyoteTime = 0.25f;
    [SerializeField] private float jumpBufferTime = 0.25f;
    [SerializeField] private float wallRadius = 0.15f;
    /// <summary>
    /// Kept negative: it is the vertical velocity forced while sliding down a wall.
    /// </summary>
    [SerializeField] private float maxWallFallSpeed = -0.15f;
    /// <summary>
    /// Cleared by WallJump so run input cannot overwrite the launch impulse; CheckJumpFromWall sets
    /// it back.
    /// </summary>
    private bool canMove = true;
    /// <summary>
    /// +1 means facing right and -1 facing left; FlipCharacter keeps it in step with the sign of
    /// localScale.x.
    /// </summary>
    private int direction = 1;
    private float wallClimbSpeed = 0.8f;

    [SerializeField] LayerMask groundLayer;
    [SerializeField] LayerMask wallLayer;

    [SerializeField] Transform groundCheck;

    Rigidbody2D rb;
    Animator animPlayer;
    bool jumpFromWall;
    float jumpFinish;
    float coyoteTimeCounter;
    float jumpBufferTimeCounter;

    private bool isGrounded;
    private bool onWall;
    [SerializeField] private Vector3 wallOffset;
    private GhostPlayer ghost;
    float moveX;
    public AudioSource audioSource;
    public AudioClip walkSoundClip;
    public AudioClip walk2SoundClip;
    public AudioClip jumpSoundClip;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        animPlayer = GetComponent<Animator>();
        ghost=GetComponent<GhostPlayer>();
    }

    /// <summary>
    /// This is not a Unity message, so movement runs only on frames where another component calls
    /// it.
    /// </summary>
    public void _Update()
    {
        HandleInput();
        HandlePhysics();
        HandleJump();
        if (canMove)
        {
            // In the air against a wall, run input is skipped so it cannot override the wall slide
            // or a wall-jump impulse.
            if (!onWall || onWall && isGrounded)
            {
                Move();
            }
        }
    }

    private void HandleInput()
    {
        moveX = Input.GetAxis("Horizontal");

        if (Input.GetButtonDown("Jump"))
        {
            // A press sets 0.25, which then drains each frame, so a press up to 0.25 s before
            // landing still jumps on touchdown.
            jumpBufferTimeCounter = jumpBufferTime;
        }
        else
        {
            jumpBufferTimeCounter -= Time.deltaTime;
        }
    }

    private void HandlePhysics()
    {
        CheckGround();
        CheckWallCollision();
        CheckJumpFromWall();
    }

    private void Move()
    {
        rb.velocity = new Vector2(moveX * speed, rb.velocity.y);
        animPlayer.SetFloat("SpeedX", Mathf.Abs(moveX));
        FlipCharacter(moveX);
    }

    private void FlipCharacter(float moveX)
    {
        // Flips only when the input sign opposes the facing; zero input keeps the current facing.
        if ((moveX > 0 && direction == -1) || (moveX < 0 && direction == 1))
        {
            direction *= -1;
            Vector3 scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
    }

    private void HandleJump()
    {
        SetCoyoteTime();

        // The coyote counter refills while grounded and drains after leaving the ground, so a
        // press within 0.25 s of walking off a ledge still counts as a ground jump.
        if (jumpBufferTimeCounter > 0 && coyoteTimeCounter > 0)
        {
            Jump();
        }
        else if (jumpBufferTimeCounter > 0 && onWall && !isGrounded && !jumpFromWall && Time.time > jumpFinish)
        {
            WallJump();
        }

        // Releasing jump while rising halves upward speed (15 becomes 7.5) for a short hop.
        // Zeroing coyote prevents a second ground jump in the same window.
        if (Input.GetButtonUp("Jump") && !onWall && rb.velocity.y > 0)
        {
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
            coyoteTimeCounter = 0;
        }
    }

    private void CheckGround()
    {
        isGrounded = Physics2D.Linecast(transform.position, groundCheck.position, groundLayer);
        animPlayer.SetBool("OnGround", isGrounded);

        // On the frame jump is pressed, the buffer is 0.25, above 0.15, so the Jump bool is not
        // cleared before HandleJump sets it.
        if (isGrounded && jumpBufferTimeCounter <= 0.15f)
        {
            animPlayer.SetBool("Jump", false);
        }
    }

    private void CheckWallCollision()
    {
        // Each side probes an upper and a lower circle at ±wallOffset.y. A side counts only while
        // input pushes toward it, so moveX 0 never registers a wall.
        bool onLeftWall = (Physics2D.OverlapCircle(
                               transform.position + new Vector3(-wallOffset.x, wallOffset.y), wallRadius,
                               wallLayer) && moveX < 0) ||
                          (Physics2D.OverlapCircle(
                               transform.position + new Vector3(-wallOffset.x, -wallOffset.y), wallRadius,
                               wallLayer) && moveX < 0);

        bool onRightWall = (Physics2D.OverlapCircle(transform.position + new Vector3(wallOffset.x, wallOffset.y),
                                wallRadius, wallLayer) && moveX > 0) ||
                           (Physics2D.OverlapCircle(transform.position + new Vector3(wallOffset.x, -wallOffset.y),
                               wallRadius, wallLayer) && moveX > 0);

        onWall = onLeftWall || onRightWall;

        if (onWall)
        {
            animPlayer.SetBool("Jump", false);

            if (!jumpFromWall)
            {
                // Turns to face the wall (left wall gives -1), so WallJump's flip by direction *
                // -1 points the launch away from it.
                FlipCharacter(onLeftWall ? -1 : 1);
            }

            // With speed 6.5 the climb speed is 0.8 × 6.5 = 5.2. Below that, holding up sets 5.2,
            // grounded sets 0, and otherwise maxWallFallSpeed (-0.15) gives a slow slide.
            if (rb.velocity.y < (wallClimbSpeed * speed))
            {
                float verticalVelocity =
                    Input.GetAxis("Vertical") > 0 ? wallClimbSpeed * speed :
                    isGrounded ? 0 :
                    maxWallFallSpeed;

                rb.velocity = new Vector2(rb.velocity.x, verticalVelocity);
            }
        }

        animPlayer.SetFloat("SpeedY", Mathf.Abs(rb.velocity.y));
        animPlayer.SetBool("OnWall", onWall);
    }

    private void SetCoyoteTime()
    {
        coyoteTimeCounter = isGrounded ? coyoteTime : coyoteTimeCounter - Time.deltaTime;
    }

    private void Jump()
    {
        PlayJumpSound();
        // Cleared at once, so the rest of this frame treats the player as airborne.
        isGrounded = false;
        rb.velocity = new Vector2(rb.velocity.x, jumpForce);
        jumpBufferTimeCounter = 0f;
        ghost.SetJumpGhost();
        animPlayer.SetBool("Jump", true);
    }

    private void WallJump()
    {
        canMove = false;

        // With wallJumpDuration 0.5, the next wall jump and the return of run control both wait at
        // least 0.5 s.
        jumpFinish = Time.time + wallJumpDuration;
        jumpBufferTimeCounter = 0;
        jumpFromWall = true;
        FlipCharacter(direction * -1);
        // Zeroing velocity first gives the same launch whatever the slide speed was; an impulse
        // changes velocity by force divided by mass.
        rb.velocity = Vector2.zero;
        rb.AddForce(new Vector2(horizontalJumpForce * direction, jumpForce), ForceMode2D.Impulse);
        ghost.SetJumpGhost();
        animPlayer.SetBool("Jump", true);
    }

    private void CheckJumpFromWall()
    {
        if (jumpFromWall && Time.time > jumpFinish)
        {
            jumpFromWall = false;
        }


        if (!jumpFromWall && !canMove)
        {
            // After the lockout, control returns on any horizontal input or on landing.
            if (Mathf.Abs(moveX) > 0 || isGrounded)
            {
                canMove = true;
            }
        }
    }

    public void PlayJumpSound()
    {
        PlaySound(jumpSoundClip, 1f);
    }
    public void PlayWalkSound()
    {
        PlaySound(walkSoundClip, 0.4f);
    }
    public void PlayWalk2Sound()
    {
        PlaySound(walk2SoundClip, 0.4f);
    }

    public void PlayRandomWalkSound()
    {

        // The integer Range excludes its max, so this gives 1 or 2, an even split between the two
        // clips.
        if (Random.Range(1, 3) == 1)
        {
            PlayWalkSound();
        }
        else {
            PlayWalk2Sound();
        }
    }

    public void PlaySound(AudioClip soundClip, float volume)
    {
        if (audioSource != null && soundClip != null)
        {
            audioSource.PlayOneShot(soundClip, volume);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position + new Vector3(-wallOffset.x, wallOffset.y), wallRadius);
        Gizmos.DrawWireSphere(transform.position + new Vector3(-wallOffset.x, -wallOffset.y), wallRadius);
        Gizmos.DrawWireSphere(transform.position + new Vector3(wallOffset.x, wallOffset.y), wallRadius);
        Gizmos.DrawWireSphere(transform.position + new Vector3(wallOffset.x, -wallOffset.y), wallRadius);
    }

    public float GetMoveX()
    {
        // Reports no movement while on a wall.
        return onWall ? 0 : moveX;
    }

    public float GetDirectionX()
    {
        return onWall ? 0 : direction;
    }

    public void SetMoveX(float dir)
    {
        // The forced value lasts only until the next HandleInput reads the axis again.
        FlipCharacter(dir);
        moveX = dir;
    }
}
