// Stand-in for the Unity engine's animation, audio, rendering and camera components. Nothing is
// played or drawn: each keeps what the scripts set, for reading back. Written for this project;
// it is not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the parameters set; a trigger reads back as a set bool. Plays no clips.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && value is true;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) && value is float f ? f : 0f;
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    /// <summary>Records the clips played.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public readonly List<AudioClip> played = new List<AudioClip>();
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            played.Add(clip);
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    /// <summary>Named vector and float properties.</summary>
    public class Material
    {
        private readonly Dictionary<string, Vector2> vectors = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Vector2 mainTextureOffset;

        public Vector2 GetVector(string name) => vectors.TryGetValue(name, out Vector2 value) ? value : Vector2.zero;
        public void SetVector(string name, Vector2 value) => vectors[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Behaviour
    {
        private Material ownMaterial;

        /// <summary>One material per renderer.</summary>
        public Material material { get => ownMaterial ??= new Material(); set => ownMaterial = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public bool emitting;
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}
