using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The typed commands of the start, one a line: wait, tap, hold, press, show, push, scene and quit.
/// </summary>
public static class Commands
{
    static readonly Assembly game = typeof(GameManager).Assembly;

    /// <summary>
    /// Runs one command line and writes its output; returns false for quit.
    /// </summary>
    public static bool Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0])
        {
            case "wait":
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(words[1]);
                break;
            case "hold":
                Hold(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "press":
                Press(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "show":
                output.WriteLine(Show(words[1]));
                break;
            case "push":
                Push(line.Trim().Substring(words[0].Length));
                break;
            case "scene":
                SceneManager.LoadScene(words[1]);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        return !EngineHost.QuitRequested;
    }

    /// <summary>
    /// A finger down and up on the object: its pointer handlers, then its button.
    /// </summary>
    public static void Tap(string name)
    {
        Hold(name, 0f);
    }

    /// <summary>
    /// A finger down on the object, that many seconds of game time, then up.
    /// </summary>
    public static void Hold(string name, float seconds)
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null)
        {
            throw new ArgumentException("no active object " + name);
        }
        var data = new PointerEventData(null);
        foreach (Component c in obj.GetComponents<Component>())
        {
            var down = c as IPointerDownHandler;
            if (down != null)
            {
                down.OnPointerDown(data);
            }
        }
        EngineHost.Run(seconds);
        foreach (Component c in obj.GetComponents<Component>())
        {
            var up = c as IPointerUpHandler;
            if (up != null)
            {
                up.OnPointerUp(data);
            }
            var click = c as IPointerClickHandler;
            if (click != null)
            {
                click.OnPointerClick(data);
            }
        }
        Button button = obj.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.Invoke();
        }
    }

    /// <summary>
    /// What an editor-set button listener does: TYPE.METHOD on the scene's TYPE component
    /// (TYPE#N for the N-th), with an int, float, bool or string argument.
    /// </summary>
    public static void Press(string target, string arg)
    {
        int dot = target.LastIndexOf('.');
        Component c = Find(target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        foreach (MethodInfo method in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
        {
            ParameterInfo[] parameters = method.GetParameters();
            if (method.Name == name && parameters.Length == (arg == null ? 0 : 1))
            {
                object[] args = arg == null ? new object[0] : new[] { Parse(arg, parameters[0].ParameterType) };
                method.Invoke(c, args);
                return;
            }
        }
        throw new ArgumentException("no method " + target);
    }

    /// <summary>
    /// One push message whose data are the KEY=VALUE pairs, handed to the Firebase stand-in.
    /// </summary>
    public static void Push(string data)
    {
        var message = new Firebase.Messaging.FirebaseMessage();
        foreach (string pair in data.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            message.Data[pair.Substring(0, eq)] = pair.Substring(eq + 1);
        }
        Firebase.Messaging.FirebaseMessaging.Deliver(message);
    }

    /// <summary>
    /// TYPE.MEMBER prints a field or property (a Text its text, a GameObject whether it is
    /// active); NAME prints the text of each Text under that object.
    /// </summary>
    public static string Show(string target)
    {
        int dot = target.IndexOf('.');
        if (dot < 0)
        {
            GameObject obj = FindObject(target);
            var lines = new System.Collections.Generic.List<string>();
            foreach (Text text in obj.GetComponentsInChildren<Text>(true))
            {
                lines.Add(text.text);
            }
            return string.Join(Environment.NewLine, lines);
        }
        object value = Find(target.Substring(0, dot));
        foreach (string member in target.Substring(dot + 1).Split('.'))
        {
            value = Member(value, member);
        }
        return Describe(value);
    }

    static object Member(object target, string name)
    {
        Type type = target.GetType();
        FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        if (field != null)
        {
            return field.GetValue(target);
        }
        PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        if (property != null)
        {
            return property.GetValue(target);
        }
        throw new ArgumentException("no member " + name + " on " + type.Name);
    }

    static string Describe(object value)
    {
        if (value is Text)
        {
            return ((Text)value).text;
        }
        if (value is GameObject)
        {
            return ((GameObject)value).activeSelf ? "active" : "inactive";
        }
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    // The scene's component of that type: the one on the object named TYPE (or TYPE#N), else the
    // first one found.
    static Component Find(string name)
    {
        string type_name = name.Split('#')[0];
        Type type = game.GetType(type_name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + type_name)
            ?? typeof(Text).Assembly.GetType("UnityEngine.UI." + type_name);
        if (type == null)
        {
            throw new ArgumentException("no type " + type_name);
        }
        Component found = null;
        foreach (UnityEngine.Object obj in UnityEngine.Object.FindObjectsOfType(type, true))
        {
            var c = (Component)obj;
            if (c.gameObject.name == name)
            {
                return c;
            }
            if (found == null && !name.Contains("#"))
            {
                found = c;
            }
        }
        if (found == null)
        {
            throw new ArgumentException("no component " + name);
        }
        return found;
    }

    static GameObject FindObject(string name)
    {
        foreach (GameObject obj in EngineHost.AllObjects)
        {
            if (obj.name == name)
            {
                return obj;
            }
        }
        throw new ArgumentException("no object " + name);
    }

    static object Parse(string arg, Type type)
    {
        if (type == typeof(int))
        {
            return int.Parse(arg, CultureInfo.InvariantCulture);
        }
        if (type == typeof(float))
        {
            return float.Parse(arg, CultureInfo.InvariantCulture);
        }
        if (type == typeof(bool))
        {
            return bool.Parse(arg);
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, arg);
        }
        return arg;
    }
}
