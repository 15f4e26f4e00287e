/*
 * Caches the BoxCollider2D on its own GameObject when the component starts.
 */
using UnityEngine;

public class AttackMelee : MonoBehaviour
{
    private BoxCollider2D colliderAtkMelee;
    
    void Start()
    {
        colliderAtkMelee = GetComponent<BoxCollider2D>();
    }
}
