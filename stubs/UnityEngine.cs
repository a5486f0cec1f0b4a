// A plain stand-in for the Unity engine, not Unity itself: only the members that src/ and the host call,
// with a small player loop (scenes, Awake, frames with triggers, Update and coroutines, messages).
// A parent's turn turns its children, not their positions: nothing in this game needs more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion
{
    public Vector3 eulerAngles;
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        var map = new Dictionary<object, object>();
        var copy = GameObject.Copy(original, parent, map);
        copy.name += "(Clone)";
        foreach (var c in map.Values.OfType<Component>())
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.GetValue(c) is object v && map.TryGetValue(v, out var inCopy))
                {
                    f.SetValue(c, inCopy);
                }
            }
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Player.Wake(copy);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool awoken;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>() => GetComponent<T>() is T found ? found : transform.parent is Transform p ? p.GetComponentInParent<T>() : default;

    internal Component Clone(GameObject g)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = g;
        copy.awoken = false;
        return copy;
    }

    internal void Call(string method, object value = null)
    {
        var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// Coroutines here belong to no object. Deactivating it doesn't stop them, unlike in Unity;
    /// only a scene load clears them. Nothing is returned, whereas Unity returns a Coroutine.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Player.Start(routine);
}

public class GameObject : Object
{
    public static List<GameObject> all = new List<GameObject>();
    public List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public Transform transform;
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        all.Add(this);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        active = value;
        Player.Wake(this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Awake is not called here when a component is added, though Unity calls it at once on an
    /// active object. Here it waits for Load, SetActive or Instantiate.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.tag == tag && g.activeInHierarchy);
    public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);

    /// <summary>
    /// Unlike Unity, this reaches components of inactive objects too. It also silently skips a
    /// missing method, where Unity's default logs an error when there is no receiver.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in components.ToArray())
        {
            c.Call(methodName, value);
        }
    }

    internal static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
    {
        var g = new GameObject(original.name) { tag = original.tag, active = original.active };
        g.transform.parent = parent;
        g.transform.localPosition = original.transform.localPosition;
        g.transform.localAngle = original.transform.localAngle;
        map[original] = g;
        map[original.transform] = g.transform;
        foreach (var c in original.components)
        {
            var copy = c.Clone(g);
            g.components.Add(copy);
            map[c] = copy;
        }
        foreach (var child in original.transform.children)
        {
            Copy(child.gameObject, g.transform, map);
        }
        return g;
    }
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    internal float localAngle;

    public Transform[] children => GameObject.all.Select(g => g.transform).Where(t => t.parent == this).ToArray();

    float angle => localAngle + (parent?.angle ?? 0);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Quaternion rotation
    {
        get => new Quaternion { eulerAngles = new Vector3(0, 0, angle) };
        set => localAngle = value.eulerAngles.z - (parent?.angle ?? 0);
    }

    public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    public void Rotate(float xAngle, float yAngle, float zAngle) => localAngle += zAngle;
}

public class Camera : Component
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    /// <summary>
    /// Prints the clip name instead of playing audio.
    /// </summary>
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
}

public class Collider2D : Component
{
    public Vector3 size;

    Vector3 Extent()
    {
        // Overlap uses the axis-aligned box around the rotated rectangle, not Unity's exact shape.
        float r = transform.rotation.eulerAngles.z * MathF.PI / 180, cos = MathF.Abs(MathF.Cos(r)), sin = MathF.Abs(MathF.Sin(r));
        return new Vector3((cos * size.x + sin * size.y) / 2, (sin * size.x + cos * size.y) / 2, 0);
    }

    internal bool Overlaps(Collider2D other)
    {
        Vector3 a = Extent(), b = other.Extent(), d = transform.position - other.transform.position;
        return MathF.Abs(d.x) < a.x + b.x && MathF.Abs(d.y) < a.y + b.y;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory, while Unity saves PlayerPrefs to disk.
    /// </summary>
    static Dictionary<string, object> prefs = new Dictionary<string, object>();

    public static int GetInt(string key, int defaultValue = 0) => prefs.GetValueOrDefault(key, defaultValue) as int? ?? defaultValue;
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
    public static void SetString(string key, string value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public enum KeyCode
{
    Mouse0
}

public static class Input
{
    public static bool mouse;
    internal static bool mouseBefore;

    /// <summary>
    /// The key is ignored: every key reads the mouse flag.
    /// </summary>
    public static bool GetKeyDown(KeyCode key) => mouse && !mouseBefore;
    public static bool GetKeyUp(KeyCode key) => !mouse && mouseBefore;
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1f;
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Application
{
    public static void Quit()
    {
        Console.WriteLine("quit");
        Player.quit = true;
    }
}

public static class Player
{
    public static bool quit;
    static bool building;
    static Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    public static void Load(int index)
    {
        var (name, build) = SceneManager.scenes[index];
        Console.WriteLine("scene: " + name);
        GameObject.all.Clear();
        routines.Clear();
        touching.Clear();
        SceneManager.active = new Scene { name = name, buildIndex = index };
        building = true;
        build();
        building = false;
        foreach (var g in GameObject.all.Where(g => g.transform.parent == null).ToArray())
        {
            Wake(g);
        }
    }

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        var colliders = Active().SelectMany(g => g.components.OfType<Collider2D>()).ToArray();
        var now = new HashSet<(Collider2D, Collider2D)>();
        foreach (var a in colliders)
        {
            now.UnionWith(colliders.Where(b => a != b && a.Overlaps(b)).Select(b => (a, b)));
        }
        foreach (var (a, b) in now)
        {
            // Only Stay and Exit are sent. Unlike Unity, there is no OnTriggerEnter2D, and neither
            // a Rigidbody2D nor isTrigger is needed.
            a.gameObject.SendMessage("OnTriggerStay2D", b);
        }
        foreach (var (a, b) in touching.Except(now))
        {
            a.gameObject.SendMessage("OnTriggerExit2D", b);
        }
        touching = now;
        foreach (var g in Active())
        {
            g.SendMessage("Update");
        }
        foreach (var (routine, wait) in routines.ToArray())
        {
            if ((routines[routine] = wait - Time.deltaTime) <= 0)
            {
                Start(routine);
            }
        }
        Input.mouseBefore = Input.mouse;
        if (SceneManager.pending >= 0)
        {
            int index = SceneManager.pending;
            SceneManager.pending = -1;
            Load(index);
        }
    }

    static GameObject[] Active() => GameObject.all.Where(g => g.activeInHierarchy).ToArray();

    internal static void Wake(GameObject g)
    {
        if (building || !g.activeInHierarchy)
        {
            return;
        }
        foreach (var c in g.components.Where(c => !c.awoken).ToArray())
        {
            c.awoken = true;
            c.Call("Awake");
        }
        foreach (var child in g.transform.children)
        {
            Wake(child.gameObject);
        }
    }

    internal static void Start(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
        }
        else
        {
            routines.Remove(routine);
        }
    }
}
