/*
 * Starts a dash on either Shift key when Dash allows it, playing a sound, running the Dash
 * coroutine on this component and requesting dash ghosts.
 */
using UnityEngine;

public class PlayerDash : MonoBehaviour
{
    // --- Dash Settings ---
    [Header("Dash Settings")]
    [SerializeField] private Dash dash;
    [SerializeField] private TrailRenderer tr;
    [SerializeField] private GhostPlayer ghost;
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Animator animPlayer;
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
        rb = GetComponent<Rigidbody2D>();
        animPlayer = GetComponent<Animator>();
    }

    public void _Update()
    {
        if (Input.GetKeyDown(dash.GetKeyToDash()) || Input.GetKeyDown(KeyCode.RightShift))
        {
            if (dash.IsCanDash())
            {
                PlaySound();
                // The coroutine runs on this behaviour, so it stops if this GameObject is
                // deactivated.
                StartCoroutine(dash.DashAction(rb,transform,tr, animPlayer));
                ghost.SetDashGhost();
                return;
            }
        }


        // Every call that does not start a dash clears the ghost flag, since the early return
        // skips this line.
        ghost.makeDashGhost = false;
    }

    public bool IsDashing()
    {
        return dash.IsDashing();
    }

}
