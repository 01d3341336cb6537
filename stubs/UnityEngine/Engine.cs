// Stand-in-only frame API (not part of Unity): the frame loop, host input (click, drag, hold, type) and a text view of the scene tree.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameTime = 1f / 30f;
        public static event Action Ticked;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pending = new List<Object>();

        // One frame: Start for new behaviours, Update, LateUpdate, Ticked, pending Destroy calls, then Time advances.
        public static void Step()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            Send("Update");
            Send("LateUpdate");
            Ticked?.Invoke();
            foreach (Object o in pending.ToArray())
            {
                Object.DestroyImmediate(o);
            }
            pending.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            Time.now += Time.deltaTime;
            Time.real += FrameTime;
            Time.frameCount++;
        }

        internal static void Send(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    b.Send(message);
                }
            }
        }

        public static void Run(float seconds)
        {
            double end = Time.real + seconds - FrameTime / 2;
            while (Time.real < end)
            {
                Step();
            }
        }

        public static void Reset()
        {
            foreach (Transform t in roots.ToArray())
            {
                Object.DestroyImmediate(t.gameObject);
            }
            roots.Clear();
            behaviours.Clear();
            pending.Clear();
            Time.now = Time.real = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.mousePosition = Vector3.zero;
        }

        // Awake/OnEnable or OnDisable for the behaviours of a tree whose active-in-hierarchy state changed.
        internal static void Activate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m)
                {
                    if (on)
                    {
                        m.Wake();
                    }
                    else if (m.awoken && m.enabled)
                    {
                        m.Send("OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, on);
                }
            }
        }

        // A button (active and interactable) gets onClick, a toggle flips; otherwise the pointer down/up/click handlers run.
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy || !Hit(go))
            {
                return false;
            }
            PointerEventData data = Pointer(go);
            var s = go.Has<UI.Button>() ?? (UI.Selectable)go.Has<UI.Toggle>();
            if (s != null)
            {
                return s.IsActive() && s.IsInteractable() && ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
            }
            bool down = ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
            bool up = ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
            return ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler) | down | up;
        }

        // Begin-drag on from, ten frames in real time (a third of a second) while the hand moves, drag with
        // the pointer moved to `to`, drop on `to`, end-drag on from.
        public static bool Drag(GameObject from, GameObject to)
        {
            if (from == null || !from.activeInHierarchy)
            {
                return false;
            }
            PointerEventData data = Pointer(from);
            data.pointerDrag = from;
            bool done = ExecuteEvents.Execute(from, data, ExecuteEvents.beginDragHandler);
            for (int i = 0; i < 10; i++)
            {
                Step();
                System.Threading.Thread.Sleep((int)(FrameTime * 1000));
            }
            if (to != null)
            {
                Vector2 p = to.transform.position;
                data.delta = p - data.position;
                data.position = p;
                Input.mousePosition = p;
            }
            data.pointerEnter = to;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = to };
            done |= ExecuteEvents.Execute(from, data, ExecuteEvents.dragHandler);
            if (to != null)
            {
                ExecuteEvents.Execute(to, data, ExecuteEvents.dropHandler);
            }
            return ExecuteEvents.Execute(from, data, ExecuteEvents.endDragHandler) | done;
        }

        // Pointer down on go, which is drawn pressed (scale 0.9, as a button's pressed transition does);
        // with down false it is drawn at scale 1 again, the pointer goes up and the release clicks it.
        public static bool Hold(GameObject go, bool down)
        {
            if (go == null || !go.activeInHierarchy || !Hit(go))
            {
                return false;
            }
            go.transform.localScale = down ? new Vector3(0.9f, 0.9f, 1f) : Vector3.one;
            PointerEventData data = Pointer(go);
            if (down)
            {
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
                return true;
            }
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
            return ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
        }

        // Typed at a slider, TEXT sets its value as a drag does (onValueChanged fires); at an input field, its text.
        public static void Type(GameObject go, string text)
        {
            if (go.Has<UI.Slider>() is UI.Slider slider)
            {
                slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                go.GetComponent<UI.InputField>().text = text;
            }
        }

        static PointerEventData Pointer(GameObject go)
        {
            Vector2 p = go.transform.position;
            Input.mousePosition = p;
            return new PointerEventData(EventSystem.current)
            {
                position = p,
                pressPosition = p,
                pointerEnter = go,
                pointerPress = go,
                pointerCurrentRaycast = new RaycastResult { gameObject = go },
            };
        }

        // Raycasts miss objects under a CanvasGroup that does not block them, and graphics that are no raycast target.
        static bool Hit(GameObject go)
        {
            if (go.Has<UI.Graphic>() is UI.Graphic g && !g.raycastTarget)
            {
                return false;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.gameObject.Has<CanvasGroup>() is CanvasGroup cg && !cg.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        // One line per object, two spaces per level: name, " (off)" when inactive, " x0.5" for a scale other than 1,
        // a text in quotes, " [button]".
        public static string Print(GameObject root)
        {
            var sb = new StringBuilder();
            foreach (Transform t in root != null ? new List<Transform> { root.transform } : roots)
            {
                Print(sb, t, 0);
            }
            return sb.ToString();
        }

        static void Print(StringBuilder sb, Transform t, int depth)
        {
            GameObject go = t.gameObject;
            sb.Append(' ', depth * 2).Append(go.name);
            if (!go.activeSelf)
            {
                sb.Append(" (off)");
            }
            if (t.localScale.x != 1)
            {
                sb.Append(" x").Append(t.localScale.x.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            string text = go.Has<UI.Text>()?.text ?? go.Has<UI.InputField>()?.text;
            if (text != null)
            {
                sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
            }
            if (go.Has<UI.Button>() != null)
            {
                sb.Append(" [button]");
            }
            sb.Append('\n');
            foreach (Transform c in t.children)
            {
                Print(sb, c, depth + 1);
            }
        }
    }
}
