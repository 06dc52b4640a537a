// Stand-in for the Unity engine: only the members that src/ and example/ call, with a scene kept as a
// list of objects. Nothing is rendered, simulated or played; the host (example/) sends the messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object { public string name; }

    public class GameObject : Object
    {
        public static readonly List<GameObject> scene = new();
        private readonly List<Component> components = new();
        public string tag;
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { name = name, gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Calls the named method, public or not, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A method that no component has is skipped silently here, whereas Unity's
                // SendMessage by default logs an error when nothing receives the message.
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : Component
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.GetComponent<T>();
                if (component != null) return component;
            }
            return null;
        }
    }

    public class Transform : Component { public Transform parent; }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new();

        public void Invoke(string methodName, float time) { invokes.Add((Time.time + time, this, methodName)); }

        // For the host: runs the Invokes that have fallen due on scaled time.
        public static void RunDueInvokes()
        {
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToArray())
            {
                invokes.Remove(invoke);
                // The method is sent to every component of the object here, whereas Unity calls it
                // only on the script that asked for it.
                invoke.target.gameObject.SendMessage(invoke.method);
            }
        }
    }

    public class Collider : Component { }

    public class Rigidbody : Component { public Vector3 velocity; }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
    }

    public record struct Vector3(float x, float y, float z);

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) => values.TryGetValue(key, out var v) ? (string)v : "";
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, so code that checks for Android never takes that
        /// branch.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int loadedLevel;

        public static void LoadLevel(int index)
        {
            // This stub only empties the scene and the pending Invokes and builds nothing, whereas
            // Unity builds the level's own objects in their place.
            GameObject.scene.Clear();
            MonoBehaviour.invokes.Clear();
            loadedLevel = index;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            var found = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").Any();
            return found ? new T { name = Path.GetFileName(path) } : null;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public enum AudioRolloffMode { Linear }

    public class AudioSource : Behaviour
    {
        public AudioRolloffMode rolloffMode;
        /// <summary>
        /// Plays nothing in this stub.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { }

    public class Text : Behaviour { public string text; }

    public class Image : Behaviour { public Sprite sprite; }
}
