// Stand-in for the Unity engine's player loop: the loaded level's objects, their frames, key presses and level loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Action<string> buildLevel;
        internal static List<(MonoBehaviour target, string method, float time, float repeatRate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        internal static string levelToLoad;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void LoadLevel(string name)
        {
            foreach (MonoBehaviour script in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.started).ToList())
                Call(script, "OnDestroy");
            objects.Clear();
            invokes.Clear();
            touching.Clear();
            levelToLoad = null;
            Application.loadedLevelName = name;
            Time.timeSinceLevelLoad = 0f;
            buildLevel?.Invoke(name);
        }

        public static void Press(KeyCode key, Vector3 mousePosition)
        {
            Input.pressed.Add(key);
            Input.mousePosition = mousePosition;
        }

        public static void Frame()
        {
            // Every frame here lasts a fixed 0.02 s times timeScale, whereas Unity measures the
            // real time each frame takes.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList();
            // Only Start runs before a script's first Update here; Unity also sends Awake and
            // OnEnable, and calls FixedUpdate on its own fixed step.
            foreach (MonoBehaviour script in scripts.Where(s => !s.started).ToList())
            {
                script.started = true;
                Call(script, "Start");
            }
            scripts.ForEach(s => Call(s, "Update"));
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.repeatRate > 0f)
                    invokes.Add((invoke.target, invoke.method, invoke.time + invoke.repeatRate, invoke.repeatRate));
                Call(invoke.target, invoke.method);
            }
            scripts.ForEach(s => Call(s, "LateUpdate"));
            foreach (GameObject o in objects.ToList())
            {
                o.GetComponent<Animation>()?.Advance();
                // A Rigidbody here only moves by its velocity, whereas Unity also applies gravity
                // unless useGravity is off.
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body != null)
                    o.transform.position += body.velocity * Time.deltaTime;
            }
            Triggers();
            Camera camera = Camera.main;
            Vector3 view = camera == null ? new Vector3() : new Vector3(camera.orthographicSize * camera.aspect * 2f, camera.orthographicSize * 2f, 0f);
            foreach (GameObject o in objects.ToList())
            {
                Renderer renderer = o.GetComponent<Renderer>();
                if (renderer == null)
                    continue;
                bool seen = camera != null && Overlap(o.transform, camera.transform.position, view);
                if (renderer.isVisible && !seen)
                    Send(o, "OnBecameInvisible");
                renderer.isVisible = seen;
            }
            objects.RemoveAll(o => o.destroyTime <= Time.time);
            invokes.RemoveAll(i => !objects.Contains(i.target.gameObject));
            Input.pressed.Clear();
            if (levelToLoad != null)
                LoadLevel(levelToLoad);
        }

        /// <summary>
        /// Here any two overlapping colliders get OnTriggerEnter, with no trigger flag or Rigidbody
        /// needed as in Unity, and no stay or exit messages are sent.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!Overlap(a.transform, b.transform.position, b.transform.localScale))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    Send(a.gameObject, "OnTriggerEnter", b);
                    Send(b.gameObject, "OnTriggerEnter", a);
                }
            }
            touching = now;
        }

        // Boxes are position +- |size| / 2 in x and y.
        internal static bool Overlap(Transform t, Vector3 center, Vector3 size)
        {
            return Math.Abs(t.position.x - center.x) * 2f < Math.Abs(t.localScale.x) + Math.Abs(size.x)
                && Math.Abs(t.position.y - center.y) * 2f < Math.Abs(t.localScale.y) + Math.Abs(size.y);
        }

        static void Send(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToList())
                Call(script, message, args);
        }

        static void Call(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
