/*
 * Forwards each TakeDamage call to OnDamaged subscribers as DamageEventArgs; with no subscribers
 * the call does nothing.
 */
using UnityEngine;


public class Damageable : MonoBehaviour
{
    public event System.EventHandler<DamageEventArgs> OnDamaged;

    public void TakeDamage(float damage, GameObject attacker)
    {
        OnDamaged?.Invoke(this, new DamageEventArgs(damage, attacker));
    }
}
