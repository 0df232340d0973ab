// The host's side of the engine stand-in: what Unity's player does between the scripts,
// here driven by the host: scene loading, input and the frame step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(GameObject obj, float time)> destroys = new List<(GameObject obj, float time)>();
        private static float time;
        internal static string sceneToLoad;

        // The builder of each scene, by name.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene { get; private set; }
        public static bool quitAsked;

        public static void LoadScene(string name)
        {
            foreach (GameObject obj in objects.ToArray())
                DestroyNow(obj);
            destroys.Clear();
            sceneToLoad = null;
            scene = name;
            scenes[name]();
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        // The key counts as pressed down in the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            // Unity calls Awake as soon as an object is created or its scene loads; here Awake
            // waits for the next Step, and Start and Update follow in that same Step.
            foreach (MonoBehaviour behaviour in Active())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            foreach (MonoBehaviour behaviour in Active())
                if (behaviour.awoken && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            foreach (MonoBehaviour behaviour in Active())
                if (behaviour.started)
                    behaviour.Call("Update");
            Input.keysDown.Clear();

            time += Time.deltaTime;
            foreach (var due in destroys.Where(d => d.time <= time).ToArray())
            {
                destroys.Remove(due);
                DestroyNow(due.obj);
            }
            if (sceneToLoad != null)
                LoadScene(sceneToLoad);
        }

        // Whether a behaviour is active is asked when its turn comes.
        private static IEnumerable<MonoBehaviour> Active()
        {
            return objects.SelectMany(obj => obj.GetComponents<MonoBehaviour>()).ToArray()
                .Where(behaviour => !behaviour.destroyed && behaviour.gameObject.activeInHierarchy);
        }

        internal static void Destroy(GameObject obj, float delay)
        {
            destroys.Add((obj, time + delay));
        }

        private static void DestroyNow(GameObject obj)
        {
            if (obj.destroyed)
                return;
            foreach (Transform child in obj.transform.children.ToArray())
                DestroyNow(child.gameObject);
            obj.transform.parent = null;
            objects.Remove(obj);
            obj.destroyed = true;
            foreach (Component component in obj.components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                    behaviour.Call("OnDestroy");
            }
        }
    }
}
