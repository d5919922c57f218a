// Stand-in for the rest of the Unity engine that the game's scripts call: Camera, audio, particles, Debug,
// Gizmos, Cursor, PlayerPrefs and Input. Not Unity's code: no renderer, sound or editor is rebuilt here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth = 800, pixelHeight = 600;

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main => EngineLoop.s_Objects.Where(o => o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.isActiveAndEnabled);

        /// <summary>A plain perspective from the camera's transform.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var local = new Vector3((2 * pos.x / pixelWidth - 1) * t * pixelWidth / pixelHeight, (2 * pos.y / pixelHeight - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: it keeps the clip last played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastPlayed { get; private set; }
        public void Play() => lastPlayed = clip;
    }

    public class ParticleSystem : Component { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        // The editor is not rebuilt: these draw and pause nothing.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
    }

    /// <summary>The editor is not rebuilt: gizmos draw nothing.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawMesh(Mesh mesh) { }
        public static void DrawWireMesh(Mesh mesh) { }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    /// <summary>Kept in a file under Application.persistentDataPath, so that they last to the next run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string s_File;

        static Dictionary<string, string> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (s_File != file)
            {
                s_File = file;
                s_Values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return s_Values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(s_File, s_Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static int GetInt(string key, int defaultValue = 0) =>
            Values().TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
    }

    /// <summary>The host sets the mouse; no named (virtual) buttons are set up, so none is ever down.</summary>
    public static class Input
    {
        internal static bool s_MouseDown;
        public static Vector3 mousePosition;

        /// <summary>A left click at that screen point, seen in this frame.</summary>
        public static void Click(Vector3 position)
        {
            mousePosition = position;
            s_MouseDown = true;
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown;
        public static bool GetButton(string buttonName) => false;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name) => UnityEngine.Input.GetButton(name);
    }
}
