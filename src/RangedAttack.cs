/*
 * Fires projectiles along the player's facing. Right click or P, once the cooldown has passed,
 * only sets the IsAttackingRanged animator bool. Shoot spawns the projectile at initialPosition,
 * sets its speed, clears the bool, restarts the cooldown and destroys the projectile after 3 s.
 */
using UnityEngine;

public class RangedAttack : MonoBehaviour
{
    [SerializeField] private GameObject projectile;
    [SerializeField] private Transform initialPosition;
    [SerializeField] private float projectileStrength;
    [SerializeField] private float cooldown;
    private float timerAttack;
    private Player player;
    private Animator animController;

    public AudioSource audioSource;
    public AudioClip soundClip;

    public void PlayArrowSound()
    {
        if (audioSource != null && soundClip != null)
        {
            audioSource.PlayOneShot(soundClip);
        }
    }

    void Start()
    {
        // Needs a Player component on the same object; the animator is then taken from that
        // component's object.
        player = GetComponent<Player>();
        animController = player.GetComponent<Animator>();
    }

    public void StartAnimationAttackingRanged()
    {
        // The timer rises only while it is at or below cooldown. With cooldown 0.5, input is read
        // only after it has counted past 0.5, and Shoot resets it to 0.
        if (timerAttack > cooldown)
        {
            if (Input.GetMouseButtonDown(1) || Input.GetKeyDown(KeyCode.P))
            {
                animController.SetBool("IsAttackingRanged", true);
            }
        }
        else
        {
            timerAttack += Time.deltaTime;
        }
    }

    void Shoot()
    {
        // The sign of localScale.x gives the facing and mirrors the projectile sprite. Any scale
        // magnitude other than 1 also scales the speed.
        float forwardDirection = player.transform.localScale.x;
        GameObject bullet = Instantiate(projectile);
        bullet.transform.position = initialPosition.position;
        bullet.transform.localScale = new Vector3(forwardDirection, 1, 1);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(projectileStrength * forwardDirection, 0);
        animController.SetBool("IsAttackingRanged", false);
        timerAttack = 0;
        Destroy(bullet.gameObject, 3);
    }
    
    private void StopAnimationAttackingRanged()
    {
        animController.SetBool("IsAttackingRanged", false);
    }
}
