// Stand-in for the Unity engine's player loop, the host's part: it builds scenes, runs frames
// (Start, FixedUpdate, motion, Update, invokes, OnGUI, destroys, level loads) and takes input.
// Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static List<string> Drawn = new List<string>();
        public static bool HasQuit;
        public static Vector3 MousePosition;

        internal class Pending { public MonoBehaviour owner; public string method; public float due, rate; }
        internal static List<GameObject> Live = new List<GameObject>();
        internal static List<(Object obj, float due)> Destroys = new List<(Object, float)>();
        internal static List<Pending> Invokes = new List<Pending>();
        internal static string Hovered, Clicked;
        internal static bool InFrame, QuitAsked;
        internal static int? LevelAsked;
        static List<Component> building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        public static void Key(KeyCode key, bool down)
        {
            if (down) { Input.held.Add(key); Input.down.Add(key); }
            else { Input.held.Remove(key); Input.up.Add(key); }
        }

        public static void Axis(string name, float value) { Input.axes[name] = value; }

        public static void Mouse(int button, bool down)
        {
            Input.mouse[button] = down;
            if (!down) Input.mouseUp[button] = true;
        }

        public static void Click(string text) { Clicked = text; }
        public static void Hover(string tooltip) { Hovered = tooltip; }

        /// <summary>Runs a scene builder; the Awake of what it creates follows, in creation order.</summary>
        public static void Build(Action builder)
        {
            var woken = building = new List<Component>();
            try { builder(); } finally { building = null; }
            foreach (var c in woken) Awake(c);
        }

        /// <summary>Empties the scene and the input, and restores time scale, for a new start.</summary>
        public static void Reset()
        {
            foreach (var go in Live.ToList()) Kill(go);
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear();
            Input.mouse = new bool[3]; Input.mouseUp = new bool[3];
            Time.timeScale = 1f;
            HasQuit = QuitAsked = false;
            LevelAsked = null;
            Hovered = Clicked = null;
            Drawn.Clear();
        }

        public static void Frame(float seconds = 0.02f)
        {
            InFrame = true;
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started && b.enabled)) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs once per frame here, whatever the frame's length; Unity runs it
                // once per fixed timestep, which can mean zero or several times in a frame.
                foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Send(b, "FixedUpdate");
                foreach (var c in Live.ToList().SelectMany(g => g.components).ToList())
                {
                    if (c is Rigidbody r && !r.destroyed) r.Move(Time.deltaTime);
                    if (c is NavMeshAgent a && !a.destroyed) a.Move(Time.deltaTime);
                }
            }
            foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Send(b, "Update");
            RunInvokes();
            Drawn.Clear();
            GUI.tooltips.Clear();
            // OnGUI gets one call per frame here, always as a repaint; Unity calls it several
            // times a frame, for layout, for repaint and for input events.
            foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Send(b, "OnGUI");
            Clicked = null;
            foreach (var d in Destroys.Where(d => d.due <= Time.time).ToList()) { Destroys.Remove(d); Kill(d.obj); }
            Input.down.Clear(); Input.up.Clear(); Input.mouseUp = new bool[3];
            InFrame = false;
            if (LevelAsked.HasValue) Load();
            else if (QuitAsked)
            {
                foreach (var b in Behaviours()) Send(b, "OnApplicationQuit");
                HasQuit = true;
                QuitAsked = false;
            }
        }

        internal static void Load()
        {
            int n = LevelAsked.Value;
            LevelAsked = null;
            if (!Scenes.TryGetValue(n, out var builder)) { Console.Error.WriteLine("Level " + n + " couldn't be loaded"); return; }
            foreach (var go in Live.ToList()) Kill(go);
            Destroys.Clear();
            Application.loadedLevel = n;
            Build(builder);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live.ToList().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();
        }

        static void RunInvokes()
        {
            while (true)
            {
                var p = Invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault();
                if (p == null) return;
                if (p.rate < 0) Invokes.Remove(p);
                else p.due += Math.Max(p.rate, 0.001f);
                if (!p.owner.destroyed) Send(p.owner, p.method);
            }
        }

        internal static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
                foreach (var c in go.components.ToList()) Kill(c);
                Live.Remove(go);
            }
            else if (obj is Component c)
            {
                Invokes.RemoveAll(p => p.owner == (object)c);
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
        }

        internal static void Awake(Component c)
        {
            if (building != null) building.Add(c);
            else Send(c, "Awake");
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static FieldInfo[] Fields(Type type)
        {
            if (!fields.TryGetValue(type, out var list))
            {
                var all = new List<FieldInfo>();
                for (var t = type; t != null; t = t.BaseType)
                    all.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fields[type] = list = all.ToArray();
            }
            return list;
        }
    }
}
