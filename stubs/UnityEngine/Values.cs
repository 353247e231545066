// Stand-in for the Unity engine's value types and its services to scripts: time, screen, input, settings
// kept for the run, the log and the app's exits.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator /(Vector3 v, float d) => new Vector3(v.x / d, v.y / d, v.z / d);
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
    public override string ToString() => FormattableString.Invariant($"({x}, {y}, {width}, {height})");
}

public static class Mathf
{
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
}

public static class Random
{
    static System.Random source = new System.Random();
    public static float value => (float)source.NextDouble();
    /// <summary>From min up to, not including, max.</summary>
    public static int Range(int min, int max) => source.Next(min, max);
}

public static class Time
{
    public static float time, timeSinceLevelLoad, timeScale = 1;
    public static int frameCount;
}

public static class Screen
{
    public static int width = 1280, height = 720;
}

public static class SystemInfo
{
    /// <summary>This machine's memory in megabytes, unless set.</summary>
    public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
}

public static class Application
{
    public static int loadedLevel;
    /// <summary>The level loads at the end of the frame.</summary>
    public static void LoadLevel(int index) => Engine.pendingLevel = index;
    public static void OpenURL(string url) => Debug.Log("open URL " + url);
}

/// <summary>Kept in memory for the run.</summary>
public static class PlayerPrefs
{
    static Dictionary<string, object> values = new Dictionary<string, object>();
    static T Get<T>(string key, T none) => values.TryGetValue(key, out object v) ? (T)v : none;
    public static void SetInt(string key, int value) => values[key] = value;
    public static int GetInt(string key) => Get(key, 0);
    public static void SetFloat(string key, float value) => values[key] = value;
    public static float GetFloat(string key) => Get(key, 0f);
    public static void SetString(string key, string value) => values[key] = value;
    public static string GetString(string key) => Get(key, "");
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public enum TouchPhase { Began }

public struct Touch
{
    /// <summary>Pixels from the bottom-left.</summary>
    public Vector3 position;
    public TouchPhase phase;
}

/// <summary>What the host holds or taps, for the next frame only.</summary>
public static class Input
{
    static HashSet<string> keys = new HashSet<string>();
    static List<Touch> touches = new List<Touch>();
    /// <summary>A GUI click, in pixels from the top-left.</summary>
    internal static Vector3? click;

    public static bool GetKey(string name) => keys.Contains(name);
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int index) => touches[index];

    public static void Hold(string name) => keys.Add(name);

    /// <summary>A touch and a GUI click at pixel x, y from the top-left.</summary>
    public static void Tap(float x, float y)
    {
        touches.Add(new Touch { position = new Vector3(x, Screen.height - y, 0), phase = TouchPhase.Began });
        click = new Vector3(x, y, 0);
    }

    internal static void Clear()
    {
        keys.Clear();
        touches.Clear();
        click = null;
    }
}
