using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Owner of the split player parts: calls their _Update in the order Player_ uses.
/// </summary>
public class Player : MonoBehaviour
{
    public PlayerHealth health;
    public PlayerKnockback knockback;
    public Animator animPlayer;
    [SerializeField] private string menuScene = "Menu";

    private PlayerMovement movement;
    private PlayerCombat combat;
    private PlayerDash dash;

    void Awake()
    {
        health = GetComponent<PlayerHealth>();
        knockback = GetComponent<PlayerKnockback>();
        animPlayer = GetComponent<Animator>();
        movement = GetComponent<PlayerMovement>();
        combat = GetComponent<PlayerCombat>();
        dash = GetComponent<PlayerDash>();
    }

    void Update()
    {
        // While dead or dashing, every other input and movement is skipped.
        if (health.IsDead() || dash.IsDashing())
        {
            return;
        }

        combat._Update();

        // Knockback overrides steering and jumping for as long as its timer runs.
        if (!knockback.HandleKnockback())
        {
            movement._Update();
        }

        dash._Update();

        // level_controls: R restarts the level, M returns to the menu.
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else if (Input.GetKeyDown(KeyCode.M))
        {
            SceneManager.LoadScene(menuScene);
        }
    }
}
