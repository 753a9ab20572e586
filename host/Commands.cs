// The commands that stand for the player's input, the physics contacts and the screen.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Commands
{
    /// <summary>
    /// Splits on any whitespace, so extra spaces do no harm and a blank line does nothing. After
    /// the command, whether it worked or threw, EndOfFrame applies queued destroys and any pending
    /// scene load. The log is then flushed, and a changed scene name is printed, so a click that
    /// loads a level reports it at once.
    /// </summary>
    public static void Run(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string scene = Engine.SceneName;
        try
        {
            Execute(w);
        }
        catch (Exception e)
        {
            // Methods called through reflection arrive wrapped in TargetInvocationException, so
            // the inner message is the useful one; an error ends only this command, not the host
            // loop.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
        Engine.EndOfFrame();
        Debug.Flush();
        if (Engine.SceneName != scene) Console.WriteLine("scene " + Engine.SceneName);
    }

    static void Execute(string[] w)
    {
        // The key joins the command word and the word count, so "frames 10" matches frames/2,
        // while "frames" alone or with extra words falls to default and prints the usage list.
        // Click takes any number of arguments, so it is handled in default.
        switch (w[0] + "/" + w.Length)
        {
            case "frames/2":
                // Each Engine.Frame advances one fixed step of 0.02 × timeScale seconds, so
                // "frames 50" is one second of game time at timeScale 1.
                int n = int.Parse(w[1], CultureInfo.InvariantCulture);
                for (int i = 0; i < n; i++) Engine.Frame();
                break;
            case "axis/3":
                CrossPlatformInputManager.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
                break;
            case "key/2":
                // Parsing is case-sensitive, so Space works and space prints unknown key.
                if (Enum.TryParse(w[1], out KeyCode key)) Input.Press(key);
                else Console.WriteLine("unknown key: " + w[1]);
                break;
            case "touch/3":
            case "leave/3":
            case "hit/3":
                GameObject a = Find(w[1]), b = Find(w[2]);
                // Find has already printed which name is unknown.
                if (a == null || b == null) return;
                if (w[0] == "touch") Engine.Touch(a, b);
                else if (w[0] == "leave") Engine.Leave(a, b);
                else Engine.Hit(a, b);
                break;
            case "show/1":
                // Only active objects are listed. An object with both a Text and an Image shows
                // its text; an Image prints its fill amount, e.g. 0.25 for a quarter-full bar.
                foreach (GameObject g in Engine.SceneObjects.Where(g => g.activeInHierarchy))
                {
                    if (g.GetComponent<Text>() is Text t) Console.WriteLine(g.name + ": " + t.text);
                    else if (g.GetComponent<Image>() is Image im) Console.WriteLine(g.name + ": " + Format(im.fillAmount));
                }
                break;
            case "get/2":
                Get(Find(w[1]));
                break;
            default:
                if (w[0] == "click" && w.Length >= 3) Click(Find(w[1]), w[2], w.Skip(3).ToArray());
                else Console.WriteLine("unknown command: " + string.Join(" ", w) + " (frames, axis, key, click, touch, leave, hit, show, get)");
                break;
        }
    }

    // NAME, or NAME#2 for the second object of that name.
    static GameObject Find(string name)
    {
        string[] p = name.Split('#');
        // For "Door#2" the index is 1, so the second match in creation order is taken. A missing
        // or non-numeric suffix gives 0 (the first match), and "#0" gives -1, which Skip treats as
        // 0.
        int index = p.Length > 1 && int.TryParse(p[1], out int i) ? i - 1 : 0;
        GameObject go = Engine.SceneObjects.Where(g => g.name == p[0]).Skip(index).FirstOrDefault();
        if (go == null) Console.WriteLine("unknown object: " + name);
        return go;
    }

    // What a UI button's event does: calls the public method on the behaviours of the object.
    static void Click(GameObject go, string method, string[] args)
    {
        if (go == null) return;
        bool found = false;
        foreach (Behaviour b in go.GetComponents<Behaviour>())
        {
            // Every behaviour on the object that has a public method with this name and argument
            // count is called, not just the first one. Among overloads with the same count, the
            // first one that reflection lists wins.
            MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            found = true;
            m.Invoke(b, m.GetParameters().Select((p, i) => Argument(args[i], p.ParameterType)).ToArray());
        }
        if (!found) Console.WriteLine("no public method " + method + " with " + args.Length + " argument(s) on " + go.name);
    }

    // A joystick position is written X,Y.
    static object Argument(string text, Type type)
    {
        // Uses Convert.ChangeType with the invariant culture, so "0.5" parses as a float and
        // "true" as a bool. A Vector2 needs two comma-separated numbers: "0.3,-1" gives (0.3, -1),
        // and a single number throws, which Run reports.
        if (type != typeof(Vector2)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        float[] xy = text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        return new Vector2(xy[0], xy[1]);
    }

    static void Get(GameObject go)
    {
        if (go == null) return;
        Console.WriteLine(go.name + " active=" + go.activeSelf + " position=" + go.transform.position + " rotation=" + go.transform.eulerAngles);
        // Only public instance fields are listed, not properties.
        foreach (Behaviour b in go.GetComponents<Behaviour>())
            foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Console.WriteLine("  " + b.GetType().Name + "." + f.Name + " = " + Format(f.GetValue(b)));
    }

    static string Format(object v)
    {
        switch (v)
        {
            case null: return "null";
            // Goes through the object's bool conversion, so an object that counts as gone prints
            // null rather than a stale name.
            case UnityEngine.Object o: return o ? o.name : "null";
            // Up to three decimals with no trailing zeros: 2 prints 2, and 1.23456 prints 1.235.
            case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
            // Checked before IEnumerable, which would otherwise print a string as a list of
            // characters.
            case string s: return s;
            case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        }
        Type t = v.GetType();
        // Only structs declared outside any namespace are printed field by field, e.g. {a=1, b=2};
        // structs in a namespace, such as Vector3, fall through to their own text.
        if (t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace == null)
            return "{" + string.Join(", ", t.GetFields().Select(f => f.Name + "=" + Format(f.GetValue(v)))) + "}";
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
