// Stand-in for the Unity engine's immediate GUI, textures and web requests. The GUI draws nothing: each
// item goes to the screen list as text, and a button answers a tap inside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine;

public static class GUI
{
    static Stack<Vector3> groups = new Stack<Vector3>();
    static Vector3 offset;

    /// <summary>
    /// The style is ignored, unlike Unity, which draws the label with it.
    /// </summary>
    public static void Label(Rect position, string text, GUIStyle style = null) => Draw("Label", position, Quote(text));

    public static bool Button(Rect position, string text, GUIStyle style = null)
    {
        Texture image = style?.normal.background;
        Rect at = Draw("Button", position, Quote(text) + (image == null ? "" : " image " + Size(image)));
        return Input.click is Vector3 c && at.Contains(c.x, c.y);
    }

    public static void DrawTexture(Rect position, Texture image) => Draw("Texture", position, Size(image));

    public static void BeginGroup(Rect position)
    {
        groups.Push(offset);
        offset = new Vector3(offset.x + position.x, offset.y + position.y, 0);
    }

    public static void EndGroup() => offset = groups.Pop();

    static Rect Draw(string kind, Rect position, string what)
    {
        Rect at = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
        Engine.screen.Add(kind + " " + at + " " + what);
        return at;
    }

    static string Quote(string text) => "\"" + text.Replace("\n", "\\n") + "\"";
    static string Size(Texture image) => image.width + "x" + image.height;
}

public class GUIStyleState
{
    public Texture2D background;
}

public class GUIStyle
{
    public int fontSize;
    public GUIStyleState normal = new GUIStyleState();
}

public class Texture : Object
{
    public int width, height;
}

/// <summary>Keeps real pixels, rows from the bottom up.</summary>
public class Texture2D : Texture
{
    Color[] pixels;

    public Texture2D(int width, int height) => Resize(width, height);

    public void Resize(int width, int height)
    {
        this.width = width;
        this.height = height;
        pixels = new Color[width * height];
    }

    public Color[] GetPixels() => (Color[])pixels.Clone();
    public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);
    /// <summary>
    /// This is an empty body because the pixels already live in the array, unlike Unity, where
    /// Apply uploads them to the GPU.
    /// </summary>
    public void Apply() { }
}

/// <summary>Fetches an http, https or file URL in the background.</summary>
public class WWW
{
    static HttpClient http = new HttpClient();
    Task<byte[]> load;

    public WWW(string url) => load = Task.Run(() => Fetch(new Uri(url)));

    static Task<byte[]> Fetch(Uri uri) => uri.IsFile ? File.ReadAllBytesAsync(uri.LocalPath) : http.GetByteArrayAsync(uri);

    public bool isDone => load.IsCompleted;
    byte[] bytes => load.IsCompletedSuccessfully ? load.Result : new byte[0];
    /// <summary>Empty when the fetch failed.</summary>
    public string text => Encoding.UTF8.GetString(bytes);

    /// <summary>The PNG or JPEG decoded; a blank 8x8 texture when it is none.</summary>
    public Texture2D texture
    {
        get
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return new Texture2D(8, 8); }
            Texture2D result = new Texture2D(image.Width, image.Height);
            Color[] colors = new Color[image.Width * image.Height];
            for (int i = 0; i < colors.Length; i++)
            {
                int from = ((image.Height - 1 - i / image.Width) * image.Width + i % image.Width) * 4;
                colors[i] = new Color(image.Data[from] / 255f, image.Data[from + 1] / 255f, image.Data[from + 2] / 255f, image.Data[from + 3] / 255f);
            }
            result.SetPixels(colors);
            return result;
        }
    }
}
