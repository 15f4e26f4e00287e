/*
 * Adds extra gravity each frame so falls are faster than rises, and releasing Jump early cuts the
 * jump short.
 */
using UnityEngine;

public class BetterJumping : MonoBehaviour
{
    public float fallMultiplier = 2.5f;

    public float lowJumpMultiplier = 2f;

    private Rigidbody2D rb;

    private void Start() 
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {

        if(rb.velocity.y < 0)
        {
            // Gravity y is negative, so this adds (2.5 - 1) times gravity, and falling accelerates
            // at about 2.5 times normal.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;

        }
        else if (rb.velocity.y > 0 && !Input.GetButton("Jump"))
        {
            // Rising with Jump released gets (2 - 1) extra gravity, doubling it, so a tap gives a
            // lower jump than a hold.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }
    }
}
