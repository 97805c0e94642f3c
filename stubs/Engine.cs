// Stand-in for Unity's player: the scenes, the frame loop and the coroutines, in game time moved by a fixed step
// each frame; and what the example and the tests use in place of a screen and a mouse: click, set, print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame moves game time on by these 100 ms, where Unity's frame time varies with the
        /// frame rate.
        /// </summary>
        public const int FrameMilliseconds = 100;
        public static string scene;
        public static bool quit;

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<GameObject> destroyQueue = new List<GameObject>();
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static long now;
        internal static long levelStart;
        internal static string pendingScene;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public long resumeAt;
            public bool done;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Takes an object out of the scene as an asset, found by Resources.Load under each of the paths.
        public static GameObject Prefab(GameObject asset, params string[] paths)
        {
            asset.transform.Detach();
            foreach (string path in paths)
                prefabs[path] = asset;
            return asset;
        }

        // A new run: empty PlayerPrefs, the clock at zero, the first scene loaded and its first frame run.
        public static void Boot(string firstScene)
        {
            PlayerPrefs.values.Clear();
            now = 0;
            quit = false;
            pendingScene = firstScene;
            LoadPending();
            Frame();
        }

        public static void Frame()
        {
            var behaviours = Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && b)
                    Call(b, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    r.done = true;
                else if (!r.done && now >= r.resumeAt)
                    Step(r);
            }
            routines.RemoveAll(r => r.done);
            now += FrameMilliseconds;
            foreach (GameObject g in destroyQueue)
                Remove(g);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                LoadPending();
                Frame();
            }
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 1000 / FrameMilliseconds) && !quit; i++)
                Frame();
        }

        // Clicks the Button of the active object NAME; says why when it can't.
        public static string Click(string name)
        {
            Button button = Live().Where(g => g.name == name).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
            if (button == null)
                return "No button " + name;
            if (!button.enabled)
                return name + " is disabled";
            button.onClick.Invoke();
            return null;
        }

        public static string Set(string name, float value)
        {
            foreach (GameObject g in Live().Where(g => g.name == name))
            {
                if (g.GetComponent<Slider>() is Slider slider)
                    slider.value = value;
                else if (g.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
                    dropdown.value = (int)value;
                else
                    continue;
                return null;
            }
            return "No slider or dropdown " + name;
        }

        // The screen: each active object by name, with what it shows and its game components' public values.
        public static string Screen()
        {
            var text = new StringBuilder("[" + scene + " " + Time.timeSinceLevelLoad.ToString("0.0") + "s]\n");
            foreach (GameObject g in roots)
                Print(g, 0, text);
            return text.ToString();
        }

        static void Print(GameObject g, int depth, StringBuilder text)
        {
            if (!g.active)
                return;
            text.Append(' ', depth * 2).Append(g.name);
            foreach (Component c in g.components)
                text.Append(Describe(c));
            text.Append('\n');
            foreach (Transform child in g.transform.children)
                Print(child.gameObject, depth + 1, text);
        }

        static string Describe(Component c)
        {
            switch (c)
            {
                case TextMeshProUGUI t:
                    return t.enabled ? " \"" + t.text + "\"" : "";
                case Image i:
                    Color k = i.color;
                    string colour = k.r == 1 && k.g == 1 && k.b == 1 && k.a == 1 ? "" : " #" + string.Concat(new[] { k.r, k.g, k.b, k.a }.Select(v => ((int)Math.Round(Math.Clamp(v, 0, 1) * 255)).ToString("X2")));
                    return i.enabled ? (i.sprite ? " [" + i.sprite.name + "]" : "") + colour : "";
                case Button b:
                    return b.enabled ? "" : " (disabled)";
                case Slider s:
                    return " <" + s.value + " of " + s.minValue + ".." + s.maxValue + ">";
                case TMP_Dropdown d:
                    return " <" + string.Join("|", d.options.Select(o => o.text)) + ">";
            }
            if (c.GetType().Assembly == typeof(Engine).Assembly)
                return "";
            var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType.Assembly != typeof(Engine).Assembly && Printable(f.FieldType))
                .Select(f => f.Name + "=" + (f.GetValue(c) is Array a ? "[" + string.Join(",", a.Cast<object>()) + "]" : f.GetValue(c)));
            return values.Any() ? " " + c.GetType().Name + "{" + string.Join(" ", values) + "}" : "";
        }

        static bool Printable(Type t)
        {
            return t.IsArray ? Printable(t.GetElementType()) : t.IsPrimitive || t.IsEnum || t == typeof(string);
        }

        internal static IEnumerable<GameObject> Live()
        {
            return roots.ToList().SelectMany(g => g.Tree());
        }

        // Calls a method by name, whatever its access, looking in the base classes too.
        internal static object Call(object target, string method)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null)
                    return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            return null;
        }

        internal static void Run(MonoBehaviour owner, string name, IEnumerator body)
        {
            var r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner && r.name == name))
                r.done = true;
        }

        // Runs a coroutine to its next yield: a WaitForSeconds resumes it once that much game time has passed,
        // anything else on the next frame.
        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                r.done = true;
                return;
            }
            var wait = r.body.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, including an IEnumerator that Unity would run
            // as a nested coroutine, just resumes on the next frame. A 0.25 s wait started at 0 ms
            // gives resumeAt 250, which the clock passes at the third frame, at 300 ms.
            r.resumeAt = now + (wait == null ? 1 : (long)Math.Round(wait.seconds * 1000));
        }

        static void Remove(GameObject g)
        {
            g.transform.Detach();
            foreach (GameObject part in Descendants(g))
            {
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
            }
        }

        static IEnumerable<GameObject> Descendants(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(c => Descendants(c.gameObject)));
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.ContainsKey(name))
            {
                Console.WriteLine("Unknown scene: " + name);
                return;
            }
            roots.ToList().ForEach(Remove);
            routines.Clear();
            scene = name;
            levelStart = now;
            scenes[name]();
        }
    }
}
