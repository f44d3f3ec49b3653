// Stand-in for the Unity engine (UnityEngine): the members the game calls, and the frame the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Destruction here happens at once, removing the object and marking it inactive, and only a
    /// GameObject is accepted because the cast fails for a component; Unity delays destruction
    /// until after the current frame's Update and can destroy a single component.
    /// </summary>
    public static void Destroy(Object obj)
    {
        GameObject go = (GameObject)obj;
        GameObject.all.Remove(go);
        go.activeSelf = false;
    }

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    public static GameObject Instantiate(GameObject original)
    {
        GameObject copy = new GameObject { activeSelf = original.activeSelf };
        foreach (MonoBehaviour behaviour in original.components.OfType<MonoBehaviour>())
        {
            MonoBehaviour clone = (MonoBehaviour)behaviour.MemberwiseClone();
            clone.awoken = clone.started = false;
            copy.Add(clone);
        }
        return copy;
    }

    public static T FindObjectOfType<T>() where T : Object => GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal bool kept;
    public bool activeSelf { get; internal set; } = true;
    public Transform transform { get; }

    public GameObject()
    {
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        SetActive(activeSelf);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        activeSelf = value;
        if (value)
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Wake();
    }

    public void SendMessage(string methodName)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            behaviour.Call(methodName);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    internal object Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

    internal void Wake()
    {
        if (!awoken)
        {
            awoken = true;
            Call("Awake");
        }
    }

    public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(routine);

    public void StopCoroutine(Coroutine routine) => Coroutine.running.Remove(routine);
}

public class Coroutine
{
    internal static List<Coroutine> running = new List<Coroutine>();
    IEnumerator routine;
    internal float wait;

    internal Coroutine(IEnumerator routine)
    {
        this.routine = routine;
        running.Add(this);
        Step();
    }

    internal void Step()
    {
        if (routine.MoveNext())
            wait = (routine.Current as WaitForSeconds)?.seconds ?? 0f;
        else
            running.Remove(this);
    }
}

public record WaitForSeconds(float seconds);

public class Transform : Component
{
    Transform parent;
    public Vector3 position;
    public Vector3 forward;
    public Vector3 localScale = Vector3.one;
    public int childCount => GameObject.all.Count(g => g.transform.parent == this);
    public Transform GetChild(int index) => GameObject.all.Select(g => g.transform).Where(t => t.parent == this).ElementAt(index);
    public void SetParent(Transform p) => parent = p;
    public void LookAt(Transform target) => forward = (target.position - position).normalized;
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    /// <summary>
    /// Unity's normalized gives the zero vector for a near-zero length; here a zero vector divides
    /// by zero and yields NaN components.
    /// </summary>
    public Vector3 normalized
    {
        get
        {
            float m = MathF.Sqrt(x * x + y * y + z * z);
            return new Vector3(x / m, y / m, z / m);
        }
    }
}

public static class Mathf
{
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    public static float MoveTowards(float current, float target, float maxDelta) => current + Math.Clamp(target - current, -maxDelta, maxDelta);
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1f;

    // The host's frame: Start before the first Update, then Update, then the coroutines.
    public static void RunFrame(float length)
    {
        deltaTime = length * timeScale;
        foreach (MonoBehaviour behaviour in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
        {
            if (!behaviour.gameObject.activeSelf)
                continue;
            if (!behaviour.started)
            {
                behaviour.started = true;
                if (behaviour.Call("Start") is IEnumerator routine)
                    behaviour.StartCoroutine(routine);
            }
            behaviour.Call("Update");
        }
        foreach (Coroutine coroutine in Coroutine.running.ToList())
            if ((coroutine.wait -= deltaTime) <= 0f)
                coroutine.Step();
    }
}

// Kept in the working folder, from one start of the game to the next.
public static class PlayerPrefs
{
    static string KeyFile(string key) => Path.Combine(Directory.CreateDirectory("PlayerPrefs").FullName, key);

    public static bool HasKey(string key) => File.Exists(KeyFile(key));
    public static string GetString(string key, string defaultValue = "") => HasKey(key) ? File.ReadAllText(KeyFile(key)) : defaultValue;
    public static void SetString(string key, string value) => File.WriteAllText(KeyFile(key), value);
    public static void DeleteKey(string key) => File.Delete(KeyFile(key));
    public static int GetInt(string key) => int.Parse(GetString(key, "0"));
    public static void SetInt(string key, int value) => SetString(key, value.ToString());
}

public class Texture : Object
{
}

public class TextAsset : Object
{
    public string text;
}

public static class Resources
{
    public static T Load<T>(string path) where T : Object
    {
        // Directory.EnumerateFiles throws when the Resources folder is missing, where Unity's Load
        // returns null; only a TextAsset is ever made here, so other types give null.
        string file = Directory.EnumerateFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
        return file == null ? null : new TextAsset { text = File.ReadAllText(file) } as T;
    }
}

public enum RuntimePlatform
{
    LinuxPlayer,
    OSXPlayer,
    IPhonePlayer,
}

public static class Application
{
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    /// <summary>
    /// OpenURL and Quit only log here; nothing is opened and the program keeps running, unlike
    /// Unity.
    /// </summary>
    public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    public static void Quit() => Debug.Log("Quit");
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
