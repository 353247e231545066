// Stand-in for the Unity engine's object model and its own part that runs the scripts: the scene, the
// frame loop, messages, deferred destroys, Instantiate and level loads. Nothing renders or moves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> scene = new List<GameObject>();
    /// <summary>What OnGUI drew in the last frame, one line an item.</summary>
    public static List<string> screen = new List<string>();
    /// <summary>Builds level n, as the engine loads a scene; set by the host.</summary>
    public static Action<int> buildLevel;
    internal static List<GameObject> doomed = new List<GameObject>();
    internal static int? pendingLevel;
    static HashSet<string> reported = new HashSet<string>();
    static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    /// <summary>A prefab: an object kept out of the scene, which never runs.</summary>
    public static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        scene.Remove(prefab);
        return prefab;
    }

    /// <summary>Starts afresh on level n, with game time at zero.</summary>
    public static void Start(int level)
    {
        scene.Clear();
        doomed.Clear();
        Time.time = 0;
        Time.timeScale = 1;
        Load(level);
    }

    static void Load(int level)
    {
        foreach (GameObject go in scene.ToArray()) Kill(go);
        pendingLevel = null;
        Application.loadedLevel = level;
        Time.timeSinceLevelLoad = 0;
        buildLevel(level);
    }

    public static void Frame()
    {
        Time.frameCount++;
        foreach (MonoBehaviour b in Behaviours(false))
        {
            b.started = true;
            Send(b, "Start");
        }
        if (Time.timeScale > 0)
        {
            // FixedUpdate runs exactly once a frame and game time grows by a fixed 0.02, unlike
            // Unity, where the number of fixed steps in a frame follows real time.
            Call("FixedUpdate");
            Time.time += 0.02f * Time.timeScale;
            Time.timeSinceLevelLoad += 0.02f * Time.timeScale;
        }
        Call("Update");
        screen.Clear();
        Call("OnGUI");
        Input.Clear();
        while (doomed.Count > 0)
        {
            Kill(doomed[0]);
            doomed.RemoveAt(0);
        }
        if (pendingLevel != null) Load(pendingLevel.Value);
    }

    static void Call(string message)
    {
        foreach (MonoBehaviour b in Behaviours(true)) if (Runs(b)) Send(b, message);
    }

    static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeSelf && !b.dead;

    static List<MonoBehaviour> Behaviours(bool started) =>
        scene.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => Runs(b) && b.started == started).ToList();

    static void Kill(GameObject go)
    {
        if (go.dead) return;
        foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Send(b, "OnDestroy");
        go.dead = true;
        foreach (Component c in go.components) c.dead = true;
        scene.Remove(go);
    }

    /// <summary>Calls a message by name, public or private; what it throws is written once to standard error.</summary>
    internal static void Send(Component target, string message, object value = null)
    {
        (Type, string) key = (target.GetType(), message);
        if (!methods.TryGetValue(key, out MethodInfo method))
            methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null) return;
        try
        {
            method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
        }
        catch (TargetInvocationException e)
        {
            string report = key.Item1.Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
            // Each distinct report is written once per run, unlike Unity, which logs every throw.
            if (reported.Add(report)) Console.Error.WriteLine(report);
        }
    }
}

public class Object
{
    public string name;
    internal bool dead;

    static bool Gone(Object o) => o is null || o.dead;
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null && Gone(b)) || (b is null && Gone(a));
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>Clones a prefab into a new active scene object; fields that pointed at the prefab point at the clone.</summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject from = (GameObject)original;
        GameObject copy = new GameObject(from.name + "(Clone)");
        Dictionary<object, object> map = new Dictionary<object, object> { [from] = copy };
        copy.components.Clear();
        foreach (Component c in from.components) copy.components.Add((Component)(map[c] = c.CloneTo(copy)));
        foreach (Component c in copy.components)
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is object v && map.TryGetValue(v, out object clone)) f.SetValue(c, clone);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    /// <summary>The object leaves the scene at the end of the frame.</summary>
    public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
    /// <summary>
    /// Destroy casts to GameObject, so a component passed here throws, unlike Unity, which removes
    /// just that component.
    /// </summary>
    public static void DestroyObject(Object obj) => Destroy(obj);
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    public bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        // AddComponent sends no Awake or OnEnable, unlike Unity, which calls Awake at once; a
        // script's first message here is Start, on the next Frame.
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public static GameObject Find(string name) => Engine.scene.Find(go => go.name == name && go.activeSelf);

    public void SendMessage(string methodName, object value)
    {
        // A message that no script has is dropped silently, unlike Unity's default SendMessage,
        // which logs an error when there is no receiver.
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CloneTo(GameObject owner)
    {
        Component c = (Component)MemberwiseClone();
        c.gameObject = owner;
        return c;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    public static void print(object message) => Debug.Log(message);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = new Quaternion(0, 0, 0, 1);
    public Vector3 localScale = new Vector3(1, 1, 1);

    /// <summary>Turns the forward axis (z) toward the target, keeping up (y) upward.</summary>
    public void LookAt(Vector3 target)
    {
        float dx = target.x - position.x, dy = target.y - position.y, dz = target.z - position.z;
        float yaw = (float)Math.Atan2(dx, dz) / 2, pitch = -(float)Math.Atan2(dy, Math.Sqrt(dx * dx + dz * dz)) / 2;
        float sy = (float)Math.Sin(yaw), cy = (float)Math.Cos(yaw), sp = (float)Math.Sin(pitch), cp = (float)Math.Cos(pitch);
        rotation = new Quaternion(cy * sp, sy * cp, -sy * sp, cy * cp);
    }
}

public class Rigidbody : Component
{
    /// <summary>
    /// Velocity is only stored and nothing moves the object, unlike a Unity Rigidbody.
    /// </summary>
    public Vector3 velocity;
}

public class Camera : Behaviour
{
    public float farClipPlane = 1000;
}

public class SpriteRenderer : Component
{
    public Color color = new Color(1, 1, 1, 1);
}

public class TextMesh : Component
{
    public string text;
    public int fontSize;
    public Color color = new Color(1, 1, 1, 1);
}

public class GUIText : Behaviour
{
    public int fontSize;
}

public class GUITexture : Behaviour
{
    public Rect pixelInset;
    public Color color = new Color(1, 1, 1, 1);

    /// <summary>Whether a screen point (pixels from the bottom-left) lies on the element.</summary>
    public bool HitTest(Vector3 point)
    {
        Vector3 at = transform.position;
        return new Rect(pixelInset.x + at.x * Screen.width, pixelInset.y + at.y * Screen.height, pixelInset.width, pixelInset.height).Contains(point.x, point.y);
    }
}

public class HideInInspector : Attribute { }
