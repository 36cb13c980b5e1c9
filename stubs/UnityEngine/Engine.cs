// Stand-in for the Unity engine: time, input, camera, console, data folder, resources, JSON, sprites and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; } = 0.02f;

        // Hook for the host: runs one frame of that many seconds.
        public static void RunFrame(float seconds)
        {
            deltaTime = seconds;
            World.Frame(seconds);
        }
    }

    public static class Input
    {
        // The setter is the host's hook: where the mouse is, in screen pixels.
        public static Vector3 mousePosition { get; set; }
    }

    public class Camera : Component
    {
        const float width = 1600f, height = 900f, halfHeight = 5f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * halfHeight / height;
            return new Vector3((position.x - width / 2f) * unit, (position.y - height / 2f) * unit, position.z) + transform.position;
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / width, position.y / height, position.z);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        // A per-user data folder; the host or a test may point it elsewhere.
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ConveyorShop");

        // Hook for the host: whether the game asked to quit.
        public static bool hasQuit { get; private set; }

        public static void Quit() => hasQuit = true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        // Hook for the host: the prefab that Load hands out for that path.
        public static void Add(string path, GameObject prefab) => prefabs[path] = prefab;

        public static Object Load(string path) => prefabs.TryGetValue(path, out var prefab) ? prefab : null;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class AudioSource : Component
    {
        public float pitch = 1f;

        // No sound device: the sound's name and pitch go to the console.
        public void Play() => Console.WriteLine("sound " + name + " at pitch " + pitch.ToString("0.00"));
    }
}
