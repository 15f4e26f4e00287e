/*
 * Receives calls from an animation: PlaySound plays the clip only when both source and clip are
 * set, and OnAnimationEnd reports the finished slash to the menu, detaches the audio source and
 * destroys the cover two seconds later.
 */
using UnityEngine;

public class AnimationEventReceiver : MonoBehaviour
{
    public MenuController manager;
    public SceneController sceneManager;
    public GameObject cover;
    public AudioSource audioSource;
    public AudioClip soundClip;


    public void PlaySound()
    {
        if (audioSource != null && soundClip != null)
        {
            audioSource.PlayOneShot(soundClip);
        }
    }

    public void OnAnimationEnd()
    {

        // With no menu assigned the end event does nothing, so the cover stays.
        if (manager != null)
        {
            manager.SetAnimationSlashFinished();
            sceneManager.RemoveAudioSource(audioSource);
            Destroy(cover, 2f);
        }
    }
}
