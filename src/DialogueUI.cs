/*
 * Controls the dialogue panel. Each frame it eases the background fill toward open or closed, and
 * it writes the speaker's name and portrait. Enable and Disable clear the panel and toggle the
 * skip button, the weapons image and canShowDash. The skip button and weapons image reappear after
 * half a second through coroutines whose stored handles the opposite method stops, so quick open
 * and close does not let a stale delay fire.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogueUI : MonoBehaviour
{
    public float speed = 10f;
    private Image background;
    private TextMeshProUGUI nameText;
    private TextMeshProUGUI talkText;
    private Image dialogueImage;
    private Image skipButton;
    [SerializeField] private Image weaponsImage;
    private bool open = false;
    public bool canShowDash = true;
    private Coroutine enableWeaponsCoroutine;
    private Coroutine enableSkipButtonCoroutine;

    void Awake()
    {
        // Relies on child order: the background, name, talk text, portrait and skip button must be
        // the first five children, in that sequence.
        background = transform.GetChild(0).gameObject.GetComponent<Image>();
        nameText = transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        talkText = transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>();
        dialogueImage = transform.GetChild(3).gameObject.GetComponent<Image>();
        skipButton = transform.GetChild(4).gameObject.GetComponent<Image>();

        background.fillAmount = 0f;

        Disable();
    }

    void Update()
    {
        if (open)
        {
            // Lerp with speed times deltaTime eases the fill. At speed 10 and 60 fps each frame
            // covers about a sixth of the remaining gap, approaching the target without landing
            // exactly on it.
            background.fillAmount = Mathf.Lerp(background.fillAmount, 1.0f, speed * Time.deltaTime);
        }
        else
        {
            background.fillAmount = Mathf.Lerp(background.fillAmount, 0.0f, speed * Time.deltaTime);
        }
    }

    public void SetName(string name)
    {
        nameText.text = name;
    }

    public void SetImage(Sprite image)
    {
        dialogueImage.sprite = image;
        dialogueImage.enabled = true;
    }

    public void Enable()
    {
        if (enableWeaponsCoroutine != null)
        {
            StopCoroutine(enableWeaponsCoroutine);
            enableWeaponsCoroutine = null;
        }

        background.fillAmount = 0f;
        open = true;
        weaponsImage.enabled = false;
        canShowDash = false;
        enableSkipButtonCoroutine = StartCoroutine(EnableButtonImageAfterDelay());
    }

    public void Disable()
    {
        if (enableSkipButtonCoroutine != null)
        {
            StopCoroutine(enableSkipButtonCoroutine);
            enableSkipButtonCoroutine = null;
        }

        open = false;
        nameText.text = "";
        talkText.text = "";
        dialogueImage.sprite = null;
        dialogueImage.enabled = false;
        skipButton.enabled = false;

        enableWeaponsCoroutine = StartCoroutine(EnableWeaponsImageAfterDelay());
    }

    IEnumerator EnableWeaponsImageAfterDelay()
    {
        yield return new WaitForSeconds(0.5f);

        // Clearing the handle on completion marks that no delay is pending, so a later Enable has
        // nothing to stop.
        if (enableWeaponsCoroutine != null)
        {
            weaponsImage.enabled = true;
            canShowDash = true;
            enableWeaponsCoroutine = null;
        }
    }

    IEnumerator EnableButtonImageAfterDelay()
    {
        yield return new WaitForSeconds(0.5f);

        if (enableSkipButtonCoroutine != null)
        {
            skipButton.enabled = true;
            enableSkipButtonCoroutine = null;
        }
    }
}
