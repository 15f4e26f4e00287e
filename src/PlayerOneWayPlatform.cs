/*
 * Lets the player drop through one-way platforms. It remembers the last collided object tagged
 * OneWayPlatform. Pressing S or Down while one is remembered makes physics ignore contact between
 * the player's capsule and that platform's CompositeCollider2D for 0.25 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerOneWayPlatform : MonoBehaviour
{
    private GameObject currentOneWayPlatform;

    [SerializeField] private CapsuleCollider2D playerCollider;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (currentOneWayPlatform != null)
            {
                StartCoroutine(DisableCollision());
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("OneWayPlatform"))
        {
            currentOneWayPlatform = collision.gameObject;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject == currentOneWayPlatform)
        {
            // Clears only on leaving the platform last touched.
            currentOneWayPlatform = null;
        }
    }

    private IEnumerator DisableCollision()
    {
        // The collider is captured before the wait, so collision is restored even after
        // OnCollisionExit2D clears currentOneWayPlatform while falling through.
        CompositeCollider2D platformCollider = currentOneWayPlatform.GetComponent<CompositeCollider2D>();

        Physics2D.IgnoreCollision(playerCollider, platformCollider);
        yield return new WaitForSeconds(0.25f);
        Physics2D.IgnoreCollision(playerCollider, platformCollider, false);
    }
}
