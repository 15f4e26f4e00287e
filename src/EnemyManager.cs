/*
 * Drives melee enemies: at start it collects every EnemyMelee in the scene, then calls each one's
 * Behaviour once per physics step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    private List<EnemyMelee> allEnemiesMelee;

    void Start()
    {
        allEnemiesMelee = FindObjectsOfType<EnemyMelee>().ToList();
    }

    public void FixedUpdate()
    {
        // Iterating a copy lets RemoveEnemy change the list mid-loop; destroyed Unity objects
        // compare equal to null and are removed here.
        foreach (var enemy in allEnemiesMelee.ToList())
        {
            if (enemy != null)
            {
                enemy.Behaviour();
            }
            else
            {
                RemoveEnemy(enemy);
            }
        }
    }

    public void AddEnemy(EnemyMelee enemyMelee)
    {
        // Enemies created after Start are driven only if registered here.
        allEnemiesMelee.Add(enemyMelee);
    }

    public void RemoveEnemy(EnemyMelee enemyMelee)
    {
        allEnemiesMelee.Remove(enemyMelee);
    }
}
