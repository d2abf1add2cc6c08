// Stand-in for the 3D engine's UnityEngine API: only the members that src/ calls and the few that a
// host (example/) needs to drive the scripts. It renders nothing and simulates no physics; the
// host moves the bodies and reports the contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No message is called here, unlike Unity, which runs a new behaviour's Awake during
            // AddComponent on an active object; the host sends Awake and Start to the whole scene
            // only after it is built.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        // Calls the instance method of that name, private too, on each component that has one
        // taking no value (value null) or one value.
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A message that no component takes is skipped in silence, unlike Unity, whose
                // default SendMessage logs an error when nothing receives it.
                if (method != null && method.GetParameters().Length == args.Length)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        Quaternion stored = Quaternion.identity;

        public Quaternion rotation { get { return stored; } set { stored = Quaternion.Normalize(value); } }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        // Degrees in 0..360, for a rotation made as Quaternion.Euler makes it.
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = rotation;
                float x = MathF.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1f, 1f));
                float y = MathF.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
                float z = MathF.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        static float Degrees(float radians)
        {
            return (radians * 180 / MathF.PI + 360) % 360;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        // v + 2w(q x v) + 2 q x (q x v), with q the vector part.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + q.y * tz - q.z * ty,
                v.y + q.w * ty + q.z * tx - q.x * tz,
                v.z + q.w * tz + q.x * ty - q.y * tx);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float half = angle * MathF.PI / 360, s = MathF.Sin(half) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        // Turns z degrees about z, then x about x, then y about y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
        }

        // Takes the shorter way round, then normalizes.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            return Normalize(new Quaternion(
                a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t,
                a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t));
        }

        internal static Quaternion Normalize(Quaternion q)
        {
            float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return length == 0 ? identity : new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        // Mass 1, over one fixed step of 0.02 s.
        public void AddForce(Vector3 force)
        {
            // The velocity changes at once, unlike Unity, which gathers forces and applies them at
            // the next physics step divided by the body's mass.
            if (!isKinematic)
            {
                velocity = velocity + force * 0.02f;
            }
        }
    }

    public class Animator : Component
    {
        public float speed = 1;
        public readonly List<int> triggers = new List<int>();

        public void SetTrigger(int id)
        {
            triggers.Add(id);
        }

        public static int StringToHash(string name)
        {
            int hash = 0;
            foreach (char c in name)
            {
                hash = hash * 31 + c;
            }
            return hash;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Only logs the clip's name, where Unity plays the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("sound: " + clip.name);
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Transform transform;
    }

    public class GUIStyle
    {
        public string name;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}x{3})", x, y, width, height);
        }
    }

    public static class GUI
    {
        // What the current OnGUI pass drew; the host clears it before each pass.
        public static readonly List<(string kind, Rect rect, string text, GUIStyle style)> drawn = new List<(string, Rect, string, GUIStyle)>();

        public static void Box(Rect position, string text, GUIStyle style)
        {
            drawn.Add(("Box", position, text, style));
        }

        // True when the mouse button is released this frame inside the rect; GUI y counts from
        // the top of the screen, Input y from the bottom.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(("Button", position, text, style));
            float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
            return Input.GetMouseButtonUp(0) && x >= position.x && x < position.x + position.width
                && y >= position.y && y < position.y + position.height;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480 screen that anyone may assign, unlike Unity, whose Screen size is
        /// read-only and follows the real display.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public static class Time
    {
        public static float timeScale = 1;

        // A fixed frame step of 0.02 s.
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public static class Input
    {
        // Set by the host for each frame.
        public static Vector3 mousePosition;
        public static bool buttonDown;
        public static bool buttonUp;

        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
    }

    public struct Ray
    {
        /// <summary>
        /// Holds only an origin, unlike Unity's Ray, which also has a direction.
        /// </summary>
        public Vector3 origin;
    }

    public class Camera : Component
    {
        public static Camera main;

        // The origin lies on the near plane, 0.3 ahead, with a 60 degree vertical view.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float halfHeight = 0.3f * MathF.Tan(MathF.PI / 6), halfWidth = halfHeight * Screen.width / Screen.height;
            var local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, 0.3f);
            return new Ray { origin = transform.position + transform.rotation * local };
        }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "penalty-kick");

        // A setting; the engine makes sure the folder exists.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            // Unity offers no setter for this path; here the tests use it to give each run its own
            // folder.
            set { dataPath = value; }
        }

        public static string loadedLevelName;

        // The scene asked for by LoadLevel; the host loads it after the frame.
        public static string requestedLevel;

        public static void LoadLevel(string name)
        {
            requestedLevel = name;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
