/*
 * When the player enters a trigger tagged GuaranaCoin, it plays the pickup sound at half volume,
 * destroys the coin and passes valueCoin to MoneyUI.UpdateGold.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerMoney : MonoBehaviour
{
    [SerializeField] private MoneyUI moneyUI;

    public AudioSource audioSource;
    public AudioClip soundClip;

    public void PlaySound()
    {
        // Without a source or clip the coin is still collected, silently.
        if (audioSource != null && soundClip != null)
        {
            audioSource.PlayOneShot(soundClip, 0.5f);
        }
    }

    private int valueCoin = 1;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "GuaranaCoin")
        {
            PlaySound();
            Destroy(other.gameObject);
            moneyUI.UpdateGold(valueCoin);
        }
    }
}
