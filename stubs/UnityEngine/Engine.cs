// Stand-in for the Unity engine, not the engine itself: the frame, 2D contacts and scene loading
// that the host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Every object of the loaded scene and its prefabs, in the order they were made.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs one frame: time, Start, contacts, FixedUpdate, Update, then what was destroyed goes.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            List<GameObject> scene = objects.Where(o => o.inScene).ToList();
            List<Component> scripts = scene.SelectMany(o => o.components).ToList();
            foreach (Component script in scripts.Where(script => !script.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            Contacts(scene);
            foreach (Component script in scripts)
                Call(script, "FixedUpdate");
            foreach (Component script in scripts)
                Call(script, "Update");
            foreach (GameObject o in doomed)
            {
                o.transform.parent = null;
                Remove(o);
            }
            doomed.Clear();
            Input.buttonWentDown = false;
        }

        internal static void Unload()
        {
            foreach (GameObject o in objects)
                o.removed = true;
            objects.Clear();
            doomed.Clear();
            touching.Clear();
        }

        static void Remove(GameObject o)
        {
            o.removed = true;
            objects.Remove(o);
            foreach (Transform child in o.transform.children)
                Remove(child.gameObject);
        }

        /// <summary>
        /// Pairs are taken in the order their objects were made. A trigger on either side gives
        /// Enter, Stay and Exit to both; two solid colliders give CollisionStay.
        /// </summary>
        static void Contacts(List<GameObject> scene)
        {
            List<Collider2D> colliders = scene.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            Vector3[] at = colliders.Select(collider => collider.transform.position).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!Overlap(a, at[i], b, at[j]))
                        continue;
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        Send(a, message, b);
                        Send(b, message, a);
                    }
                    else
                    {
                        Send(a, "OnCollisionStay2D", new Collision2D { gameObject = b.gameObject });
                        Send(b, "OnCollisionStay2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)))
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerExit2D", b);
                    Send(b, "OnTriggerExit2D", a);
                }
            touching = now;
        }

        /// <summary>Strictly: colliders that only share an edge do not touch.</summary>
        static bool Overlap(Collider2D a, Vector3 p, Collider2D b, Vector3 q)
        {
            if (a is CircleCollider2D && b is BoxCollider2D)
                return Overlap(b, q, a, p);
            float dx = Math.Abs(p.x - q.x), dy = Math.Abs(p.y - q.y);
            if (a is BoxCollider2D box)
            {
                if (b is BoxCollider2D other)
                    return dx < (box.size.x + other.size.x) / 2 && dy < (box.size.y + other.size.y) / 2;
                float radius = ((CircleCollider2D)b).radius;
                dx = Math.Max(dx - box.size.x / 2, 0);
                dy = Math.Max(dy - box.size.y / 2, 0);
                return dx * dx + dy * dy < radius * radius;
            }
            float reach = ((CircleCollider2D)a).radius + ((CircleCollider2D)b).radius;
            return dx * dx + dy * dy < reach * reach;
        }

        static void Send(Collider2D to, string message, object argument)
        {
            if (!to.gameObject.removed)
                foreach (Component script in to.gameObject.components)
                    Call(script, message, argument);
        }

        /// <summary>Calls the script's message method, private or public, where it has one.</summary>
        static void Call(Component script, string message, params object[] arguments)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host registers the builder of each scene by its build index.</summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        public static int loadedScene = -1;

        /// <summary>Destroys the loaded scene's objects at once and builds the scene of that index.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Unload();
            loadedScene = sceneBuildIndex;
            builders[sceneBuildIndex]();
        }
    }
}
