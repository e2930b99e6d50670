// Stand-in for the Unity engine, not the engine: time, input, screen, GUI and levels as src/ calls them,
// and Engine, the host's side, which runs the frames: messages, invokes, collisions and destroys.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Space, W, A, S, D, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1 }

    public enum ScaleMode { StretchToFill }

    public enum ScreenOrientation { LandscapeLeft }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public static int frameCount;
        internal static float levelStart;
        public static float timeSinceLevelLoad => time - levelStart;
    }

    // The host sets what is held before each frame; what was held in the frame before tells GetKeyDown.
    public static class Input
    {
        public static HashSet<KeyCode> held = new(), before = new();
        public static Vector3 mousePosition, acceleration;
        public static Touch[] touches = { };
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
        public static ScreenOrientation orientation;
    }

    public static class GUI
    {
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => Engine.drawn.Add($"texture {image.name} {position}");

        // Clicked on the frame that mouse button 0 goes down inside it.
        public static bool Button(Rect position, string text)
        {
            Engine.drawn.Add($"button \"{text}\" {position}");
            // True on the frame that mouse button 0 goes down inside the rectangle, unlike Unity,
            // whose button reports a click when the mouse is released over it.
            return Input.GetKeyDown(KeyCode.Mouse0) && position.Contains(Input.mousePosition);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static void LoadLevel(int index) => Engine.next = Engine.levels[index].name;
        public static void LoadLevel(string name) => Engine.next = name;
        public static void Quit() => Engine.quit = true;
    }

    public static class Engine
    {
        // Each level's name, by index, and how the host builds its objects. Prefabs are left out.
        public static readonly List<(string name, Func<GameObject[]> build)> levels = new();
        public static readonly List<GameObject> objects = new();
        // What GUI drew in the last frame.
        public static readonly List<string> drawn = new();
        public static bool quit;
        internal static string next;
        internal static readonly List<(MonoBehaviour script, string method, float at, float every)> invokes = new();
        internal static readonly List<(Object obj, float at)> doomed = new();
        static HashSet<(BoxCollider, BoxCollider)> touching = new();

        // Starts a run on a level as at launch: time, random numbers and quitting afresh.
        public static void Start(string level)
        {
            Time.time = Time.frameCount = 0;
            Time.timeScale = 1;
            // Seeded with 1 on every start, so runs repeat exactly, unlike Unity, which seeds its
            // generator differently at each launch.
            Random.numbers = new(1);
            quit = false;
            Load(level);
        }

        static void Load(string level)
        {
            foreach (var g in objects.ToArray())
                Kill(g);
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
            next = null;
            Application.loadedLevelName = level;
            Time.levelStart = Time.time;
            foreach (var g in levels.First(l => l.name == level).build())
                Add(g);
        }

        // Puts an object and its children in the level and runs their scripts' Main.
        internal static void Add(GameObject g)
        {
            objects.Add(g);
            foreach (var script in g.components.OfType<MonoBehaviour>())
                script.Send("Main");
            foreach (var child in g.transform.children)
                Add(child.gameObject);
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g && objects.Remove(g))
                foreach (var component in g.components)
                    Kill(component);
            if (obj is Transform t)
                foreach (var child in t.children)
                    Kill(child.gameObject);
        }

        public static void Frame()
        {
            Time.frameCount++;
            // Every frame lasts 1/60 of a second times timeScale, unlike Unity, where deltaTime
            // follows the real time the frame took.
            Time.deltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;
            drawn.Clear();
            var scripts = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            foreach (var script in scripts.Where(s => s.enabled))
                script.Send("Update");
            foreach (var invoke in invokes.ToArray())
                if (invoke.script.destroyed)
                    invokes.Remove(invoke);
                else if (invoke.at <= Time.time)
                {
                    invokes.Remove(invoke);
                    if (invoke.every > 0)
                        invokes.Add(invoke with { at = invoke.at + invoke.every });
                    invoke.script.Send(invoke.method);
                }
            Collide();
            foreach (var script in scripts.Where(s => s.enabled))
                script.Send("OnGUI");
            foreach (var doom in doomed.ToArray())
                if (doom.at <= Time.time)
                {
                    doomed.Remove(doom);
                    Kill(doom.obj);
                }
            Input.before = new(Input.held);
            if (next != null)
                Load(next);
        }

        // Sends OnCollisionEnter to both objects when two colliders begin to overlap.
        static void Collide()
        {
            // Any two overlapping boxes collide here, whatever their rotation and with no
            // Rigidbody, unlike Unity, which sends collision messages only when at least one of
            // the two has a Rigidbody.
            var colliders = objects.SelectMany(g => g.components.OfType<BoxCollider>()).ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position, d = pa - pb;
                    var depth = new Vector3((a.size.x + b.size.x) / 2 - Math.Abs(d.x), (a.size.y + b.size.y) / 2 - Math.Abs(d.y), (a.size.z + b.size.z) / 2 - Math.Abs(d.z));
                    if (depth.x <= 0 || depth.y <= 0 || depth.z <= 0)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    var point = new Vector3(Middle(pa.x, a.size.x, pb.x, b.size.x), Middle(pa.y, a.size.y, pb.y, b.size.y), Middle(pa.z, a.size.z, pb.z, b.size.z));
                    // The normal points from b to a along the axis of least overlap.
                    var normal = depth.x < depth.y && depth.x < depth.z ? new Vector3(d.x < 0 ? -1 : 1, 0, 0)
                        : depth.y < depth.z ? new Vector3(0, d.y < 0 ? -1 : 1, 0) : new Vector3(0, 0, d.z < 0 ? -1 : 1);
                    Hit(a, b, point, normal);
                    Hit(b, a, point, normal * -1);
                }
            touching = now;
        }

        static float Middle(float a, float sizeA, float b, float sizeB) => (Math.Max(a - sizeA / 2, b - sizeB / 2) + Math.Min(a + sizeA / 2, b + sizeB / 2)) / 2;

        static void Hit(BoxCollider self, BoxCollider other, Vector3 point, Vector3 normal)
        {
            var collision = new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = point, normal = normal } } };
            foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                script.Send("OnCollisionEnter", collision);
        }
    }
}
