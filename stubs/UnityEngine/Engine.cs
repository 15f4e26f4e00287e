// Stand-in for the Unity engine's player loop: scene objects, the life cycle called by name,
// coroutines, deferred Destroy, Instantiate cloning and scene loading. Written for this project;
// it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<(double time, Object target)> doomed = new List<(double, Object)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private const double Epsilon = 1e-6;

        internal static bool playing;
        internal static int frame;
        internal static double now;
        internal static string activeScene = "", pendingScene;

        internal static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            tweens.Clear();
            routines.Clear();
            doomed.Clear();
            playing = false;
            frame = 0;
            now = 0;
            activeScene = "";
            pendingScene = null;
            Physics2D.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
        }

        internal static void Register(GameObject gameObject)
        {
            gameObject.inScene = true;
            objects.Add(gameObject);
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();

        /// <summary>Awake for the scripts of an active scene object not yet awoken; children too when deep.</summary>
        internal static void Wake(GameObject gameObject, bool deep)
        {
            if (!playing || !gameObject.inScene || !gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToArray())
            {
                script.awoken = true;
                Call(script, "Awake", null);
            }
            if (deep)
                foreach (Transform child in gameObject.transform.children.ToArray())
                    Wake(child.gameObject, true);
        }

        internal static void Call(MonoBehaviour script, string name, object argument)
        {
            MethodInfo method = Find(script.GetType(), name);
            if (method == null) return;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>The most derived declaration, private or public, of a method by name.</summary>
        private static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static void Send(GameObject target, string name, object argument)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToArray())
                Call(script, name, argument);
        }

        private static void Broadcast(string name)
        {
            foreach (GameObject gameObject in Live())
                foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (script.enabled && script.started && !script.destroyed && gameObject.activeInHierarchy)
                        Call(script, name, null);
        }

        private static void StartPending()
        {
            foreach (GameObject gameObject in Live())
                foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (script.awoken && !script.started && script.enabled)
                    {
                        script.started = true;
                        Call(script, "Start", null);
                    }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            Step(coroutine);
            if (!coroutine.done) routines.Add(coroutine);
            return coroutine;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in routines)
                if (coroutine.owner == owner) coroutine.done = true;
        }

        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutine.done = true;
                return;
            }
            coroutine.frame = frame;
            coroutine.wakeTime = now + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        private static void RunRoutines()
        {
            foreach (Coroutine coroutine in routines.ToArray())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy) coroutine.done = true;
                if (!coroutine.done && coroutine.frame < frame && now + Epsilon >= coroutine.wakeTime)
                {
                    try
                    {
                        Step(coroutine);
                    }
                    catch (Exception e)
                    {
                        coroutine.done = true;
                        Debug.LogException(e);
                    }
                }
                if (coroutine.done) routines.Remove(coroutine);
            }
            foreach (Func<bool> tween in tweens.ToArray())
                if (!tween()) tweens.Remove(tween);
        }

        internal static void Destroy(Object target, float delay)
        {
            if (!ReferenceEquals(target, null)) doomed.Add((now + delay, target));
        }

        private static void Kill(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToArray())
                    Kill(child.gameObject);
                foreach (Component component in gameObject.components.ToArray())
                    KillComponent(component);
                gameObject.destroyed = true;
                gameObject.transform.SetParent(null);
                objects.Remove(gameObject);
            }
            else if (target is Component component && !(component is Transform))
            {
                KillComponent(component);
                component.gameObject.components.Remove(component);
            }
        }

        private static void KillComponent(Component component)
        {
            component.destroyed = true;
            if (component is MonoBehaviour script && script.awoken) Call(script, "OnDestroy", null);
        }

        /// <summary>Copies the object, its children and components; references to its own parts point at the copy's.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, map);
            foreach (Component component in map.Values.OfType<Component>())
                for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object copy))
                            field.SetValue(component, copy);
            Wake(clone, true);
            return clone;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasPlaying = playing;
            playing = false;
            GameObject clone = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            playing = wasPlaying;
            clone.active = original.activeSelf;
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.rotation = original.transform.rotation;
            if (parent != null) clone.transform.SetParent(parent);
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, null);
                copy.gameObject = clone;
                if (copy is MonoBehaviour script) script.awoken = script.started = false;
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, clone.transform, map);
            return clone;
        }

        internal static void Frame()
        {
            Input.NextFrame();
            StartPending();
            Broadcast("FixedUpdate");
            Physics2D.Step();
            StartPending();
            Broadcast("Update");
            RunRoutines();
            Broadcast("LateUpdate");
            frame++;
            now += Time.deltaTime;
            foreach (var entry in doomed.Where(d => d.time <= now + Epsilon).ToArray())
            {
                doomed.Remove(entry);
                Kill(entry.target);
            }
            if (pendingScene != null) LoadNow();
        }

        /// <summary>Destroys the old scene's objects, runs the new scene's builder, then Awake for every active script.</summary>
        internal static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject gameObject in objects.ToArray())
                Kill(gameObject);
            routines.Clear();
            tweens.Clear();
            doomed.Clear();
            Physics2D.Reset();
            activeScene = name;
            playing = false;
            scenes[name]();
            playing = true;
            foreach (GameObject gameObject in objects.ToArray())
                Wake(gameObject, false);
        }
    }
}
