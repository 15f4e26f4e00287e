/*
 * Trigger zone that drops its linked Thwomp while the player is inside, and destroys itself once
 * that Thwomp object is gone.
 */
using UnityEngine;

public class ActiveThwomp : MonoBehaviour
{
    public GameObject thwompLogic;

    void Update()
    {
        if (thwompLogic == null)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerStay2D(Collider2D other){
        if(other.gameObject.CompareTag("Player") && thwompLogic != null){
            thwompLogic.GetComponent<Thwomp>().ActiveGravity();
        }
    }
}
