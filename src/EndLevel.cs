/*
 * Level exit. Each frame it checks whether the player is within a 2-unit square around this object
 * and shows a help text, choosing either an interact prompt or a collect-more message from the
 * coin count. It loads nextLevel when E is pressed while the player is in range and has enough
 * coins.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class EndLevel : MonoBehaviour
{
    // COMPONENTS
    private Player player;
    [SerializeField] private TMP_Text tmpText;

    private float distanceToInteract = 2f;

    // NEXT LEVEL
    public string nextLevel = "lvl_1"; //  COLOCAR O NOME DA PRÓXIMA SCENA
    public int numberCoins;
    private MoneyUI moneyUI;
    [SerializeField] private TranslateHelpText translateHelpText;

    // FLAG DE VALIDA0
    private bool canProceed = false;

    private void Start()
    {
        player = FindObjectOfType<Player>();
        moneyUI = FindObjectOfType<MoneyUI>();

        DisableText();
    }

    private void Update()
    {
        // Runs before the key check so canProceed reflects this frame's position and coin count.
        CanDialogue();

        if (canProceed && Input.GetKeyDown(KeyCode.E))
        {
            SceneManager.LoadScene(nextLevel);
        }
    }

    private void CanDialogue()
    {
        if (player == null || moneyUI == null) return;

        // Box test on each axis, not a circle: an offset of (1.9, 1.9) still counts as in range.
        if (Mathf.Abs(transform.position.x - player.transform.position.x) < distanceToInteract &&
            Mathf.Abs(transform.position.y - player.transform.position.y) < distanceToInteract)
        {
            ShowText();

            // Uses the running coin count; with numberCoins at 0, any player in range may proceed.
            if (moneyUI.coins >= numberCoins)
            {
                translateHelpText.translationKey = "interact_instruction";
                translateHelpText.UpdateText();
                canProceed = true;
            }
            else
            {
                translateHelpText.translationKey = "collect_all_guaranas";
                translateHelpText.UpdateText();
                canProceed = false;
            }
        }
        else
        {
            DisableText();
            canProceed = false;
        }
    }

    private void ShowText()
    {
        tmpText.enabled = true;
    }

    private void DisableText()
    {
        tmpText.enabled = false;
    }
}
