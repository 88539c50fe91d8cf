// The player: does Unity's part for the project's scripts. Loads scene 0 of the scene table, runs frames, then takes one
// command per line from stdin (scene, click, button, type, toggle, slider, key, gui, server, push, web, add, wait, show, quit),
// echoing each as "> <line>" and running one frame after it.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using SocketIO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Commands reach the project's scripts by reflection: Target splits "Script.member", Script finds
/// the live instance through Engine.Find, then Click or WithField calls a method or acts on a
/// field; problems print "error: ..." lines and the loop goes on.
/// </summary>
public static class Program
{
    /// <summary>
    /// FindField adds DeclaredOnly to this and walks the base types itself, so private and static
    /// fields of any class in the chain are found.
    /// </summary>
    const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static int Main(string[] args)
    {
        // Invariant culture on this thread and any new ones, so numbers in commands and in show
        // output use "." whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The table must be set before the first LoadScene, which asks for build index 0.
        Engine.Scenes = Scenes.Table;
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
        string line;
        // The loop ends on end of input, on quit, or when Engine.QuitRequested is set; the exit
        // code is 0 in each case.
        while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped with no echo and no frame.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.Out.WriteLine("> " + line);
            if (!Execute(line))
                break;
        }
        return 0;
    }

    // Runs one command and the frame after it; false for quit.
    static bool Execute(string line)
    {
        // The verb is the text before the first space, so "type LoginActivity.Name a b" gives
        // "type" and the rest "LoginActivity.Name a b".
        string verb = Word(line, out string rest);
        switch (verb)
        {
            case "quit":
                return false;
            // wait, show and an unknown verb return before the shared Engine.Frame at the end.
            case "wait":
                Engine.Run(ParseFloat(rest));
                return true;
            case "scene":
                int index;
                // A number picks the build index; any other text is a scene name, e.g. "scene 3"
                // or "scene Table".
                if (int.TryParse(rest, out index))
                    SceneManager.LoadScene(index);
                else
                    SceneManager.LoadScene(rest);
                break;
            case "click":
                Click(rest);
                break;
            case "button":
                WithField<Button>(rest, b => b.onClick.Invoke());
                break;
            case "type":
                {
                    // Only the first word is the target; the remaining text, spaces included, is
                    // typed, e.g. "type X.Name John Smith" enters "John Smith".
                    string target = Word(rest, out string text);
                    WithField<InputField>(target, f => f.SetTextFromUser(text));
                }
                break;
            case "toggle":
                {
                    string target = Word(rest, out string state);
                    // Only "on", "true" or "1" turn it on; any other state, an empty one included,
                    // turns it off.
                    WithField<Toggle>(target, t => t.isOn = state == "on" || state == "true" || state == "1");
                }
                break;
            case "slider":
                {
                    string target = Word(rest, out string value);
                    WithField<Slider>(target, s => s.value = ParseFloat(value));
                }
                break;
            case "key":
                KeyCode key;
                // Names match without case, so "key escape" gives KeyCode.Escape; an unknown name
                // prints an error but the frame still runs.
                if (Enum.TryParse(rest, true, out key))
                    Input.PressKey(key);
                else
                    Console.Out.WriteLine("error: unknown key " + rest);
                break;
            case "gui":
                GUI.QueueClick(rest);
                break;
            case "server":
                {
                    string ev = Word(rest, out string json);
                    // The event goes to every SocketIOComponent found, each under its own Guard,
                    // so one that throws does not stop the others.
                    SocketIOComponent[] sockets = UnityEngine.Object.FindObjectsOfType<SocketIOComponent>();
                    if (sockets.Length == 0)
                        Console.Out.WriteLine("error: no socket");
                    foreach (SocketIOComponent socket in sockets)
                        Guard(() => socket.Deliver(ev, json), "SocketIOComponent.Deliver");
                }
                break;
            case "push":
                Guard(() => OneSignal.OpenNotification(rest), "OneSignal.OpenNotification");
                break;
            case "web":
                Guard(() => UniWebView.ReceivePageMessage(rest), "UniWebView.ReceivePageMessage");
                break;
            case "add":
                {
                    Type type = Engine.FindScriptType(rest);
                    if (type == null)
                        Console.Out.WriteLine("error: unknown script " + rest);
                    else
                        Engine.AddScript(type);
                }
                break;
            case "show":
                Show(rest);
                return true;
            default:
                Console.Out.WriteLine("error: unknown command " + verb);
                return true;
        }
        Engine.Frame();
        return true;
    }

    /// <summary>
    /// With no space the whole string is the word and rest is "", e.g. "quit" gives "quit" and "".
    /// </summary>
    static string Word(string s, out string rest)
    {
        int space = s.IndexOf(' ');
        if (space < 0)
        {
            rest = "";
            return s;
        }
        rest = s.Substring(space + 1).Trim();
        return s.Substring(0, space);
    }

    static float ParseFloat(string s)
    {
        float f;
        // On failure it prints an error and returns 0, since TryParse leaves f at zero; "wait abc"
        // thus waits 0 seconds.
        if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            Console.Out.WriteLine("error: not a number: " + s);
        return f;
    }

    static void Guard(Action action, string where)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // MethodInfo.Invoke wraps what the called method throws in a
            // TargetInvocationException, so the inner exception is reported when present, with
            // where naming the call.
            Engine.Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e, where);
        }
    }

    static MonoBehaviour Script(string name)
    {
        MonoBehaviour mb = Engine.Find(name);
        if (mb == null)
            Console.Out.WriteLine("error: no live " + name);
        return mb;
    }

    // "Script.member" (the script may be a full name with dots): the script instance and the member name.
    static MonoBehaviour Target(string target, out string member)
    {
        // The last dot splits script from member, so "NodeWork.TeenPatiNode.Fold" gives
        // "NodeWork.TeenPatiNode" and "Fold"; no dot or a leading dot is an error.
        int dot = target.LastIndexOf('.');
        if (dot <= 0)
        {
            member = null;
            Console.Out.WriteLine("error: expected Script.member: " + target);
            return null;
        }
        member = target.Substring(dot + 1);
        return Script(target.Substring(0, dot));
    }

    static void Click(string rest)
    {
        string target = Word(rest, out string arg);
        string name;
        MonoBehaviour mb = Target(target, out name);
        if (mb == null)
            return;
        // All text after the target is one argument, so zero-parameter methods are sought when it
        // is empty and one-parameter methods otherwise.
        int argCount = arg.Length > 0 ? 1 : 0;
        MethodInfo method = null;
        object[] values = new object[argCount];
        // Only public instance methods are searched; overloads are tried in GetMethods order and
        // the first whose parameter the text converts to is used.
        foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
        {
            if (m.Name != name || m.GetParameters().Length != argCount)
                continue;
            try
            {
                // Convert throws when the text doesn't fit the parameter type, and the catch moves
                // on to the next overload.
                if (argCount == 1)
                    values[0] = Convert(arg, m.GetParameters()[0].ParameterType);
                method = m;
                break;
            }
            catch (Exception)
            {
                // Try the next overload.
            }
        }
        if (method == null)
        {
            Console.Out.WriteLine("error: " + mb.GetType().Name + " has no public " + name + " taking " + (argCount == 0 ? "no argument" : "\"" + arg + "\""));
            return;
        }
        object result = null;
        Guard(() => result = method.Invoke(mb, values), mb.GetType().Name + "." + name);
        // A method returning IEnumerator is started as a coroutine on the same script, so it runs
        // over the following frames.
        IEnumerator routine = result as IEnumerator;
        if (routine != null)
            mb.StartCoroutine(routine);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(string))
            return arg;
        // "on" and "1" give true, "off" and "0" false; other text goes to bool.Parse, which takes
        // "true" or "false" in any case and throws otherwise.
        if (type == typeof(bool))
            return arg == "on" || arg == "1" || (arg != "off" && arg != "0" && bool.Parse(arg));
        if (type.IsEnum)
            return Enum.Parse(type, arg, true);
        // Other types go through ChangeType with invariant culture, so "2.5" becomes 2.5 for a
        // float parameter.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    // Finds Script.field or Script.field[i] and runs action on it when it is a T.
    static void WithField<T>(string target, Action<T> action) where T : class
    {
        string member;
        MonoBehaviour mb = Target(target, out member);
        if (mb == null)
            return;
        int index = -1;
        int bracket = member.IndexOf('[');
        // "cards[3]" gives index 3 and member "cards"; without brackets index stays -1 and the
        // field itself is used.
        if (bracket > 0 && member.EndsWith("]"))
        {
            index = int.Parse(member.Substring(bracket + 1, member.Length - bracket - 2));
            member = member.Substring(0, bracket);
        }
        FieldInfo field = FindField(mb.GetType(), member);
        if (field == null)
        {
            Console.Out.WriteLine("error: " + mb.GetType().Name + " has no field " + member);
            return;
        }
        // A static field is read with a null instance.
        object value = field.GetValue(field.IsStatic ? null : mb);
        if (index >= 0)
        {
            IList list = value as IList;
            // A value that is not a list, or an index past its end, becomes null and leads to the
            // error below.
            value = list != null && index < list.Count ? list[index] : null;
        }
        T item = value as T;
        // The cast to UnityEngine.Object uses Unity's equality, which treats a destroyed component
        // as null, so dead widgets are refused like missing ones.
        if (item == null || (item is UnityEngine.Object && (UnityEngine.Object)(object)item == null))
        {
            Console.Out.WriteLine("error: " + target + " is not a live " + typeof(T).Name);
            return;
        }
        Guard(() => action(item), target);
    }

    static FieldInfo FindField(Type type, string name)
    {
        // GetField with DeclaredOnly sees one class's own members only, so base types are walked
        // in turn to reach inherited private fields; the most derived match wins.
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, AnyMember | BindingFlags.DeclaredOnly);
            if (f != null)
                return f;
        }
        return null;
    }

    // Prints the script's visible state: texts, input texts, toggles, sliders, which of its objects are active.
    static void Show(string name)
    {
        // "show GUI": the IMGUI labels and buttons ("[label]") drawn in the last frame.
        if (name == "GUI")
        {
            Console.Out.WriteLine("gui: " + string.Join(" ", GUI.DrawnLabels));
            return;
        }
        MonoBehaviour mb = Script(name);
        if (mb == null)
            return;
        // Each class from the script's own down through its bases is read, stopping before
        // MonoBehaviour, so Unity's own fields are left out.
        for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only public fields and non-public ones marked SerializeField are shown.
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    continue;
                object value = f.GetValue(mb);
                IList list = value as IList;
                // Each element Describe can show prints as "name[i]: ..."; the others are skipped,
                // and the remaining lines keep their original indices.
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        string item = Describe(list[i]);
                        if (item != null)
                            Console.Out.WriteLine(f.Name + "[" + i + "]: " + item);
                    }
                    continue;
                }
                string text = Describe(value);
                if (text != null)
                    Console.Out.WriteLine(f.Name + ": " + text);
            }
        }
    }

    static string Describe(object value)
    {
        UnityEngine.Object o = value as UnityEngine.Object;
        // Non-Unity values and destroyed objects both give null, so show prints nothing for them.
        if (o == null)
            return null;
        if (o is Text)
            return OneLine(((Text)o).text);
        if (o is InputField)
            return "[" + OneLine(((InputField)o).text) + "]";
        if (o is Toggle)
            return ((Toggle)o).isOn ? "on" : "off";
        if (o is Slider)
            return ((Slider)o).value.ToString(CultureInfo.InvariantCulture);
        // A Transform field is shown once it stands off the origin (moved, turned or scaled), e.g. by a tween.
        if (o is Transform)
        {
            Transform t = (Transform)o;
            if (t.position == Vector3.zero && t.eulerAngles == Vector3.zero && t.localScale == Vector3.one)
                return null;
            return "position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale;
        }
        if (o is Dropdown)
            return OneLine(((Dropdown)o).captionText.text) + " {" + string.Join(", ", ((Dropdown)o).options.ConvertAll(d => d.text)) + "}";
        if (o is GameObject)
        {
            // A label object (info line, toast) also shows the text of the first Text under it.
            Text[] texts = ((GameObject)o).GetComponentsInChildren<Text>(true);
            // activeSelf is the object's own flag, whatever its parents' state; the Text search
            // includes inactive children.
            return (((GameObject)o).activeSelf ? "active" : "inactive") + (texts.Length > 0 ? " \"" + OneLine(texts[0].text) + "\"" : "");
        }
        return null;
    }

    static string OneLine(string text)
    {
        // "a\r\nb" becomes "a | b", so each value stays on one output line; null becomes "".
        return (text ?? "").Replace("\r\n", "\n").Replace("\n", " | ");
    }
}
