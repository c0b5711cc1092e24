// Stand-in for the device's screen and touch input, and its sending the app to the background: a text
// console (design section 3) that runs the frame loop on the wall clock and takes one command a line.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class ConsoleHost
    {
        const float FrameTime = 1f / 30f;
        const string Usage = "? commands: show [path] | click path | type path text | key KeyCode | touch x y | wait seconds | background seconds | quit";

        public static string Execute(string line)
        {
            StringBuilder sb = new StringBuilder();
            StringWriter w = new StringWriter(sb);
            w.NewLine = "\n";
            try
            {
                Run(line.Trim(), w);
            }
            catch (Exception e)
            {
                w.WriteLine("error " + e.GetType().Name + ": " + e.Message);
            }
            return sb.ToString();
        }

        public static void Run(TextReader input, TextWriter output)
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string l;
                while ((l = input.ReadLine()) != null)
                {
                    lines.Add(l);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            double nextFrame = 0;
            while (!EngineLoop.QuitRequested && !lines.IsCompleted)
            {
                int waitMs = (int)Math.Max(0, (nextFrame - clock.Elapsed.TotalSeconds) * 1000);
                string line;
                if (lines.TryTake(out line, waitMs))
                {
                    output.Write(Execute(line));
                    output.Flush();
                    continue;
                }
                if (clock.Elapsed.TotalSeconds >= nextFrame)
                {
                    EngineLoop.Step(FrameTime);
                    nextFrame = Math.Max(nextFrame + FrameTime, clock.Elapsed.TotalSeconds - 0.5);
                }
            }
            if (!EngineLoop.QuitRequested)
            {
                Application.Quit();
            }
            EngineLoop.Step(FrameTime);
        }

        static void Run(string line, TextWriter w)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            // A path runs to the end of the line: object names may hold spaces ("Scroll View").
            string path = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "show":
                    Show(words.Length > 1 ? path : null, w);
                    return;
                case "click":
                    if (words.Length >= 2)
                    {
                        Click(path, w);
                        return;
                    }
                    break;
                case "type":
                    if (words.Length >= 2)
                    {
                        string rest = line.Substring(4).TrimStart();
                        int gap = rest.IndexOfAny(new[] { ' ', '\t' });
                        TypeText(words[1], gap < 0 ? string.Empty : rest.Substring(gap + 1).TrimStart(), w);
                        return;
                    }
                    break;
                case "key":
                    KeyCode key;
                    if (words.Length == 2 && Enum.TryParse(words[1], true, out key))
                    {
                        Input.PressKey(key);
                        return;
                    }
                    break;
                case "touch":
                    float x;
                    float y;
                    if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                        && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                    {
                        Input.PressAt(x, y);
                        return;
                    }
                    break;
                case "wait":
                    float seconds;
                    if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        Wait(seconds);
                        return;
                    }
                    break;
                case "background":
                    float away;
                    if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out away))
                    {
                        Background(away);
                        return;
                    }
                    break;
                case "quit":
                    Application.Quit();
                    EngineLoop.Step(FrameTime);
                    return;
            }
            w.WriteLine(Usage);
        }

        // Runs frames for that much game time, no faster than the wall clock, so that replies from
        // network threads arrive as they would on a device.
        static void Wait(float seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 1; i <= frames; i++)
            {
                EngineLoop.Step(FrameTime);
                if (EngineLoop.QuitRequested)
                {
                    return;
                }
                int ahead = (int)((i * FrameTime - clock.Elapsed.TotalSeconds) * 1000);
                if (ahead > 0)
                {
                    Thread.Sleep(ahead);
                }
            }
        }

        // The device sends the app to the background: it loses the focus and pauses, runs no frames
        // while away, and on coming back resumes and takes the focus again.
        static void Background(float seconds)
        {
            EngineLoop.SendApplicationFocus(false);
            EngineLoop.SendApplicationPause(true);
            Thread.Sleep((int)(seconds * 1000));
            EngineLoop.SendApplicationPause(false);
            EngineLoop.SendApplicationFocus(true);
        }

        // A path is the names from a root object down, "a/b/c".
        static GameObject Resolve(string path)
        {
            string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
            GameObject fallback = null;
            foreach (GameObject root in EngineLoop.Roots())
            {
                if (root.name != parts[0])
                {
                    continue;
                }
                Transform t = parts.Length == 1 ? root.transform : FindShown(root.transform, parts[1]);
                if (t != null)
                {
                    if (t.gameObject.activeInHierarchy)
                    {
                        return t.gameObject;
                    }
                    fallback = fallback ?? t.gameObject;
                }
            }
            return fallback;
        }

        // Of children of one name, a person points at the one on the screen.
        static Transform FindShown(Transform from, string path)
        {
            Transform t = from;
            foreach (string name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = null;
                foreach (Transform child in t)
                {
                    if (child.name == name && (next == null || (!next.gameObject.activeInHierarchy && child.gameObject.activeInHierarchy)))
                    {
                        next = child;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        static void Show(string path, TextWriter w)
        {
            Camera view = Camera.main;
            if (path == null)
            {
                foreach (GameObject root in EngineLoop.Roots())
                {
                    ShowTree(root, 0, view, w);
                }
                return;
            }
            GameObject go = Resolve(path);
            if (go == null)
            {
                w.WriteLine("no object " + path);
                return;
            }
            ShowTree(go, 0, view, w);
        }

        // What stands on the play field (a 2D collider) shows where on the screen, for touch.
        static void ShowTree(GameObject go, int depth, Camera view, TextWriter w)
        {
            if (!go.activeSelf)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.components)
            {
                string value;
                if (TryWidgetValue(c, out value))
                {
                    sb.Append("  ").Append(c.GetType().Name).Append("=\"").Append(value).Append('"');
                }
            }
            Collider2D box = (Collider2D)go.FindComponent(typeof(Collider2D));
            if (view != null && box != null && box.enabled)
            {
                Vector3 p = view.WorldToScreenPoint(go.transform.position);
                sb.Append("  at ").Append(((int)p.x).ToString(CultureInfo.InvariantCulture)).Append(' ').Append(((int)p.y).ToString(CultureInfo.InvariantCulture));
            }
            w.WriteLine(sb.ToString());
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                ShowTree(child.m_GameObject, depth + 1, view, w);
            }
        }

        // A widget's shown value: its public string text, else its public value, else the url a web
        // view shows.
        static bool TryWidgetValue(Component c, out string value)
        {
            value = null;
            if (c is Transform || c.destroyed)
            {
                return false;
            }
            // A shown picture is its sprite's name.
            UnityEngine.UI.Image image = c as UnityEngine.UI.Image;
            if (image != null)
            {
                value = image.sprite == null ? null : image.sprite.name;
                return value != null && image.enabled;
            }
            object v;
            if (TryRead(c, "text", typeof(string), out v) || TryRead(c, "value", null, out v) || TryRead(c, "url", typeof(string), out v))
            {
                value = Convert.ToString(v, CultureInfo.InvariantCulture) ?? string.Empty;
                return true;
            }
            return false;
        }

        static bool TryRead(object target, string name, Type requiredType, out object value)
        {
            value = null;
            Type type = target.GetType();
            PropertyInfo p = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.CanRead && p.GetIndexParameters().Length == 0 && (requiredType == null || p.PropertyType == requiredType))
            {
                try
                {
                    value = p.GetValue(target);
                    return true;
                }
                catch (TargetInvocationException)
                {
                    return false;
                }
            }
            FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.Public);
            if (f != null && (requiredType == null || f.FieldType == requiredType))
            {
                value = f.GetValue(target);
                return true;
            }
            return false;
        }

        static Component FindByTypeName(GameObject go, string typeName)
        {
            foreach (Component c in go.components)
            {
                if (c.GetType().Name == typeName && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        static bool HasOwnOnClick(Component c)
        {
            return Messages.Find(c.GetType(), "OnClick", 0) != null;
        }

        // A tap as the UI library delivers it: the listener's press and click delegates, the button's
        // click list, and the OnClick message. A part that answers OnClick itself gets only the message.
        static void Click(string path, TextWriter w)
        {
            GameObject go = Resolve(path);
            if (go == null)
            {
                w.WriteLine("no object " + path);
                return;
            }
            if (!go.activeInHierarchy)
            {
                w.WriteLine("inactive " + path);
                return;
            }
            // A switched-off collider takes no touch: the code turns it off to lock a button.
            Collider collider = go.FindComponent(typeof(Collider)) as Collider;
            if (collider != null && !collider.enabled)
            {
                w.WriteLine("locked " + path);
                return;
            }
            Component listener = FindByTypeName(go, "UIEventListener");
            if (listener != null && !HasOwnOnClick(listener))
            {
                Delegate onPress = ReadField(listener, "onPress") as Delegate;
                if (onPress != null)
                {
                    Call(onPress, go, true);
                    Call(onPress, go, false);
                }
                Delegate onClick = ReadField(listener, "onClick") as Delegate;
                if (onClick != null)
                {
                    Call(onClick, go);
                }
            }
            Component button = FindByTypeName(go, "UIButton");
            if (button != null && !HasOwnOnClick(button))
            {
                object list = ReadField(button, "onClick");
                if (list != null)
                {
                    Type eventDelegate = list.GetType().IsGenericType ? list.GetType().GetGenericArguments()[0] : null;
                    MethodInfo execute = eventDelegate == null ? null : eventDelegate.GetMethod("Execute", BindingFlags.Public | BindingFlags.Static, null, new[] { list.GetType() }, null);
                    if (execute != null)
                    {
                        Call(execute, null, list);
                    }
                }
            }
            // The UI library's own tap also sends OnPress messages to the object; this stub sends
            // only OnClick.
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        // As in the engine, a handler that throws is logged and the tap goes on.
        static void Call(Delegate handler, params object[] args)
        {
            try
            {
                handler.DynamicInvoke(args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        static void Call(MethodInfo method, object target, params object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        static object ReadField(object target, string name)
        {
            object value;
            return TryRead(target, name, null, out value) ? value : null;
        }

        static void TypeText(string path, string text, TextWriter w)
        {
            GameObject go = Resolve(path);
            if (go == null)
            {
                w.WriteLine("no object " + path);
                return;
            }
            Component input = FindByTypeName(go, "UIInput");
            // A slider takes the value its thumb is dragged to, 0 to 1.
            Component slider = FindByTypeName(go, "UISlider");
            float drag;
            if (input == null && slider != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out drag))
            {
                slider.GetType().GetProperty("value").SetValue(slider, drag);
                return;
            }
            if (input == null)
            {
                w.WriteLine("no UIInput on " + path);
                return;
            }
            PropertyInfo p = input.GetType().GetProperty("value", BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.CanWrite)
            {
                p.SetValue(input, text);
                return;
            }
            FieldInfo f = input.GetType().GetField("value", BindingFlags.Instance | BindingFlags.Public);
            if (f != null)
            {
                f.SetValue(input, text);
            }
        }
    }
}
