// Stand-in for the engine's services the scripts call: time, screen, input, camera, ray casts,
// data-holding components (no device behind them), files, JSON, resources and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless the host sets another size; Unity reports the real window or
        /// screen size.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public enum KeyCode { Mouse0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static bool held, pressedThisFrame;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Always true in this stub; Unity reports whether a mouse is detected.
        /// </summary>
        public static bool mousePresent { get { return true; } }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressedThisFrame; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Mouse0 && pressedThisFrame; }
    }

    public sealed class Camera : Behaviour
    {
        // the vertical view angle, in degrees
        public float fieldOfView = 60f;
        public static Camera main
        {
            get
            {
                foreach (Component c in Host.SceneComponents()) if (c is Camera cam && cam.tag == "MainCamera") return cam;
                return null;
            }
        }
        // world units per pixel at distance 1 in front of the camera
        internal float PixelScale { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (Screen.height / 2f); } }
        public Ray ScreenPointToRay(Vector3 p)
        {
            float half = PixelScale;
            var local = new Vector3((p.x - Screen.width / 2f) * half, (p.y - Screen.height / 2f) * half, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            var ray = new Ray(origin, direction);
            float best = float.MaxValue;
            foreach (Component c in Host.SceneComponents())
            {
                if (c is Collider col && col.Hit(ray, out float d) && d < best)
                {
                    best = d;
                    hitInfo.collider = col;
                    hitInfo.distance = d;
                }
            }
            return hitInfo.collider != null;
        }
    }

    // the stand-in's collider is the box of the object's scale around its position, unturned
    public class Collider : Component
    {
        internal bool Hit(Ray ray, out float distance)
        {
            Vector3 c = transform.position, h = transform.localScale * 0.5f;
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }
    public sealed class SphereCollider : Collider { }
    public sealed class Rigidbody : Component { }

    public sealed class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public sealed class LineRenderer : Component
    {
        public Color startColor, endColor;
        internal List<Vector3> positions = new List<Vector3>();
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index) positions.Add(new Vector3());
            positions[index] = position;
        }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public sealed class AudioClip : Object { }
    public sealed class Texture2D : Object { }

    // plays nothing: it only notes that it was asked to
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Once set it never turns false here, while in Unity it clears when playback stops.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip c) { isPlaying = true; }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = Path.GetTempPath();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility leaves out,
        /// since it writes only serializable fields.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Host.resources.TryGetValue(path, out Object o) ? o : null;
        }
    }

    public static class Debug
    {
        internal static bool quiet;
        public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing; Unity draws the ray in the editor's Scene view for the given duration.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
