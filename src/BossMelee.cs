/*
 * Melee enemy that runs the base setup and then logs a message on start.
 */
using UnityEngine;

public class BossMelee : EnemyMelee
{
    public override void Start()
    {
        base.Start();

        Debug.Log("GRITOOOO!!!");
    }
}
