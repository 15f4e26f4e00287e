/*
 * Damage exchange on an enemy with EnemyMelee. Touching the player knocks it away from the enemy
 * and hits it with the enemy's attack damage unless the player is invulnerable. Player projectiles
 * and melee weapon hits damage the enemy, and while the enemy is not transformed, each such hit
 * also costs the player 1 health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggerDamage : MonoBehaviour
{
    private float playerProjectileDamage = 1f;
    private float playerWeaponMeleeDamage = 3f;
    private float damageCooldown = 0.1f;

    //  VARIAVEIS DA CLASS COMPONENT
    private Player player;
    private EnemyMelee enemyMelee;

    //  FLAG DE CONTROLE
    private bool hasTakenDamage = false;

    private void Start()
    {
        player = FindObjectOfType<Player>();
        enemyMelee = this.gameObject.GetComponent<EnemyMelee>();
    }

    /// <summary>
    /// Runs every physics step during contact, so repeated player hits are limited only by the
    /// invulnerability check.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (enemyMelee == null) return;

        if (collision.gameObject.CompareTag("Player"))
        {
            if (player.health.isInvulnerable) return;


            // A player left of or level with the enemy gets true; one to the right gets false.
            if (collision.transform.position.x <= transform.position.x)
            {
                player.knockback.TriggerKnockback(true);
            }
            else
                player.knockback.TriggerKnockback(false);

            player.health.OnHit(enemyMelee.GetAttackDamage());
            player.animPlayer.SetTrigger("TakeDamage");
        }
        else if (collision.gameObject.CompareTag("PlayerProjectile"))
        {
            Destroy(collision.gameObject);
            enemyMelee.LifeHandler(playerProjectileDamage);

            if (!enemyMelee.isTransformed())
            {
                player.health.OnHit(1f);
            }
        }
    }

    //  DANO RECEBIDO PELA ARMA D DO PLAYER (MELEE)
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("PlayerWeaponMelee") && !hasTakenDamage && enemyMelee != null)
        {
            enemyMelee.LifeHandler(playerWeaponMeleeDamage);
            hasTakenDamage = true;
            // Further melee trigger entries within 0.1 s are ignored while hasTakenDamage is set.
            StartCoroutine(DamageCooldown());

            if (!enemyMelee.isTransformed())
            {
                player.health.OnHit(1f);
            }
        }
    }

    private IEnumerator DamageCooldown()
    {
        yield return new WaitForSeconds(damageCooldown);
        hasTakenDamage = false;
    }
}
