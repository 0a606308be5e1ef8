// The engine's host part: loads the scenes that Scenes builds, runs their frames through the
// stand-in's loop, and takes a user's input as typed commands.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Keeps only the writer and the last scene's name; the world itself lives in the engine's static
/// classes, so every Host shares one world, and constructing another resets it.
/// </summary>
public class Host
{
    private readonly TextWriter output;

    /// <summary>The scene loaded last.</summary>
    public string Scene { get; private set; }

    /// <summary>
    /// Resetting first gives a fresh run: time 0, no PlayerPrefs, no held keys or touches. The
    /// screen is then fixed at 1280 by 720 with editor mode on, so the scripts always see the same
    /// screen.
    /// </summary>
    public Host(TextWriter output)
    {
        this.output = output;
        Engine.Reset();
        Screen.width = 1280;
        Screen.height = 720;
        Application.isEditor = true;
    }

    /// <summary>Runs one command line; false once the user quits.</summary>
    public bool Run(string line)
    {
        // Empty entries are dropped, so "  load   City01 " gives the words load and City01, and a
        // blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        // Everything after the command word, rejoined with single spaces. load and show take it
        // whole, so names such as "Main Camera" work there.
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "quit":
                    return false;
                case "load":
                    Load(rest);
                    break;
                case "pref":
                    // For example "pref SelectedCar -1" stores -1, which a race scene reads when
                    // it is next built. A missing word throws IndexOutOfRangeException, which the
                    // catch below reports.
                    PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                    break;
                case "frames":
                    Frames(int.Parse(words[1]));
                    break;
                case "click":
                    // The point is in GUI points with the origin at the top left. Only the next
                    // frame's buttons see it, because Input.EndFrame clears it.
                    GUI.click = new Vector2(Number(words[1]), Number(words[2]));
                    break;
                case "key":
                    Input.Press(words[1]);
                    break;
                case "release":
                    Input.Release(words[1]);
                    break;
                case "axis":
                    Input.SetAxis(words[1], Number(words[2]));
                    break;
                case "tilt":
                    // Only sideways tilt can be given: y and z are always 0.
                    Input.acceleration = new Vector3(Number(words[1]), 0, 0);
                    break;
                case "editor":
                    Application.isEditor = words[1] == "1";
                    break;
                case "touch":
                    Input.BeginTouch(new Vector2(Number(words[1]), Number(words[2])));
                    break;
                case "untouch":
                    Input.EndTouch();
                    break;
                case "collide":
                    // The last word names the other object and the words between name the target.
                    // "collide Main Camera Left" hits "Main Camera" with "Left", so the other
                    // object's name cannot contain a space.
                    Engine.Collide(Find(string.Join(" ", words.Skip(1).SkipLast(1))), Find(words.Last()));
                    break;
                case "trigger":
                    Engine.Trigger(Find(string.Join(" ", words.Skip(1).SkipLast(1))), Find(words.Last()));
                    break;
                case "set":
                    // The last word is the value and the one before is Component.member; the rest
                    // is the target. Example: "set Car0 Racing_Car_01.health 50".
                    Set(Find(string.Join(" ", words.Skip(1).SkipLast(2))), words[words.Length - 2], words.Last());
                    break;
                case "show":
                    if (rest.Length == 0)
                        ShowScreen();
                    else
                        Show(Find(rest));
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is InvalidCastException || e is ArgumentException || e is MissingMemberException)
        {
            // Only the listed exception types are reported here; any other exception leaves Run.
            output.WriteLine("cannot " + line + ": " + e.Message);
        }
        // An error also returns true, so only quit ends the read loop.
        return true;
    }

    private static float Number(string text)
    {
        // The invariant culture reads a dot as the decimal point, whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>Loads a scene: the old scene's objects are gone, static fields and PlayerPrefs stay.</summary>
    public void Load(string scene)
    {
        // The check comes before Clear, so an unknown name leaves the current scene's objects in
        // place.
        if (!Scenes.builders.TryGetValue(scene, out Action build))
            throw new ArgumentException("no scene " + scene);
        // Only objects and coroutines go; static fields and PlayerPrefs survive, which is how
        // SelectedCar reaches the race builder.
        Engine.Clear();
        build();
        Scene = scene;
        output.WriteLine("loaded " + scene);
    }

    /// <summary>Runs frames; a level asked for in a frame is loaded after it.</summary>
    public void Frames(int count)
    {
        // With "frames 3", a LoadLevel made in frame 1 loads right after it. Frames 2 and 3 then
        // run the new scene, whose behaviours get Awake and Start in frame 2.
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            string level = Application.loadingLevel;
            // Cleared before Load so the request is taken once. If a frame asks more than once,
            // only the last name is kept.
            Application.loadingLevel = null;
            if (level != null)
                Load(level);
        }
    }

    /// <summary>An object by its name, or by Parent/Child.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // The last name is matched first and its parents are walked back, so "Car0/WheelFL" finds
        // the WheelFL under Car0. The path need not start at a root. The first match in
        // Engine.Objects wins, so a shared name such as leftindicator needs its parent, as in
        // "Police/leftindicator".
        GameObject found = Engine.Objects.FirstOrDefault(o => Named(o.transform, names, names.Length - 1));
        if (found == null)
            throw new ArgumentException("no object " + path);
        return found;
    }

    private static bool Named(Transform transform, string[] names, int i)
    {
        // Stops at i == 0 without checking further parents, and fails when a parent runs out
        // before the names do.
        return transform != null && transform.name == names[i] && (i == 0 || Named(transform.parent, names, i - 1));
    }

    private static void Set(GameObject target, string member, string value)
    {
        // "Racing_Car_01.health" gives a component type name and a public member name. A member
        // with no dot fails at parts[1] with IndexOutOfRangeException.
        string[] parts = member.Split('.');
        Component component = target.GetComponent(parts[0]);
        if (component == null)
            throw new ArgumentException(target.name + " has no " + parts[0]);
        Type type = component.GetType();
        FieldInfo field = type.GetField(parts[1]);
        PropertyInfo property = type.GetProperty(parts[1]);
        Type valueType = field != null ? field.FieldType : property != null ? property.PropertyType : throw new MissingMemberException(member);
        object converted;
        if (valueType == typeof(Vector3))
        {
            // A Vector3 is written "0,5,-60", with no spaces, because spaces already split the
            // words. Fewer than three numbers throws IndexOutOfRangeException.
            float[] xyz = value.Split(',').Select(Number).ToArray();
            converted = new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        else
            converted = Convert.ChangeType(value, valueType, CultureInfo.InvariantCulture);
        if (field != null)
            field.SetValue(component, converted);
        else
            property.SetValue(component, converted);
    }

    private void ShowScreen()
    {
        output.WriteLine("time " + Format(Time.time) + ", timeScale " + Format(Time.timeScale));
        // Only texts on active objects are listed. GUI.drawn and Gizmos.drawn hold just the last
        // frame's drawing, since Engine.Frame clears both before OnGUI.
        foreach (GUIText text in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<GUIText>()))
            output.WriteLine("text " + text.name + ": " + text.text);
        foreach (GUI.Drawn drawn in GUI.drawn)
            output.WriteLine(drawn.kind + " " + drawn.text + " at " + drawn.rect);
        foreach (Gizmos.Drawn drawn in Gizmos.drawn)
            output.WriteLine("gizmo " + drawn.kind + " " + drawn.from + " " + drawn.to + " " + drawn.color);
    }

    /// <summary>As an inspector shows an object: each component's public fields and properties.</summary>
    private void Show(GameObject target)
    {
        output.WriteLine(target.name + (target.activeInHierarchy ? " active" : " inactive") + ", position " + target.transform.position + ", euler angles " + target.transform.eulerAngles);
        // The Transform is skipped because the header line already shows its position and angles.
        foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            output.WriteLine("  " + component.GetType().Name);
            Type type = component.GetType();
            // Static is included, so a script's public static fields and properties are listed as
            // well.
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            // Indexers are left out because reading them without arguments would throw.
            foreach (MemberInfo member in type.GetFields(flags).Cast<MemberInfo>().Concat(type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0)))
            {
                // Members declared on Object, Component or MonoBehaviour are left out. Members
                // declared on other base classes still appear.
                if (member.DeclaringType == typeof(UnityEngine.Object) || member.DeclaringType == typeof(Component) || member.DeclaringType == typeof(MonoBehaviour))
                    continue;
                object value = member is FieldInfo field ? field.GetValue(component) : ((PropertyInfo)member).GetValue(component);
                output.WriteLine("    " + member.Name + " = " + Format(value));
            }
        }
    }

    private static string Format(object value)
    {
        // Tested with the object's bool conversion, so an object that converts to false prints
        // None, like a null reference.
        if (value is UnityEngine.Object o)
            return o ? o.name : "None";
        if (value == null)
            return "None";
        // A string is excluded because it is itself an IEnumerable of chars. An array such as
        // price prints as [0, 600, 500, 300, 400], and a texture array prints its texture names.
        if (value is IEnumerable items && !(value is string))
            return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        // Numbers print in the invariant culture, so 0.5f gives "0.5". Vector3 is not IFormattable
        // and falls through to its own ToString.
        if (value is IFormattable number)
            return number.ToString(null, CultureInfo.InvariantCulture);
        return value.ToString();
    }
}
