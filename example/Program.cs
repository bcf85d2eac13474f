/*
 * Runs the game from typed commands. It points PlayerPrefs at a file under local application data,
 * resets the Engine, registers the scenes, loads scene 0 and runs one frame. Then it reads
 * standard input one line at a time and turns each line into key presses, timed waits, messages or
 * moves. After each command it prints a status line with the scene, the hero, the score and any
 * drained Engine.Log entries. Find resolves slash paths from a root object, and both the commands
 * and the tests use it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: does Unity's part. Builds the scenes, loads scene 0 and runs the player loop on the
// player's typed commands, one a line from standard input.
public static class Program
{
    public static void Main()
    {
        // Set before Reset and the first scene load, so any PlayerPrefs use during scene 0's first
        // frame already has a file. SpecialFolderOption.Create makes the base folder, and the next
        // line adds the "Program" subfolder.
        Engine.PrefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program", "PlayerPrefs.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(Engine.PrefsFile));
        Engine.Reset();
        Scenes.Register();
        // One Frame after LoadScene lets the scene's start-up run before the first status is
        // printed.
        Engine.LoadScene(0);
        Engine.Frame();
        Console.WriteLine(Status());
        string line;
        // The loop stops when a script requests quit (ExitGame sets Engine.QuitRequested), or when
        // ReadLine returns null at the end of input.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries lets several spaces separate words. A blank line or a line
            // starting with "#" is skipped and prints no status.
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0 || word[0].StartsWith("#")) continue;
            try
            {
                // "quit" leaves before Run is called, so no final status is printed.
                if (word[0] == "quit") break;
                Console.WriteLine(Run(word));
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
            {
                // Only parse and lookup failures are caught. A missing word gives
                // IndexOutOfRangeException, a bad key name gives ArgumentException from
                // Enum.Parse, and an unknown command gives the FormatException thrown by Run. Any
                // other exception ends the program.
                Console.WriteLine("? " + line + ": " + e.Message + "  (commands: down KEY, up KEY, press KEY, wait SECONDS, send PATH METHOD [INT], drag PATH X Y, show PATH, quit)");
            }
        }
    }

    /// <summary>
    /// Every command that changes state runs at least one Frame before it returns Status, so its
    /// effect is visible. "show" runs no frame and returns no Status, so Engine.Log is left
    /// undrained.
    /// </summary>
    static string Run(string[] word)
    {
        switch (word[0])
        {
            case "down":
                Engine.KeyDown(Key(word[1]));
                Engine.Frame();
                break;
            case "up":
                Engine.KeyUp(Key(word[1]));
                Engine.Frame();
                break;
            // Down, frame, up, frame: the key is seen held for exactly one frame and released on
            // the next.
            case "press":
                Engine.KeyDown(Key(word[1]));
                Engine.Frame();
                Engine.KeyUp(Key(word[1]));
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(float.Parse(word[1]));
                break;
            case "send":
                // The optional fourth word becomes an int argument; without it, null is sent. For
                // example, "send Hero/Model ChangeState 3" passes 3.
                Find(word[1]).SendMessage(word[2], word.Length > 3 ? int.Parse(word[3]) : null);
                Engine.Frame();
                break;
            case "drag":
                // Sets the local position with z fixed at 0, so the coordinates are relative to
                // the parent. This is how the joystick content is dragged.
                Find(word[1]).transform.localPosition = new Vector3(float.Parse(word[2]), float.Parse(word[3]), 0);
                Engine.Frame();
                break;
            case "show":
                // The remaining words are joined back with spaces, so a path such as "Main Camera"
                // works.
                return Show(Find(string.Join(" ", word.Skip(1))));
            default:
                throw new FormatException();
        }
        return Status();
    }

    /// <summary>
    /// Upper-cases the name before parsing, so "d" parses as KeyCode.D.
    /// </summary>
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name.ToUpperInvariant());

    // An object by its /-separated path from its root, inactive ones included.
    public static GameObject Find(string path)
    {
        // The first segment is looked up as a root through Engine.Root, and each later segment
        // through Transform.Find one level down. "Gongbing/Model/Arrow" goes root, then Model,
        // then Arrow.
        string[] part = path.Split('/');
        Transform t = Engine.Root(part[0]).transform;
        foreach (string name in part.Skip(1)) t = t.Find(name);
        return t.gameObject;
    }

    /// <summary>
    /// Looks up "Hero" and "UI" by name, so in the menu scene only the scene number is shown.
    /// Position is printed to two decimals and HP with "0.#". The log is cleared after it is
    /// joined, so each entry is printed once.
    /// </summary>
    public static string Status()
    {
        string text = "scene " + Engine.LoadedScene;
        GameObject hero = GameObject.Find("Hero");
        if (hero)
        {
            var data = hero.GetComponent<Hero_Data>();
            text += $" | hero x {hero.transform.position.x:0.00} y {hero.transform.position.y:0.00} State {data.State} HP {data.HP:0.#}";
        }
        GameObject ui = GameObject.Find("UI");
        if (ui)
        {
            var system = ui.GetComponent<System_Data>();
            text += $" | Score {system.Score:0.#} Time {system.Time:0.0}";
        }
        if (Engine.Log.Count > 0) text += " | " + string.Join("; ", Engine.Log);
        Engine.Log.Clear();
        return text;
    }

    static string Show(GameObject go)
    {
        // Dumps the object: one header line, then one line per component except Transform.
        var text = new List<string> { $"{go.name}: active {go.activeSelf}, position {go.transform.position}, rotation {go.transform.rotation}, scale {go.transform.lossyScale}, tag {go.tag}, layer {go.layer}" };
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            var values = new List<string>();
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = f.GetValue(c);
                // Unity's bool conversion on the object prints "none" for a null or destroyed
                // reference instead of its name.
                values.Add(f.Name + "=" + (v is UnityEngine.Object o ? (o ? o.name : "none") : v));
            }
            // DeclaredOnly lists only the properties of the component's own class, not inherited
            // ones.
            foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                values.Add(p.Name + "=" + p.GetValue(c));
            }
            // The Animator's "State" integer is added because it is a parameter, not a field or
            // property.
            if (c is Animator a) values.Add("State=" + a.GetInteger("State"));
            text.Add("  " + c.GetType().Name + " " + string.Join(", ", values));
        }
        return string.Join(Environment.NewLine, text);
    }
}
