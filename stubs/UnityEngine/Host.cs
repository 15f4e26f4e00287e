// Stand-in for the Unity player that runs a game: registers scenes built in code, loads the first,
// holds and releases keys and runs frames. Written for this project; it is not Unity's code.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Host
    {
        /// <summary>Starts a new run: no scenes, no objects, no keys held, time 0, empty PlayerPrefs.</summary>
        public Host(string persistentDataPath = null)
        {
            Engine.Reset();
            Application.quitRequested = false;
            if (persistentDataPath != null) Application.persistentDataPath = persistentDataPath;
        }

        public string Scene => Engine.activeScene;
        public float Time => (float)Engine.now;
        public bool QuitRequested => Application.quitRequested;

        public void AddScene(string name, Action build) => Engine.scenes[name] = build;

        /// <summary>Loads the scene at once: its objects are built, then every active script gets Awake.</summary>
        public void Load(string name)
        {
            Engine.pendingScene = name;
            Engine.LoadNow();
        }

        /// <summary>Takes an object and its children out of the scene, to be cloned with Instantiate.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.inScene = false;
            Engine.objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) Prefab(child.gameObject);
            return gameObject;
        }

        public void Hold(params KeyCode[] keys) => Input.held.UnionWith(keys);

        public void Release(params KeyCode[] keys) => Input.held.ExceptWith(keys);

        public void Run(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        public void Run(float seconds) => Run((int)Math.Ceiling(seconds / UnityEngine.Time.deltaTime - 1e-4));

        /// <summary>Holds the keys for one frame, then releases them for one.</summary>
        public void Press(params KeyCode[] keys)
        {
            Hold(keys);
            Run();
            Release(keys);
            Run();
        }
    }
}
