// The host's part of the Unity engine stand-in (not an engine type): registers scenes and
// prefabs built in code, steps the loop in game time and runs typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Forgets every object, scene, prefab, contact and key, and sets game time to zero.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.time = 0; Time.frameCount = 0;
        }

        /// <summary>A scene: code that creates its objects; their Awake runs once all of them are set up.</summary>
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        /// <summary>A prefab for Resources.Load: built when first asked for, kept out of every scene.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { Resources.Register(path, build); }

        /// <summary>Loads a scene at once (outside a frame), as the player does with its first scene.</summary>
        public static void LoadScene(string name)
        {
            Engine.LoadScene(name);
            if (Engine.pendingScene == null) return;
            Engine.pendingScene = null;
            Engine.LoadNow(name);
        }

        /// <summary>Builds objects as a scene does: their Awake runs after build returns.</summary>
        public static void Build(Action build) { Engine.Deferred(build); }

        public static bool Quit { get { return Engine.quit; } }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Engine.quit; i++) Engine.Step();
        }

        public static void RunFor(float seconds)
        {
            double end = Engine.now + seconds;
            while (Engine.now < end - 1e-6 && !Engine.quit) Engine.Step();
        }

        /// <summary>Runs typed commands until the end of input or quit.</summary>
        public static void Run(TextReader input)
        {
            string line;
            while (!Engine.quit && (line = input.ReadLine()) != null) Engine.Guard(() => Command(line));
            Application.Quit();
        }

        /// <summary>Runs one typed command, then one frame.</summary>
        public static void Command(string line)
        {
            string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            Console.WriteLine("> " + line.Trim());
            string arg = w.Length > 1 ? w[1] : null;
            Engine.Starts(); // input reaches objects in the frame after they were made, once they have started
            switch (w[0])
            {
                case "wait": RunFor(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return;
                case "quit": Application.Quit(); return;
                case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
                case "screen": Screen(); break;
                case "click": Click(arg); break;
                case "press": Pointer(arg, true); break;
                case "release": Pointer(arg, false); break;
                case "tap": Target(arg)?.SendMessage("OnMouseDown"); break;
                default: Console.WriteLine("unknown command: " + w[0]); return;
            }
            Step();
        }

        /// <summary>An object by name or path; "name:N" takes the N-th (from 1) active match.</summary>
        public static GameObject Target(string path)
        {
            int n = 1, colon = path == null ? -1 : path.LastIndexOf(':');
            if (colon > 0 && int.TryParse(path.Substring(colon + 1), out n)) path = path.Substring(0, colon);
            var all = path == null ? new GameObject[0] : Engine.FindAll(path).ToArray();
            GameObject go = all.Where(g => g.activeInHierarchy).Skip(n - 1).FirstOrDefault() ?? all.FirstOrDefault();
            if (go == null) Console.WriteLine("not found: " + path);
            else if (!go.activeInHierarchy) { Console.WriteLine("not active: " + path); return null; }
            return go;
        }

        static void Click(string path)
        {
            GameObject go = Target(path);
            Button button = go?.GetComponent<Button>();
            if (button == null) { if (go != null) Console.WriteLine("no button: " + path); return; }
            Canvas own = go.GetComponentInParent<Canvas>();
            Canvas above = Engine.Walk().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Canvas>())
                .FirstOrDefault(c => c != null && c.enabled && c.sortingOrder > (own == null ? 0 : own.sortingOrder));
            if (above != null) { Console.WriteLine("blocked by " + above.name + ": " + path); return; }
            if (button.interactable && button.enabled) button.onClick.Invoke();
        }

        static void Pointer(string path, bool down)
        {
            GameObject go = Target(path);
            if (go == null) return;
            var data = new PointerEventData();
            foreach (Component c in go.components.ToList())
            {
                if (down && c is IPointerDownHandler d) Engine.Guard(() => d.OnPointerDown(data));
                if (!down && c is IPointerUpHandler u) Engine.Guard(() => u.OnPointerUp(data));
                if (!down && c is IPointerExitHandler e) Engine.Guard(() => e.OnPointerExit(data));
            }
        }

        /// <summary>Prints each active UI object under an active canvas, in hierarchy order.</summary>
        static void Screen()
        {
            foreach (GameObject go in Engine.Walk())
            {
                if (!go.activeInHierarchy || !(go.transform is RectTransform) || go.GetComponentInParent<Canvas>() == null) continue;
                int depth = 0;
                for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
                string line = new string(' ', depth * 2) + go.name;
                if (go.GetComponent<Button>() != null) line += " [button]";
                Text text = go.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text)) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
                Image image = go.GetComponent<Image>();
                if (image != null && image.fillAmount < 1) line += " fill=" + image.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                if (image != null && image.sprite != null) line += " <" + image.sprite.name + ">";
                Console.WriteLine(line);
            }
        }
    }
}
