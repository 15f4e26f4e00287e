/*
 * Draws hearts from the child Images of healthController; at start and on every OnHealthChanged
 * event, each heart is shown only below max health and uses the full sprite only below current
 * health.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthUI : MonoBehaviour
{
    private Image[] heartImages;
    [SerializeField] private Sprite full;
    [SerializeField] private Sprite empty;
    [SerializeField] private HealthSystem healthSystem;
    [SerializeField] private Transform healthController;

    private void Start()
    {
        healthSystem.OnHealthChanged += HealthSystem_OnHealthChanged;
        FillHeartImages();
        // FillHeartImages must run first, since heartImages is null until then.
        HealthLogic(healthSystem.GetCurrentHealth(), healthSystem.GetMaxHeath());
    }

    private void HealthSystem_OnHealthChanged(object sender, HealthSystem.OnHealthChangedArgs args)
    {
        HealthLogic(args.currentHealth, args.maxHealth);

    }

    private void HealthLogic(float currentHealth, float maxHealth)
    {
        for (int x = 0; x < heartImages.Length; ++x)
        {
            if (x < maxHealth)
            {
                heartImages[x].enabled = true;

            }
            else
            {
                heartImages[x].enabled = false;

            }

            // With max 3 and current 1.5, hearts 0 to 2 are shown, and hearts 0 and 1 are full.
            if (x < currentHealth)
            {
                heartImages[x].sprite = full;

            }
            else
            {
                heartImages[x].sprite = empty;
            }
        }
    }

    private void FillHeartImages()
    {
        // One entry per child in hierarchy order; a child without an Image gives a null entry.
        heartImages = new Image[healthController.childCount];

        for(int x = 0; x < heartImages.Length; ++x)
        {
            heartImages[x] = healthController.GetChild(x).GetComponent<Image>();
        }
    }
}
