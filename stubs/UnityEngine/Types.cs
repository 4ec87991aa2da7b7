// Stand-in for the Unity engine (not a rebuild): values, camera, physics, audio and the Android
// bridge, with only the members the game's scripts call. No rendering, sound or device: a ray is
// cast against boxes, a sound only plays as a flag, and Android calls are printed.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        /// <summary>Distance along the ray to the box, or null when the ray misses it.</summary>
        internal float? Distance(Ray ray)
        {
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            Vector3 center = transform.position;
            float[] low = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
            float[] high = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1e-9f)
                {
                    if (origin[i] < low[i] || origin[i] > high[i])
                        return null;
                    continue;
                }
                float t1 = (low[i] - origin[i]) / direction[i], t2 = (high[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return null;
            }
            // A ray that starts inside the box hits it at distance 0, unlike Unity, which does not
            // report a collider the ray starts in.
            return near;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity;

        /// <summary>The nearest box on the masked layers that the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float? nearest = EngineLoop.objects
                .Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0 && o.GetComponent<Collider>() != null)
                .Select(o => o.GetComponent<Collider>().Distance(ray))
                .Where(d => d <= maxDistance)
                .Min();
            if (nearest == null)
                return false;
            hitInfo.point = ray.origin + ray.direction * nearest.Value;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => EngineLoop.objects
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>())
            .FirstOrDefault(c => c != null);

        /// <summary>A screen point is a world point in the camera's plane; the ray goes along its forward.</summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), transform.forward);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        float level = 1f;

        public float volume
        {
            get => level;
            set => level = Mathf.Clamp(value, 0f, 1f);
        }

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying never turns false again in this stub, unlike Unity, where it does once the
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("PlayClipAtPoint " + clip?.name);
    }

    /// <summary>The Android activity: each call is printed (the game's ad events go this way).</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className) => this.className = className;

        public void Call(string methodName, params object[] args) =>
            Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>
        /// Returns a new object named after the class and field instead of reading a Java static
        /// field, as Unity does.
        /// </summary>
        public T GetStatic<T>(string fieldName) => (T)Activator.CreateInstance(typeof(T), className + "." + fieldName);
    }
}
