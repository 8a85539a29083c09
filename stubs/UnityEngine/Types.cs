// Plain stand-in for the Unity engine's value types, statics, devices and assets: only the members
// that this project's scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Rect {
        public float height;
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }

        /// <summary>
        /// Unity's Color.Lerp clamps t to the range 0 to 1, but this stub uses t as given, so
        /// Lerp(black, white, 2) gives components of 2 rather than white.
        /// </summary>
        public static Color Lerp(Color a, Color b, float t) {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
    }

    public static class Mathf {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    }

    public static class Random {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time {
        /// <summary>
        /// This is a writable field that changes only when something assigns it, whereas Unity's
        /// Time.time is a read-only property that the engine advances.
        /// </summary>
        public static float time;
        public static int frameCount;
        /// <summary>
        /// This is a plain field that starts at one sixtieth of a second and stays there until
        /// assigned, whereas Unity's deltaTime is a read-only property holding each frame's
        /// measured time.
        /// </summary>
        public static float deltaTime = 1 / 60f;
    }

    public static class Input {
        public static Vector2 mouseScrollDelta;
    }

    public class WaitForSeconds {
        internal float time;

        public WaitForSeconds(float seconds) {
            time = Time.time + seconds;
        }
    }

    /// <summary>
    /// Kept in memory; Save writes them to the file that the host names, if any.
    /// </summary>
    public static class PlayerPrefs {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void DeleteAll() { values.Clear(); }

        public static void Save() {
            if (Host.prefsFile == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(Host.prefsFile, lines);
        }

        internal static void Load() {
            if (!File.Exists(Host.prefsFile)) return;
            foreach (string line in File.ReadAllLines(Host.prefsFile)) {
                string[] pair = line.Split('=');
                values[pair[0]] = int.Parse(pair[1]);
            }
        }
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Plays nothing; it keeps the clip and pitch it last played.
    /// </summary>
    public class AudioSource : Behaviour {
        public float pitch = 1;
        public AudioClip lastClip;
        public float lastPitch;

        public void PlayOneShot(AudioClip clip) {
            lastClip = clip;
            lastPitch = pitch;
        }
    }

    /// <summary>
    /// Vibrates nothing; it counts the vibrations.
    /// </summary>
    public static class Handheld {
        public static int vibrations;

        public static void Vibrate() { vibrations++; }
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour {
        public float alpha = 1;
    }

    public class LineRenderer : Behaviour {
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        Vector3[] positions = new Vector3[0];

        public int positionCount {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Gradient { }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute {
        public string fileName;
        public string menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public Type[] types;

        public RequireComponent(params Type[] types) {
            this.types = types;
        }
    }
}
