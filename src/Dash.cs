/*
 * Runs a dash as a coroutine. Gravity and the extra jump gravity are switched off, the body is
 * launched along the input or facing direction, and the trail, animation and camera shake start.
 * Everything is restored after dashingTime, and dashing unlocks again after a further cooldown.
 * canDash and isDashing are what other components read.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dash : MonoBehaviour
{
    //  DEFINIÇÕES

    
    private bool canDash = true;
    private float dashingPower = 35f;
    private float dashingTime = 0.3f;
    private float dashingCooldown = 1f;
    private KeyCode dashKey = KeyCode.LeftShift;
    [SerializeField] private LayerMask layer;

    //  FLAGS

    
    private bool isDashing = false;

    //  VARIAVEIS DA CLASS COMPONENT
    [SerializeField] private CameraShake camShake;
    [SerializeField] private PlayerMovement playerMovement;

    private void RigidbodyDrag(float x, Rigidbody2D rb)
    {
        rb.drag = x;

    }

    public IEnumerator DashAction(Rigidbody2D entityRb, Transform entityTransform, TrailRenderer tr, Animator entityAnim)
    {

        // Cleared first so presses during the dash or its cooldown are refused.
        canDash = false;
        isDashing = true;


        float originalGravity = entityRb.gravityScale;
        entityRb.gravityScale = 0f;

        // Otherwise BetterJumping would still add gravity during the dash.
        GetComponent<BetterJumping>().enabled = false;
        DOVirtual.Float(12f, 0f, 0.4f, value => RigidbodyDrag(value, entityRb));

        entityRb.velocity = Vector2.zero;

        Vector2 dashDirection = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

        if (dashDirection == Vector2.zero)
        {
            dashDirection = entityRb.velocity;

            // Velocity was just cleared, so facing decides here: a localScale.x of -2 gives (-1,
            // 0).
            if (dashDirection == Vector2.zero)
                dashDirection = new Vector2(Mathf.Sign(entityTransform.localScale.x), 0f);
        }

        // Input (1, 1) becomes about (0.707, 0.707), so the dash adds about (24.7, 24.7) to
        // velocity.
        dashDirection = dashDirection.normalized;

        Vector2 dash = dashDirection * dashingPower;

        playerMovement.SetMoveX(dashDirection.x * 3);

        entityRb.velocity += dash;

        tr.emitting = true;
        entityAnim.SetBool("IsDash",true);
        camShake.ShakeCamera();

        yield return new WaitForSeconds(dashingTime);

        tr.emitting = false;
        entityRb.gravityScale = originalGravity;
        GetComponent<BetterJumping>().enabled = true;

        isDashing = false;
        entityAnim.SetBool("IsDash",false);

        // A new dash is possible 1.3 s after the last one began.
        yield return new WaitForSeconds(dashingCooldown);
        canDash = true;
    }

    public bool IsCanDash()
    {
        return canDash;
    }

    public bool IsDashing()
    {
        return isDashing;
    }

    public KeyCode GetKeyToDash()
    {
        return dashKey;
    }

    

    
}
