/*
 * Logs at startup how many AudioListener components the scene holds and which GameObjects carry
 * them, with separate messages for several, exactly one, or none.
 */
using UnityEngine;

public class AudioListenerFinder : MonoBehaviour
{
    void Start()
    {
        // Busca todos os AudioListeners na cena
        AudioListener[] audioListeners = FindObjectsOfType<AudioListener>();

        if (audioListeners.Length > 1)
        {
            Debug.Log("Múltiplos AudioListeners encontrados:");
            foreach (AudioListener listener in audioListeners)
            {
                // Passing the GameObject as the log context lets the Console highlight that object
                // when the message is clicked.
                Debug.Log("AudioListener encontrado no GameObject: " + listener.gameObject.name, listener.gameObject);
            }
        }
        else if (audioListeners.Length == 1)
        {
            Debug.Log("Apenas um AudioListener encontrado no GameObject: " + audioListeners[0].gameObject.name);
        }
        else
        {
            Debug.Log("Nenhum AudioListener encontrado na cena.");
        }
    }
}
