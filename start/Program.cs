// The example host's start: builds the scene (GameScene), runs it at 60 frames per second of game time and
// takes typed commands on standard input, one per line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Build has already loaded the scene and run its first frame before the console exists.
        var console = new GameConsole(GameScene.Build());
        Console.WriteLine(console.Execute("show"));
        Console.WriteLine("ready (commands: press, click, drag, release, key, wait, show, quit)");
        string line;
        // Input is read until end of stream, and blank lines are skipped. "quit" returns at once,
        // while end of input sends "quit" itself, so ApplicationQuit runs either way.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine(console.Execute(line));
            if (console.quit) return;
        }
        console.Execute("quit");
    }
}

/// <summary>Turns one typed command into what the engine would do: a button press, a finger, time.</summary>
public class GameConsole
{
    readonly GameScene scene;
    /// <summary>
    /// Set only by the quit command; Main stops reading once it is true.
    /// </summary>
    public bool quit;

    public GameConsole(GameScene scene) { this.scene = scene; }

    public string Execute(string line)
    {
        // The line splits into at most two pieces, the command word and everything after it.
        // "press UIManager.Foo 3" gives "press" and "UIManager.Foo 3".
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "press": return Press(arg);
                case "click": return Click(arg);
                case "drag":
                    // Only x comes from the argument; y is fixed at 20% of the screen height. Each
                    // such command advances exactly one frame.
                    Input.HostPointer(new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), UnityEngine.Screen.height * 0.2f, 0));
                    EngineHost.Frame();
                    return "finger at x " + arg;
                case "release":
                    Input.HostRelease();
                    EngineHost.Frame();
                    return "finger up";
                case "key":
                    Input.HostKeyUp((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    EngineHost.Frame();
                    return "key " + arg;
                case "wait":
                    // Game time advances by the given seconds. Errors then reports script errors
                    // logged during that time.
                    EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    return "waited " + arg + " s" + Errors();
                case "show": return Show();
                case "quit":
                    EngineHost.ApplicationQuit();
                    quit = true;
                    return "bye";
                default: return "error: unknown command " + words[0];
            }
        }
        catch (Exception ex)
        {
            // Methods called through reflection wrap their exception in a
            // TargetInvocationException, so the inner message is shown when there is one.
            return "error: " + (ex is TargetInvocationException t && t.InnerException != null ? t.InnerException.Message : ex.Message);
        }
    }

    /// <summary>
    /// errorsSeen is how many entries of EngineHost.errors were already reported. drag, release and
    /// key do not call Errors, so their errors show on the next command that does.
    /// </summary>
    int errorsSeen;
    string Errors()
    {
        if (EngineHost.errors.Count == errorsSeen) return "";
        // Only the first line of each new error is printed. With 5 errors and 3 already seen, two
        // lines are added and the count becomes 5.
        string s = "\n" + string.Join("\n", EngineHost.errors.Skip(errorsSeen).Select(e => "script error: " + e.Split('\n')[0]));
        errorsSeen = EngineHost.errors.Count;
        return s;
    }

    /// <summary>The active components of a type, in the order of the scene's hierarchy.</summary>
    static Component[] Find(string typeName)
    {
        // The type is matched by its simple name within this assembly and must derive from
        // Component. If names repeat, the first one found wins.
        Type type = typeof(GameConsole).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t));
        if (type == null) throw new ArgumentException("no component type " + typeName);
        // IsInstanceOfType makes subclasses count too, and the sort by hierarchy key fixes the
        // order that indexes refer to.
        return UnityEngine.Object.FindObjectsOfType<Component>().Where(c => type.IsInstanceOfType(c))
            .OrderBy(c => HierarchyKey(c.transform)).ToArray();
    }

    static string HierarchyKey(Transform t)
    {
        string key = "";
        // The key is built from root to leaf, one segment per level: a 4-digit sibling index plus
        // an 8-digit instance ID. Sibling index 2 with ID 123 gives "000200000123/", so plain
        // string order follows the hierarchy, and the ID keeps equal indexes apart.
        for (; t != null; t = t.parent) key = t.GetSiblingIndex().ToString("D4") + t.gameObject.GetInstanceID().ToString("D8") + "/" + key;
        return key;
    }

    static Component Target(string spec, out string rest)
    {
        // "TankBox[2].Buy" gives the type TankBox, index 2 and the rest ".Buy". With no brackets
        // the index is 0. A spec that does not match leaves the name empty, and Find then rejects
        // it.
        Match m = Regex.Match(spec, @"^(\w+)(?:\[(\d+)\])?(.*)$");
        Component[] found = Find(m.Groups[1].Value);
        int index = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
        // The index counts only the active components, in hierarchy order.
        if (index >= found.Length) throw new ArgumentException("no active " + m.Groups[1].Value + "[" + index + "] (" + found.Length + " active)");
        rest = m.Groups[3].Value;
        return found[index];
    }

    /// <summary>press Component[index].Method [argument]: what a button wired to that method does; press
    /// Component[index].field, where the field is a Button: what that button's listeners do.</summary>
    string Press(string spec)
    {
        string[] parts = spec.Split(new[] { ' ' }, 2);
        Component target = Target(parts[0], out string rest);
        string method = rest.TrimStart('.');
        // A public field holding a Button is tried first, and pressing it runs all of that
        // button's listeners. A method by the same name is used only when no such field exists.
        if (target.GetType().GetField(method)?.GetValue(target) is Button button)
        {
            button.onClick.Invoke();
            EngineHost.Frame();
            return "pressed " + target.GetType().Name + "." + method + Errors();
        }
        // The method's parameter count follows whether an argument was typed: none means a
        // parameterless method, otherwise one with one parameter. Among overloads of that count,
        // the first found is used.
        MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (parts.Length > 1 ? 1 : 0));
        if (m == null) throw new ArgumentException("no public method " + target.GetType().Name + "." + method);
        object[] args = parts.Length > 1 ? new[] { Parse(parts[1], m.GetParameters()[0].ParameterType) } : null;
        object result = m.Invoke(target, args);
        EngineHost.Frame();
        // A non-null return value is shown after the arrow.
        return "pressed " + target.GetType().Name + "." + method + (result != null ? " -> " + result : "") + Errors();
    }

    static object Parse(string text, Type type)
    {
        if (type == typeof(Color))
        {
            // Colours are taken as hex RRGGBB with an optional AA and a leading '#'. "#FF8000"
            // gives (1, 128/255 ≈ 0.502, 0, 1).
            string h = text.TrimStart('#');
            float C(int i) { return int.Parse(h.Substring(i, 2), NumberStyles.HexNumber) / 255f; }
            return new Color(C(0), C(2), C(4), h.Length >= 8 ? C(6) : 1f);
        }
        // Enum names are parsed case-sensitively here, unlike the key command. Other values go
        // through Convert with the invariant culture, so "0.5" reads the same in any locale.
        if (type.IsEnum) return Enum.Parse(type, text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>click Component[index]: the finger taps the object's place on the screen (OnMouseDown).</summary>
    string Click(string spec)
    {
        Component target = Target(spec, out _);
        // The object's world position is projected through the camera tagged MainCamera.
        // OnMouseDown fires only if the object has a collider, as the tank picker does.
        Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
        // The finger is down for one frame and up for the next, which makes a full tap.
        Input.HostPointer(p);
        EngineHost.Frame();
        Input.HostRelease();
        EngineHost.Frame();
        return "clicked " + target.gameObject.name + Errors();
    }

    /// <summary>The active screens with every text on them, then the run's and the saved numbers.</summary>
    public string Show()
    {
        var sb = new StringBuilder();
        // Only listed screens active in the hierarchy are printed, each followed by the name and
        // content of every non-empty Text on it.
        foreach (GameObject screen in scene.screens.Where(s => s.activeInHierarchy))
        {
            sb.Append("[" + screen.name + "]");
            foreach (Text t in screen.GetComponentsInChildren<Text>().Where(t => t.text.Length > 0))
                sb.Append(" " + t.gameObject.name + "=" + t.text);
            sb.AppendLine();
        }
        var ui = UIManager._instance;
        var pc = PlatfromController._instance;
        // The score is static on PlatfromController, coins and gems are read through UIManager
        // from the saved values, and power and rate are shown with one decimal. The block count
        // covers the objects tagged "Obstacles".
        sb.Append("score=" + PlatfromController.score
            + " coins=" + ui.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString())
            + " gems=" + ui.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString())
            + " power=" + pc.currentPower.ToString("F1", CultureInfo.InvariantCulture)
            + " rate=" + pc.ballRate.ToString("F1", CultureInfo.InvariantCulture)
            + " lives=" + PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString())
            + " tanks=" + PlatfromController.playersList.Count
            + " blocks=" + GameObject.FindGameObjectsWithTag("Obstacles").Length);
        return sb.ToString();
    }
}
