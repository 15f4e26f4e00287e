/*
 * Tracks current and max health, raises OnHealthChanged after each hit or heal, and triggers the
 * portrait animator on hits. SetDeathAction and SetInvulnerabilityAction must be called before the
 * first OnHit, because OnHit invokes those delegates without a null check.
 */
using UnityEngine;

public class HealthSystem : MonoBehaviour
{
    System.Action DeathAction;
    System.Action InvulnerabilityAction;
    public event System.EventHandler<OnHealthChangedArgs> OnHealthChanged;
    public class OnHealthChangedArgs : System.EventArgs
    {
        public float currentHealth;
        public float maxHealth;
    }

    [SerializeField] private float currentHealth;
    [SerializeField] private float maxHealth;

    [SerializeField] private Animator portraitAnim;
    


   

    private void Start()
    {
        // Clamps an inspector value above max once at start; there is no lower bound here.
        if(currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }
    }

    
    /// <summary>
    /// Order: subtract, play the hit animation, notify listeners with the unclamped value, then
    /// clamp and run death or invulnerability. With health 3 and damage 5, listeners see -2, then
    /// health becomes 0 and DeathAction runs.
    /// </summary>
    public void OnHit(float Damage)
    {

        currentHealth -= Damage;
        portraitAnim.SetTrigger("TakeDamage");
        OnHealthChanged?.Invoke(this, new OnHealthChangedArgs
        {
            currentHealth = currentHealth,
            maxHealth = maxHealth,
        });
        if (currentHealth <= 0)
        {
            currentHealth = 0;
            DeathAction();
        }
        else
        {
            
            InvulnerabilityAction();
            
        }
    }

    public void OnRecoveredHealth(float Heal)
    {
        currentHealth += Heal;
        // Capped before notifying; e.g. 8 of 10 healed by 5 reports 10.
        if (currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }
        OnHealthChanged?.Invoke(this, new OnHealthChangedArgs
        {
            currentHealth = currentHealth,
            maxHealth = maxHealth,
        });
        // Only a negative heal can reach this, and the clamp comes after listeners were already
        // notified.
        if (currentHealth <= 0)
        {
            currentHealth = 0;
        }

    }


    public float GetCurrentHealth()
    {
        return currentHealth;
    }

    public float GetMaxHeath()
    {
        return maxHealth;
    }

    public void SetDeathAction(System.Action DeathAction)
    {
        this.DeathAction = DeathAction;
    }

    public void SetInvulnerabilityAction(System.Action InvulnerabilityAction)
    {
        this.InvulnerabilityAction = InvulnerabilityAction;
    }
}
