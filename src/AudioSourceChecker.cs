using UnityEngine;

public class AudioSourceChecker : MonoBehaviour
{
    /// <summary>
    /// Filled once at start. Sources created later are missing from the array.
    /// </summary>
    public AudioSource[] audioSources; // Array para armazenar os AudioSources encontrados

    void Start()
    {
        // Encontra todos os AudioSources na cena
        audioSources = FindObjectsOfType<AudioSource>();
    }

    void Update()
    {
    }
}
