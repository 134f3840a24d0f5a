// Stand-in for the Unity engine: objects and components in one scene in memory, no renderer.
// Debug and audio print to the console; PlayerPrefs keeps key=value lines in playerprefs.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Component> scene = new List<Component>();

        public string name;

        /// <summary>
        /// Components on inactive objects are found too, unlike Unity's FindObjectOfType, which
        /// skips inactive objects by default.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => scene.OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public Transform transform;

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            this.AddComponent<Transform>();
        }

        public void SetActive(bool value) => this.activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

        /// <summary>
        /// Runs the component's Awake at once, as the engine does.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if(component is Transform transform)
            {
                this.transform = transform;
            }
            scene.Add(component);
            // Awake runs here even when the object is inactive, whereas Unity delays it until the
            // object becomes active.
            type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => this.gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    // A blank placeholder for a sound.
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("audio: " + clip.name);
    }

    public static class PlayerPrefs
    {
        const string path = "playerprefs.txt";

        static readonly Dictionary<string, string> values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();

        public static int GetInt(string key) => int.Parse(values.GetValueOrDefault(key, "0"));

        public static float GetFloat(string key) => float.Parse(values.GetValueOrDefault(key, "0"), CultureInfo.InvariantCulture);

        public static string GetString(string key) => values.GetValueOrDefault(key, "");

        public static void SetInt(string key, int value) => values[key] = value.ToString();

        public static void SetFloat(string key, float value) => values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetString(string key, string value) => values[key] = value;

        public static void Save() => File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));

        public static void DeleteAll()
        {
            values.Clear();
            File.Delete(path);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : MonoBehaviour
    {
        public Image image = new Image();
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool vertical = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Drops the old scene's objects; the host builds the new scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // The scene is emptied at once and nothing is loaded, unlike Unity, which loads the
            // scene's own objects on a later frame and keeps objects marked DontDestroyOnLoad.
            Object.scene.Clear();
            Debug.Log("scene: loaded " + sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Apple
{
}
