/*
 * Passes knockback requests to the Knockback component. While its timer is positive, it drives the
 * Rigidbody2D away from the hit side each frame.
 */
using UnityEngine;

public class PlayerKnockback : MonoBehaviour
{
    [SerializeField] private Knockback knockback;
    [SerializeField] private Rigidbody2D rb;

    void Awake()
    {
        knockback = GetComponent<Knockback>();
        rb = GetComponent<Rigidbody2D>();
    }

    public void TriggerKnockback(bool isRight)
    {
        knockback.TriggerKnockback(isRight);
    }

    public bool HandleKnockback()
    {
        // Returning false tells the caller that no knockback is active and normal movement can
        // run.
        if (knockback.timer <= 0) return false;
        rb.velocity = new Vector2(0.0f, rb.velocity.y);

        // A hit from the right pushes left: forceX 5 gives a horizontal velocity of -5.
        float horizontalVelocity = knockback.isRight ? -knockback.forceX : knockback.forceX;

        rb.velocity = new Vector2(horizontalVelocity, knockback.forceY);
        knockback.timer -= Time.deltaTime;

        return true;
    }
}
