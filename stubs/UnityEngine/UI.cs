// Stand-in for the Unity engine's UI, TextMeshPro text and dropdown, UnityEvent, VideoPlayer and
// SceneManager. Written for this project; it is not Unity's or TextMeshPro's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray()) listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unlike Unity's Scene, which also carries a build index, path and load state, this holds only
    /// the name.
    /// </summary>
    public struct Scene
    {
        public string name;
    }

    /// <summary>Loads scenes that the host registered by name, at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (sceneName != null && Engine.scenes.ContainsKey(sceneName)) Engine.pendingScene = sceneName;
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>onValueChanged fires only when value changes.</summary>
    public class TMP_Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text) => this.text = text;
        }

        private int selected;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get => selected;
            set
            {
                int clamped = Math.Clamp(value, 0, Math.Max(options.Count - 1, 0));
                if (clamped == selected) return;
                selected = clamped;
                onValueChanged.Invoke(selected);
            }
        }
    }
}
