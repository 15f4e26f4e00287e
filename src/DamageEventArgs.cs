/*
 * Event data carrying a damage amount and the object that dealt it, set in the constructor and
 * read-only outside the class.
 */
using UnityEngine;

public class DamageEventArgs : System.EventArgs
{
    public float DamageAmount { get; private set; }
    public GameObject Attacker {  get; private set; }

    
    public DamageEventArgs(float damageAmount, GameObject attacker)
    {
        DamageAmount = damageAmount;
        Attacker = attacker;
        
    }
}
