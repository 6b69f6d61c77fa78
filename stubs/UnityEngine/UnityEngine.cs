// Stand-in for the Unity engine's types that the game calls: plain data and a few rules, no drawing, sound or physics solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroy casts its argument to GameObject, so passing a component throws an
        /// InvalidCastException in this stub, unlike Unity, which can also destroy components; here
        /// the object only gets a destroy time.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.destroyTime = Math.Min(gameObject.destroyTime, Time.time + t);
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, ((GameObject)original).transform.position, Quaternion.identity);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
        /// rotation, and only a GameObject can be copied here.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.components = source.components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal float destroyTime = float.MaxValue;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return GetComponent<Transform>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y + toTarget.z * toTarget.z);
            if (distance <= maxDistanceDelta)
                return target;
            return current + toTarget * (maxDistanceDelta / distance);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero = new Vector2(0f, 0f);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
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
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public static class Time
    {
        public static float deltaTime, time, timeSinceLevelLoad;
        public static float timeScale = 1f;
    }

    public enum KeyCode { Space, Mouse0 }

    public static class Input
    {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this in-memory dictionary while the process runs, unlike Unity,
        /// which keeps PlayerPrefs across runs.
        /// </summary>
        static Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key)
        {
            return floats.TryGetValue(key, out float value) ? value : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 1f;

        /// <summary>
        /// Returns the first object that has a Camera component, whatever its tag or enabled flag,
        /// unlike Unity, which looks for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The screen x and y are copied into the ray origin unchanged, unlike Unity, which
            // projects pixel coordinates through the camera.
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
        }
    }

    // Every ray looks along z, from the camera into the level.
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            hitInfo.collider = Engine.objects.Select(o => o.GetComponent<Collider>())
                .Where(c => c != null && Engine.Overlap(c.transform, ray.origin, new Vector3()))
                .Select(c => (collider: c, distance: c.transform.position.z - ray.origin.z))
                .Where(h => h.distance >= 0f && h.distance <= maxDistance)
                .OrderBy(h => h.distance).FirstOrDefault().collider;
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetColor(string name, Color value) { properties[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { properties[name + "Offset"] = value; }
        public void SetTextureScale(string name, Vector2 value) { properties[name + "Scale"] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public bool isVisible { get; internal set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AnimationState
    {
        public float speed = 1f;
        public float length;
        public float time;
        public float? toX;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;
        float fromX;

        public AnimationState this[string name] { get { return states[name]; } }
        public bool isPlaying { get { return playing != null; } }

        public void AddClip(string name, float length, float? toX = null)
        {
            states[name] = new AnimationState { length = length, toX = toX };
        }

        public void Play(string name)
        {
            if (playing == states[name])
                return;
            playing = states[name];
            playing.time = 0f;
            fromX = transform.position.x;
        }

        internal void Advance()
        {
            if (playing == null)
                return;
            playing.time = Math.Min(playing.time + Time.deltaTime * playing.speed, playing.length);
            if (playing.toX != null)
                transform.position.x = fromX + (playing.toX.Value - fromX) * playing.time / playing.length;
            if (playing.time >= playing.length)
                playing = null;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public float volume = 1f;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public enum RigidbodyConstraints { None }

    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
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
