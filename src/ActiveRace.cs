/*
 * Trigger zone that alerts its linked Pecari on every physics step the player stays inside it.
 */
using UnityEngine;
using Pathfinding;

public class ActiveRace : MonoBehaviour
{
    public GameObject pecariLogic;
    private Collider2D playerWeaponCollider;

    private void OnTriggerStay2D(Collider2D other){
        if(other.gameObject.CompareTag("Player")){
            pecariLogic.GetComponent<Pecari>().ActiveInAlert();
        }
    }

    private void Start()
    {
        GameObject playerWeapon = GameObject.FindGameObjectWithTag("PlayerWeaponMelee");
        // The melee weapon is looked up by tag once at start; if it is absent, its collider is
        // never ignored.
        if (playerWeapon != null)
        {
            playerWeaponCollider = playerWeapon.GetComponent<Collider2D>();
            // The player's melee weapon collider is set to ignore this zone's collider, so
            // swinging the weapon cannot interact with the zone.
            Physics2D.IgnoreCollision(playerWeaponCollider, GetComponent<Collider2D>());
        }
    }
}
