// Stand-in for Unity's services: Time, Input, Camera, Application, PlayerPrefs, Debug, audio,
// materials, the yield instructions and the attributes the scripts use. The player feeds Input
// and steps time; AudioSource.Play prints to the console (the stand-in's speaker).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Mouse0 = 323
    }

    public static class Input
    {
        static bool held, heldBefore, nextHeld;
        static Vector3 nextPosition;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// The key argument is ignored in all three methods, and every key reports the one button
        /// fed by SetMouse, unlike Unity, which tracks each key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return held && !heldBefore; }
        public static bool GetKey(KeyCode key) { return held; }
        public static bool GetKeyUp(KeyCode key) { return !held && heldBefore; }

        /// <summary>The player's mouse: the state the next frame sees.</summary>
        public static void SetMouse(bool pressed, Vector3 position)
        {
            nextHeld = pressed;
            nextPosition = position;
        }

        internal static void Clear()
        {
            held = heldBefore = nextHeld = false;
            mousePosition = nextPosition = Vector3.zero;
        }

        internal static void BeginFrame()
        {
            heldBefore = held;
            held = nextHeld;
            mousePosition = nextPosition;
        }
    }

    public class Camera : Behaviour
    {
        static Camera s_Main;
        public float orthographicSize = 5;
        public int pixelWidth = 1080, pixelHeight = 1920;

        public static Camera main
        {
            // When no camera exists, one is created here, whereas Unity's Camera.main returns null
            // if no enabled camera is tagged MainCamera.
            get { return s_Main != null ? s_Main : (s_Main = new GameObject("Main Camera").AddComponent<Camera>()); }
        }

        /// <summary>An orthographic camera: the screen's centre is the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            // Camera rotation is ignored and position.z comes back as the world z. Unity treats z
            // as the distance in front of the camera, so for an unrotated camera its result has
            // the camera's z added.
            return transform.position + new Vector3((position.x - pixelWidth / 2f) * unitsPerPixel, (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>The Assets folder: the one holding Resources.</summary>
        public static string dataPath { get { return Path.GetDirectoryName(EngineLoop.ResourcesPath); } }
        public static string persistentDataPath { get { return EngineLoop.SavePath; } }
    }

    /// <summary>Kept as key=value lines in PlayerPrefs.txt under persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0) data[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                    }
                }
                return data;
            }
        }

        internal static void Reload() { data = null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.TryGetValue(key, out string s) && int.TryParse(s, out int value) ? value : defaultValue;
        }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "")
        {
            return Data.TryGetValue(key, out string s) ? s : defaultValue;
        }
        public static void SetString(string key, string value)
        {
            Data[key] = value;
            File.WriteAllLines(FilePath, Data.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    /// <summary>Unity's console: every line goes to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[Log] " + message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
        public static void LogException(Exception exception) { LogError(exception); }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        float startTime = -1;

        /// <summary>The stand-in's speaker: prints the clip's name.</summary>
        public void Play()
        {
            startTime = Time.time;
            Console.WriteLine("[speaker] " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
        }

        public bool isPlaying
        {
            get { return startTime >= 0 && clip != null && (loop || Time.time - startTime < clip.length); }
        }
    }

    public class Texture : Object
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// This stub always returns a new shader, while Unity's Shader.Find returns null when no
        /// shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader.name; }
        public Material(Material source) { name = source.name; }
        // Nothing is drawn, so shader properties are not kept.
        public void SetFloat(string name, float value) { }
        public void SetTexture(string name, Texture value) { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
