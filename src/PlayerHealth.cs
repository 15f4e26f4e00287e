/*
 * Forwards damage and healing to the HealthSystem on the same object, and hands it this
 * component's Death and invulnerability methods as actions during Awake. Death stops the body,
 * launches it upward, fires the Death trigger and reloads the active scene after 2.5 s.
 * Invulnerability flashes the sprite red, then blinks it off and on. The dead and isInvulnerable
 * flags stop repeated calls from stacking coroutines.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    [Header("Health Settings")]
    [SerializeField] private Animator animPlayer;
    [SerializeField] private CapsuleCollider2D playerCollider;
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private HealthSystem healthSystem;

    private SpriteRenderer spriteRenderer;

    public bool isInvulnerable;
    private bool dead;

    void Awake()
    {
        animPlayer = GetComponent<Animator>();
        playerCollider = GetComponent<CapsuleCollider2D>();
        rb = GetComponent<Rigidbody2D>();
        healthSystem = GetComponent<HealthSystem>();
        // Awake replaces any serialized references with components from this GameObject, so a
        // HealthSystem must be on the same object or this call throws.
        healthSystem.SetDeathAction(Death);
        healthSystem.SetInvulnerabilityAction(ActivatePlayerIvulnerability);

        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void OnHit(float damage)
    {
        healthSystem.OnHit(damage);
    }

    public void OnRecoveredHealth(float heal)
    {
        healthSystem.OnRecoveredHealth(heal);
    }

    public void Death()
    {
        if (!dead)
        {
            StartCoroutine(DeathCoroutine());
        }
    }

    public void ActivatePlayerIvulnerability()
    {
        // While a flash cycle is running, further hits start no new coroutine, so the timer is not
        // extended.
        if (!isInvulnerable)
            StartCoroutine(InvulnerabilityCoroutine());
    }

    private IEnumerator DeathCoroutine()
    {
        // dead is set before the yield, so a second Death call during the 2.5 s wait starts no
        // second reload.
        dead = true;
        animPlayer.SetTrigger("Death");
        rb.velocity = Vector2.zero;
        rb.AddForce(Vector2.up * 15f, ForceMode2D.Impulse);
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public bool IsDead()
    {
        return dead;
    }

    public CapsuleCollider2D GeCapsuleCollider2D()
    {
        return playerCollider;
    }

    public IEnumerator InvulnerabilityCoroutine()
    {
        isInvulnerable = true;
        spriteRenderer.color = new Color(1f, 0f, 0f, 1f);
        yield return new WaitForSeconds(0.2f);
        spriteRenderer.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.2f);
        // Total time is 0.2 red plus 0.2 white plus 7 × (0.15 + 0.15), which is 2.5 s of
        // invulnerability.
        for (var i = 0; i < 7; i++)
        {
            spriteRenderer.enabled = false;
            yield return new WaitForSeconds(0.15f);
            spriteRenderer.enabled = true;
            yield return new WaitForSeconds(0.15f);
        }

        isInvulnerable = false;
    }
}
