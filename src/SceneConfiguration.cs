/*
 * Static volume factors, default 1, that persist across scene loads.
 */
using UnityEngine;

public class SceneConfiguration : MonoBehaviour
{
    public static float globalVolume = 1.0f;
    public static float musicVolume = 1.0f;
    public static float sfxVolume = 1.0f;
}
