/*
 * At Start, gathers every active AudioSource and sets its volume from the static
 * SceneConfiguration factors according to its GameObject tag.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneController : MonoBehaviour
{
    public AudioSource[] audioSources;

    private void Start()
    {
        // Only sources active at Start are collected; sources added later are not adjusted by
        // ApplyVolume.
        audioSources = FindObjectsOfType<AudioSource>();
        ApplyVolume();
    }

    public void ApplyVolume()
    {
        foreach (AudioSource source in audioSources)
        {
            if (source.gameObject.tag == "music")
            {
                source.volume = SceneConfiguration.musicVolume * SceneConfiguration.globalVolume;
            }
            else if (source.gameObject.tag == "sfx")
            {
                source.volume = SceneConfiguration.sfxVolume * SceneConfiguration.globalVolume;
            }
            else if (source.gameObject.tag == "music_half_volume")
            {
                // Music 0.8 with global 0.5 gives 0.8 × 0.5 / 2 = 0.2.
                source.volume = SceneConfiguration.musicVolume * SceneConfiguration.globalVolume / 2;
            }
            else
            {
                // Untagged sources get the global factor alone.
                source.volume = SceneConfiguration.globalVolume;
            }
        }
    }

    public void RemoveAudioSource(AudioSource audioSourceToRemove)
    {
        audioSourceToRemove.Stop();
        // The array is rebuilt through a list, and only the first match is removed.
        List<AudioSource> myList = new List<AudioSource>(audioSources);
        myList.Remove(audioSourceToRemove);
        audioSources = myList.ToArray();
    }
}
