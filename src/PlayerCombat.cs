/*
 * Combat input per call: a left click or O starts a melee attack when none is running, setting the
 * animator flag and playing a sound, and the ranged attack then runs its own check.
 * EndAnimationAttackMelee clears the flag to allow the next swing.
 */
using UnityEngine;


public class PlayerCombat : MonoBehaviour
{

    [Header("Combat Settings")]
    [SerializeField] private Animator animPlayer;

    [SerializeField] private RangedAttack rangedAttack;

    private bool isAttackingMelee = false;
    public AudioSource audioSource;
    public AudioClip soundClip;

    public void PlaySound()
    {
        if (audioSource != null && soundClip != null)
        {
            audioSource.PlayOneShot(soundClip);
        }
    }

    void Awake()
    {
        // Awake replaces any inspector references with the components on this object.
        animPlayer = GetComponent<Animator>();
        rangedAttack = GetComponent<RangedAttack>();
    }
    /// <summary>
    /// Unity does not call _Update itself; its caller decides how often input is checked.
    /// </summary>
    public void _Update()
    {
        //  VERIFICA PARA EXECUTAR KB E ATQ RANGE

        HandleMeleeAttack();

        rangedAttack.StartAnimationAttackingRanged();


    }


    void HandleMeleeAttack()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.O))
        {
            if (!isAttackingMelee)
            {    
                    isAttackingMelee = true;
                    animPlayer.SetBool("IsAttackingMelee", isAttackingMelee);
                    PlaySound();
            }
        }
    }

    public void EndAnimationAttackMelee()
    {
        isAttackingMelee = false;
        animPlayer.SetBool("IsAttackingMelee", isAttackingMelee);
    }

    
}
