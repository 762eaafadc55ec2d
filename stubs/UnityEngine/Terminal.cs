// Stand-in host part (not a Unity API): the screen and the input of the console host. Each typed line is
// one input: `click NAME`, `press BUTTON`, `axis NAME VALUE`, `drag X1 Y1 X2 Y2`, `type TEXT`, `pause`,
// `resume`, `wait SECONDS`, `look`, `quit`. Screens that open print a line, so a run reads as a
// transcript. Everything prints through EngineHost.Output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Terminal
    {
        // Frames run after each input, so what it starts gets going before the next line.
        private const int FramesAfterInput = 5;

        // Frames a drag takes from its first point to its last: a second at the game's 30 frames a second.
        private const int DragFrames = 30;

        // When each object was last opened (EngineHost.Opened), to pick the newest of several matches.
        private static readonly ConditionalWeakTable<GameObject, StrongBox<long>> s_Opened = new ConditionalWeakTable<GameObject, StrongBox<long>>();
        private static long s_OpenCount;

        // The object the pointer is over since the last click.
        private static GameObject s_Hovered;

        // Listens for screens that open; Run and Execute do it too. Call it before loading the first scene
        // to see the first screens.
        public static void Attach()
        {
            EngineHost.Opened -= OnOpened;
            EngineHost.Opened += OnOpened;
        }

        // Reads inputs until the end of input or quit; the end of input quits as well.
        public static void Run(TextReader reader)
        {
            Attach();
            string line;
            while (!EngineHost.QuitRequested && (line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    continue;
                Print("> " + line);
                Execute(line);
            }
            if (!EngineHost.QuitRequested)
                Application.Quit();
        }

        public static void Execute(string line)
        {
            Attach();
            line = (line ?? string.Empty).Trim();
            int space = line.IndexOf(' ');
            string command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();

            switch (command)
            {
                case "":
                    return;
                case "click":
                    Click(arg);
                    break;
                case "press":
                    Press(arg);
                    break;
                case "axis":
                    if (!Axis(arg))
                        return;
                    break;
                case "drag":
                    if (!Drag(arg))
                        return;
                    break;
                case "pause":
                    // The window loses focus, then the application is paused.
                    EngineHost.SendApplicationFocus(false);
                    EngineHost.SendApplicationPause(true);
                    break;
                case "resume":
                    EngineHost.SendApplicationPause(false);
                    EngineHost.SendApplicationFocus(true);
                    break;
                case "type":
                    Type(arg);
                    break;
                case "wait":
                    float seconds;
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    {
                        Print("[wait] not a number of seconds: " + arg);
                        return;
                    }
                    EngineHost.RunFor(seconds);
                    return;
                case "look":
                    Look();
                    return;
                case "quit":
                    Application.Quit();
                    return;
                default:
                    Print("[?] " + line + " -- inputs: click NAME, press BUTTON, axis NAME VALUE, drag X1 Y1 X2 Y2, type TEXT, pause, resume, wait SECONDS, look, quit");
                    return;
            }

            for (int i = 0; i < FramesAfterInput && !EngineHost.QuitRequested; i++)
                EngineHost.Frame();
        }

        private static void Print(string text)
        {
            EngineHost.Output(text);
        }

        private static void OnOpened(GameObject go)
        {
            if (go == null)
                return;
            s_Opened.AddOrUpdate(go, new StrongBox<long>(++s_OpenCount));
            if (go.activeInHierarchy && LooksLikeScreen(go))
                Print("[screen] " + DisplayName(go.name));
        }

        private static bool LooksLikeScreen(GameObject go)
        {
            if (go.name.StartsWith("UI", StringComparison.Ordinal))
                return true;
            foreach (var component in go.GetComponents<Component>())
            {
                if (component != null && component.GetType().Name.EndsWith("Controller", StringComparison.Ordinal))
                    return true;
            }
            return false;
        }

        #region click

        // A pointer moves onto the object and clicks it: enter/exit, down, up, click, as the engine's
        // pointer input sends them.
        private static void Click(string path)
        {
            var go = Pick(path);
            if (go == null)
            {
                Print("[click] nothing active is named " + path);
                return;
            }

            var eventData = new PointerEventData(EventSystem.current);
            eventData.button = PointerEventData.InputButton.Left;
            eventData.position = go.transform.position;
            var raycast = new RaycastResult();
            raycast.gameObject = go;
            raycast.worldPosition = go.transform.position;
            eventData.pointerCurrentRaycast = raycast;

            Hover(go, eventData);

            var pressed = ExecuteEvents.ExecuteHierarchy(go, eventData, ExecuteEvents.pointerDownHandler);
            if (pressed == null)
                pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            eventData.pointerPress = pressed;
            if (pressed == null)
            {
                Print("[click] " + PathOf(go) + " takes no click");
                return;
            }

            ExecuteEvents.Execute(pressed, eventData, ExecuteEvents.pointerUpHandler);
            if (pressed == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go))
                ExecuteEvents.Execute(pressed, eventData, ExecuteEvents.pointerClickHandler);
        }

        private static void Hover(GameObject target, PointerEventData eventData)
        {
            GameObject old = s_Hovered;
            eventData.pointerEnter = target;
            if (old == target)
                return;
            s_Hovered = target;

            // Objects above both keep the pointer; the old branch is left and the new one entered.
            var newBranch = new HashSet<Transform>();
            for (Transform t = target.transform; t != null; t = t.parent)
                newBranch.Add(t);
            var oldBranch = new HashSet<Transform>();
            if (old != null)
            {
                for (Transform t = old.transform; t != null; t = t.parent)
                    oldBranch.Add(t);
                for (Transform t = old.transform; t != null && !newBranch.Contains(t); t = t.parent)
                    ExecuteEvents.Execute(t.gameObject, eventData, ExecuteEvents.pointerExitHandler);
            }
            for (Transform t = target.transform; t != null && !oldBranch.Contains(t); t = t.parent)
                ExecuteEvents.Execute(t.gameObject, eventData, ExecuteEvents.pointerEnterHandler);
        }

        #endregion

        #region press, axis, drag, type

        // The input module sends the button on to the selected object (Submit, Cancel) as the engine's does.
        private static void Press(string button)
        {
            if (button.Length == 0)
            {
                Print("[press] which button?");
                return;
            }
            Input.PressButton(button);
        }

        // Holds an Input Manager axis at a value until it is set again; the name may hold spaces.
        private static bool Axis(string arg)
        {
            int space = arg.LastIndexOf(' ');
            float[] value = space > 0 ? Numbers(arg.Substring(space + 1), 1) : null;
            if (value == null)
            {
                Print("[axis] give an axis name and a value: axis Horizontal 1");
                return false;
            }
            Input.SetAxis(arg.Substring(0, space).Trim(), value[0]);
            return true;
        }

        // The left button goes down on the first screen point, the pointer moves to the second over
        // DragFrames and the button is let go there.
        private static bool Drag(string arg)
        {
            float[] p = Numbers(arg, 4);
            if (p == null)
            {
                Print("[drag] give two screen points: drag X1 Y1 X2 Y2");
                return false;
            }
            for (int i = 0; i <= DragFrames && !EngineHost.QuitRequested; i++)
            {
                float t = (float)i / DragFrames;
                Input.SetMouse(new Vector3(p[0] + (p[2] - p[0]) * t, p[1] + (p[3] - p[1]) * t, 0f), true);
                EngineHost.Frame();
            }
            Input.SetMouse(new Vector3(p[2], p[3], 0f), false);
            return true;
        }

        // The count numbers of the text, or null when it does not hold just these.
        private static float[] Numbers(string text, int count)
        {
            string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != count)
                return null;
            var numbers = new float[count];
            for (int i = 0; i < count; i++)
            {
                if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                    return null;
            }
            return numbers;
        }

        // Types into the selected input field, else the only active one, and ends the edit.
        private static void Type(string text)
        {
            InputField field = null;
            var eventSystem = EventSystem.current;
            if (eventSystem != null && eventSystem.currentSelectedGameObject != null)
            {
                field = Find<InputField>(eventSystem.currentSelectedGameObject);
                if (field != null && !field.IsActive())
                    field = null;
            }
            if (field == null)
            {
                var fields = new List<InputField>();
                foreach (var go in ActiveObjects())
                {
                    var f = Find<InputField>(go);
                    if (f != null && f.IsActive())
                        fields.Add(f);
                }
                if (fields.Count == 0)
                {
                    Print("[type] no input field is open");
                    return;
                }
                if (fields.Count > 1)
                {
                    var paths = new List<string>();
                    foreach (var f in fields)
                        paths.Add(PathOf(f.gameObject));
                    Print("[type] click one input field first: " + string.Join(", ", paths));
                    return;
                }
                field = fields[0];
            }
            if (!field.IsInteractable())
            {
                Print("[type] " + PathOf(field.gameObject) + " does not take input");
                return;
            }

            field.ActivateInputField();
            field.text = text;
            field.DeactivateInputField();
        }

        #endregion

        #region look

        // Prints the active texts, the clickable objects and the selection, by the shortest path that
        // `click` finds.
        private static void Look()
        {
            var active = ActiveObjects();
            var texts = new List<string>();
            var clickables = new List<string>();
            foreach (var go in active)
            {
                var text = Find<Text>(go);
                if (text != null && text.IsActive() && text.text.Trim().Length > 0)
                    texts.Add("  " + ShortPath(go, active) + ": \"" + text.text.Trim().Replace("\r", "").Replace("\n", "\\n") + "\"");

                var button = Find<Button>(go);
                if ((button != null && button.IsActive())
                    || ExecuteEvents.CanHandleEvent<IPointerClickHandler>(go)
                    || ExecuteEvents.CanHandleEvent<IPointerDownHandler>(go)
                    || ExecuteEvents.CanHandleEvent<ISubmitHandler>(go))
                {
                    string note = button != null && !button.IsInteractable() ? " (not interactable)" : "";
                    clickables.Add("  " + ShortPath(go, active) + note);
                }
            }

            Print("[look] texts:");
            foreach (var line in texts)
                Print(line);
            Print("[look] clickable:");
            foreach (var line in clickables)
                Print(line);
            var eventSystem = EventSystem.current;
            if (eventSystem != null && eventSystem.currentSelectedGameObject != null && eventSystem.currentSelectedGameObject.activeInHierarchy)
                Print("[look] selected: " + ShortPath(eventSystem.currentSelectedGameObject, active));
        }

        #endregion

        #region finding objects by path

        private static List<GameObject> ActiveObjects()
        {
            var list = new List<GameObject>();
            foreach (var go in EngineHost.AllObjects)
            {
                if (go != null && go.activeInHierarchy)
                    list.Add(go);
            }
            return list;
        }

        // The component the object has; unlike GetComponent, it adds none to a placeholder.
        private static T Find<T>(GameObject go) where T : Component
        {
            var found = go.GetComponents<T>();
            return found.Length > 0 ? found[0] : null;
        }

        private static string DisplayName(string name)
        {
            return name.Replace("(Clone)", "").Trim();
        }

        private static string[] SplitPath(string path)
        {
            var parts = new List<string>();
            foreach (var part in path.Split('/'))
            {
                if (part.Trim().Length > 0)
                    parts.Add(DisplayName(part));
            }
            return parts.ToArray();
        }

        // The object's name is the last part of the path, its parent's the one before, and so on.
        private static bool Matches(GameObject go, string[] parts)
        {
            if (parts.Length == 0)
                return false;
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || !string.Equals(DisplayName(t.gameObject.name), parts[i], StringComparison.OrdinalIgnoreCase))
                    return false;
                t = t.parent;
            }
            return true;
        }

        // The active object that `click PATH` reaches, or null (hosts and tests look objects up the same way).
        // Of several matches, the one opened last, then the deepest, then the one made last; `path#N` is
        // the N-th match in scene order (as `look` names objects whose paths are the same).
        public static GameObject Pick(string path)
        {
            int number = 0;
            int hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out number))
                path = path.Substring(0, hash);
            var parts = SplitPath(path);
            GameObject best = null;
            long bestOpened = -1;
            int bestDepth = -1;
            int count = 0;
            foreach (var go in ActiveObjects())
            {
                if (!Matches(go, parts))
                    continue;
                if (number > 0)
                {
                    if (++count == number)
                        return go;
                    continue;
                }
                long opened = OpenedAt(go);
                int depth = Depth(go);
                if (opened > bestOpened || (opened == bestOpened && depth >= bestDepth))
                {
                    best = go;
                    bestOpened = opened;
                    bestDepth = depth;
                }
            }
            return best;
        }

        private static long OpenedAt(GameObject go)
        {
            long opened = 0;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                StrongBox<long> box;
                if (s_Opened.TryGetValue(t.gameObject, out box) && box.Value > opened)
                    opened = box.Value;
            }
            return opened;
        }

        private static int Depth(GameObject go)
        {
            int depth = 0;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                depth++;
            return depth;
        }

        private static string PathOf(GameObject go)
        {
            var names = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent)
                names.Insert(0, DisplayName(t.gameObject.name));
            return string.Join("/", names);
        }

        // The shortest end of the object's path that no other active object has; when others have the
        // whole path too, the shortest end that only they have, with `#N` for the object's place among them.
        private static string ShortPath(GameObject go, List<GameObject> active)
        {
            var names = new List<string>();
            var suffixes = new List<string[]>();
            var matches = new List<List<GameObject>>();
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                names.Insert(0, DisplayName(t.gameObject.name));
                var parts = names.ToArray();
                var found = new List<GameObject>();
                foreach (var other in active)
                {
                    if (Matches(other, parts))
                        found.Add(other);
                }
                if (found.Count == 1)
                    return string.Join("/", parts);
                suffixes.Add(parts);
                matches.Add(found);
            }
            int whole = matches[matches.Count - 1].Count;
            int k = matches.FindIndex(m => m.Count == whole);
            return string.Join("/", suffixes[k]) + "#" + (matches[k].IndexOf(go) + 1);
        }

        #endregion
    }
}
