// A stand-in for the Unity engine, not Unity: a plain engine with only the members that src/ calls,
// and what the example's host needs to load scenes and deliver input. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
public class Object { public string name; }

public class Sprite : Object {}

public class GameObject : Object {
    // The loaded scene: every object in it, children included, in the order they were made.
    public static readonly List<GameObject> scene = new List<GameObject>();
    readonly List<Component> components = new List<Component>();
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); scene.Add(this); }

    public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);
    public void SetActive(bool value) { activeSelf = value; }
    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }

    // Calls the method, public or not, on each component that has it, with the value if it takes one.
    public void SendMessage(string methodName, object value) {
        foreach (var c in components.ToArray()) {
            var m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {}

public class CanvasGroup : Component { public float alpha = 1f; }

public class Transform : Component {
    readonly List<Transform> children = new List<Transform>();
    Transform p;
    public Quaternion rotation;
    public Transform parent { get => p; set { p = value; value.children.Add(this); } }
    public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
}

public struct Quaternion {
    public (float x, float y, float z) eulerAngles;
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = (x, y, z) };
}

public static class PlayerPrefs {
    static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
    public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) ? v : defaultValue;
    public static void SetInt(string key, int value) { prefs[key] = value; }
    public static void DeleteAll() { prefs.Clear(); }
}

public static class Application {
    public static int loadedLevel;
    // The host's part: builds the scene of a level and sends Start.
    public static Action<int> loader;
    public static event Action quitting;
    public static void LoadLevel(int index) { GameObject.scene.Clear(); loadedLevel = index; loader(index); }
    public static void Quit() { quitting?.Invoke(); }
}

public static class Time { public static float timeScale = 1; }

public static class AudioListener { public static float volume = 1; }

public static class QualitySettings {
    static int level;
    public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    public static int GetQualityLevel() => level;
}

public static class Screen {
    public static int width, height;
    public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
}

public static class Random {
    static readonly System.Random random = new System.Random();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Input {
    // The keys that the host holds down this frame.
    public static readonly HashSet<string> keysDown = new HashSet<string>();
    public static bool GetKeyDown(string name) => keysDown.Contains(name);
}
}

namespace UnityEngine.UI {
public class Text : Component { public string text = ""; }
public class Image : Component { public Sprite sprite; }
public class Slider : Component { public float value; }
}
