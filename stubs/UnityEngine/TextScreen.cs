// Part of the Unity engine stand-in: a screen and an input device made of text. "show" prints
// each active object that shows or takes something, by path, and each world object a sprite draws
// with its screen point; the other commands act on an object by path (a full path from a root, or
// its last parts) or at a screen point "x,y": click, type, set, drag, wait, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityStandIn
{
    /// <summary>
    /// Input lines are queued under a lock by Enqueue and drained by Pump once per frame; a wait
    /// command sets a realtime deadline that stops draining until it passes. Execute splits each
    /// line into at most three parts, dispatches on the command word, and returns ArgumentException
    /// and FormatException messages as its output instead of throwing. Objects are visited by
    /// walking each root depth-first, so when several match, Find returns the first one and Raycast
    /// returns the last one that contains the point. Click and Drag build one PointerEventData and
    /// send the enter, down, up, click or drag, drop and exit handlers in the order of a real
    /// pointer.
    /// </summary>
    public static class TextScreen
    {
        private static readonly Queue<string> s_pending = new Queue<string>();
        private static float s_waitUntil;

        public const string Help =
            "commands: show | click <path|x,y> | type <path> <text> | set <path> <on|off|number|text> | " +
            "drag <path> <path|x,y> | wait <seconds> | quit";

        /// <summary>Queues a typed line; Pump runs it when no wait is pending.</summary>
        public static void Enqueue(string line)
        {
            lock (s_pending) s_pending.Enqueue(line);
        }

        /// <summary>Runs queued commands until one waits; call once per frame.</summary>
        public static void Pump(Action<string> output)
        {
            while (Time.realtimeSinceStartup >= s_waitUntil)
            {
                string line;
                lock (s_pending)
                {
                    if (s_pending.Count == 0) return;
                    line = s_pending.Dequeue();
                }
                output(Execute(line));
            }
        }

        /// <summary>Runs one command and returns what it prints.</summary>
        public static string Execute(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0) return "";
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string cmd = parts[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "show":
                        return Show();
                    case "click":
                        return Click(Need(parts, 2));
                    case "type":
                        return Type(Need(parts, 2), parts.Length > 2 ? parts[2] : "");
                    case "set":
                        return Set(Need(parts, 3), parts[2]);
                    case "drag":
                        return Drag(Need(parts, 3), parts[2]);
                    case "wait":
                        s_waitUntil = Time.realtimeSinceStartup + float.Parse(Need(parts, 2), CultureInfo.InvariantCulture);
                        return "";
                    case "quit":
                        Application.Quit();
                        return Application.QuitRequested ? "quitting" : "quit refused";
                    default:
                        return Help;
                }
            }
            catch (ArgumentException e)
            {
                return e.Message;
            }
            catch (FormatException e)
            {
                return e.Message;
            }
        }

        private static string Need(string[] parts, int count)
        {
            if (parts.Length < count) throw new ArgumentException(Help);
            return parts[1];
        }

        public static string PathOf(GameObject go)
        {
            var names = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
            return string.Join("/", names);
        }

        /// <summary>The active object at this path: a full path, or the last parts of one.</summary>
        public static GameObject Find(string path)
        {
            path = path.Trim('/');
            foreach (var go in Ordered())
            {
                if (!go.activeInHierarchy) continue;
                string full = PathOf(go);
                if (full == path || full.EndsWith("/" + path, StringComparison.Ordinal)) return go;
            }
            throw new ArgumentException("no active object at " + path);
        }

        private static IEnumerable<GameObject> Ordered()
        {
            foreach (var root in Engine.SceneObjects().Where(g => g.transform.parent == null))
            {
                foreach (var go in Walk(root)) yield return go;
            }
        }

        private static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform)
            {
                foreach (var x in Walk(c.gameObject)) yield return x;
            }
        }

        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var go in Ordered())
            {
                if (!go.activeInHierarchy) continue;
                string what = Describe(go);
                if (what != null) sb.Append(PathOf(go)).Append(": ").Append(what).Append('\n');
            }
            return sb.ToString().TrimEnd('\n');
        }

        private static string Describe(GameObject go)
        {
            var bits = new List<string>();
            var input = go.GetComponent<InputField>();
            if (input != null && input.enabled) bits.Add("[input] \"" + input.text + "\"");
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null && toggle.enabled) bits.Add("[toggle " + (toggle.isOn ? "on" : "off") + "]");
            var slider = go.GetComponent<Slider>();
            if (slider != null && slider.enabled) bits.Add("[slider " + slider.value.ToString(CultureInfo.InvariantCulture) + "]");
            if (toggle == null && go.GetComponents<MonoBehaviour>().Any(m => m is IPointerClickHandler && m.enabled)) bits.Add("[button]");
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled && input == null && text.text.Length > 0 && !(go.transform.parent != null && go.transform.parent.GetComponent<InputField>() != null))
            {
                bits.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
            }
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled && !(go.transform is RectTransform))
            {
                Vector2 at = ScreenPoint(go);
                bits.Add("[sprite] at " + Mathf.RoundToInt(at.x) + "," + Mathf.RoundToInt(at.y));
            }
            return bits.Count == 0 ? null : string.Join(" ", bits);
        }

        /// <summary>A screen point for an object: UI positions are screen pixels; world objects
        /// are projected through the main (or first) camera.</summary>
        public static Vector2 ScreenPoint(GameObject go)
        {
            if (go.transform is RectTransform) return go.transform.position;
            Camera cam = Camera.main ?? UnityEngine.Object.FindObjectOfType<Camera>();
            return cam != null ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : (Vector2)go.transform.position;
        }

        /// <summary>The topmost raycast-target graphic under a screen point.</summary>
        public static GameObject Raycast(Vector2 point)
        {
            GameObject hit = null;
            var corners = new Vector3[4];
            foreach (var go in Ordered())
            {
                if (!go.activeInHierarchy || !(go.transform is RectTransform rt)) continue;
                var g = go.GetComponent<Graphic>();
                if (g == null || !g.raycastTarget || !g.enabled) continue;
                rt.GetWorldCorners(corners);
                if (point.x >= corners[0].x && point.x <= corners[2].x && point.y >= corners[0].y && point.y <= corners[2].y) hit = go;
            }
            return hit;
        }

        private static PointerEventData Pointer(Vector2 at) => new PointerEventData(EventSystem.current)
        {
            position = at,
            pressPosition = at,
            button = PointerEventData.InputButton.Left,
            clickCount = 1,
            eligibleForClick = true
        };

        /// <summary>A screen point typed as "x,y".</summary>
        private static bool TryPoint(string text, out Vector2 point)
        {
            string[] xy = text.Split(',');
            point = Vector2.zero;
            if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) return false;
            point = new Vector2(x, y);
            return true;
        }

        /// <summary>Presses and releases on an object at its centre, or at a screen point "x,y" on
        /// the topmost raycast target there.</summary>
        public static string Click(string at)
        {
            GameObject go;
            Vector2 point;
            if (TryPoint(at, out point))
            {
                go = Raycast(point) ?? throw new ArgumentException("nothing to press at " + at);
            }
            else
            {
                go = Find(at);
                point = ScreenPoint(go);
            }
            var ped = Pointer(point);
            ped.pointerCurrentRaycast = new RaycastResult { gameObject = go, screenPosition = ped.position };
            ped.pointerEnter = go;
            ExecuteEvents.ExecuteHierarchy<IPointerEnterHandler>(go, ped, (h, d) => h.OnPointerEnter(ped));
            ped.pointerPress = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(go, ped, (h, d) => h.OnPointerDown(ped));
            ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(go, ped, (h, d) => h.OnPointerUp(ped));
            GameObject clicked = ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(go, ped, (h, d) => h.OnPointerClick(ped));
            ExecuteEvents.ExecuteHierarchy<IPointerExitHandler>(go, ped, (h, d) => h.OnPointerExit(ped));
            return clicked != null ? "clicked " + PathOf(clicked) : "nothing to click at " + PathOf(go);
        }

        public static string Type(string path, string text)
        {
            GameObject go = Find(path);
            var input = go.GetComponent<InputField>() ?? throw new ArgumentException("no input field at " + PathOf(go));
            input.Type(text);
            return PathOf(go) + " = \"" + input.text + "\"";
        }

        public static string Set(string path, string value)
        {
            GameObject go = Find(path);
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                toggle.isOn = value == "on" || value == "true" || value == "1";
                return PathOf(go) + " " + (toggle.isOn ? "on" : "off");
            }
            var slider = go.GetComponent<Slider>();
            if (slider != null)
            {
                slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                return PathOf(go) + " = " + slider.value.ToString(CultureInfo.InvariantCulture);
            }
            if (go.GetComponent<InputField>() != null) return Type(path, value);
            throw new ArgumentException("nothing to set at " + PathOf(go));
        }

        /// <summary>Drags from an object onto another object, or onto a screen point "x,y".</summary>
        public static string Drag(string fromPath, string to)
        {
            GameObject from = Find(fromPath);
            Vector2 start = ScreenPoint(from);
            GameObject target;
            Vector2 end;
            if (TryPoint(to, out end))
            {
                target = Raycast(end);
            }
            else
            {
                target = Find(to);
                end = ScreenPoint(target);
            }
            var ped = Pointer(start);
            ped.pointerPress = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(from, ped, (h, d) => h.OnPointerDown(ped));
            ped.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(from) ?? ExecuteEvents.GetEventHandler<IBeginDragHandler>(from);
            if (ped.pointerDrag != null)
            {
                ExecuteEvents.ExecuteHierarchy<IInitializePotentialDragHandler>(ped.pointerDrag, ped, (h, d) => h.OnInitializePotentialDrag(ped));
                ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(ped.pointerDrag, ped, (h, d) => h.OnBeginDrag(ped));
                ped.dragging = true;
            }
            ped.delta = end - start;
            ped.position = end;
            ped.pointerCurrentRaycast = new RaycastResult { gameObject = target, screenPosition = end };
            if (target != null)
            {
                ped.pointerEnter = target;
                ExecuteEvents.ExecuteHierarchy<IPointerEnterHandler>(target, ped, (h, d) => h.OnPointerEnter(ped));
            }
            if (ped.pointerDrag != null) ExecuteEvents.ExecuteHierarchy<IDragHandler>(ped.pointerDrag, ped, (h, d) => h.OnDrag(ped));
            ped.delta = Vector2.zero;
            if (ped.pointerPress != null) ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(ped.pointerPress, ped, (h, d) => h.OnPointerUp(ped));
            GameObject dropped = null;
            if (target != null && ped.pointerDrag != null)
            {
                dropped = ExecuteEvents.ExecuteHierarchy<IDropHandler>(target, ped, (h, d) => h.OnDrop(ped));
            }
            if (ped.pointerDrag != null) ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(ped.pointerDrag, ped, (h, d) => h.OnEndDrag(ped));
            if (target != null) ExecuteEvents.ExecuteHierarchy<IPointerExitHandler>(target, ped, (h, d) => h.OnPointerExit(ped));
            return "dragged " + PathOf(from) + " to " + (target != null ? PathOf(target) : to) + (dropped != null ? " (dropped)" : "");
        }
    }
}
