/*
 * Starts the cover's slash animation on the first key press: it sets the Slash trigger and hides
 * every listed text, and the started flag stops later presses from firing it again.
 */
using UnityEngine;
using TMPro;

public class Cover : MonoBehaviour
{
    public Animator animator;
    public TMP_Text[] texts;

    bool started = false;

    float timer = 0;
    float delay = 0;

    public void OnButtonPress()
    {
        started = true;
        animator.SetTrigger("Slash");
        
        foreach(TMP_Text text in texts)
        text.gameObject.SetActive(false);
        
    }

    public void Update()
    {
        timer += Time.deltaTime;

        // With delay at 0, a key press on the very first frame already qualifies.
        if (timer >= delay && !started && Input.anyKeyDown)
        {
            OnButtonPress();
        }
    }
}
