/*
 * Each frame shows the dash icon only while a Dash component reports it can dash and the
 * DialogueUI allows it, and hides it in every other case.
 */
using UnityEngine;
using UnityEngine.UI;

public class DashUI : MonoBehaviour
{
    private Dash dash;
    [SerializeField] private Image dashImage;
    private DialogueUI dialogueUI;

    void Start()
    {
        dash = FindObjectOfType<Dash>();
        dialogueUI = FindObjectOfType<DialogueUI>();
    }

    void Update()
    {
        // A missing Dash or DialogueUI keeps the icon hidden instead of throwing.
        if (dash != null && dash.IsCanDash() && dialogueUI != null && dialogueUI.canShowDash)
        {
            showDashImage();
        } else
        {
            hideDashImage();
        }

    }

    void showDashImage()
    {
        dashImage.enabled = true;
    }

    void hideDashImage()
    {
        dashImage.enabled = false;
    }
}
