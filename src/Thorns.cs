/*
 * Enemy whose LifeHandler override discards damage, so hits neither lower health nor destroy it.
 */
using UnityEngine;

public class Thorns : EnemyMelee
{
    public override void LifeHandler(float damage)
    {
        //Faz nada
    }
}
