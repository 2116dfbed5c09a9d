/*
 * Runs one named scene as a text-driven host. Main checks the single argument against the scene
 * table, resets the engine and builds the scene. It then hands each trimmed line of standard input
 * to Command until input ends. The held keys stay in a static field, so one keys line applies to
 * every later run until another replaces it. show and call go to Inspect, which reads or invokes
 * members by reflection, and Format turns the value read into one line of text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's other part: builds a scene, then reads commands from standard input (keys, run,
/// show, call) and prints only what show asks for.
/// </summary>
public static class Program
{
    static Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        { "car", Scenes.Car },
        { "lab", Scenes.Lab },
        { "physics", Scenes.Physics },
        { "thruster", Scenes.Thruster },
    };
    /// <summary>
    /// A bare keys line sets this to an empty array, which releases every key.
    /// </summary>
    static string[] keys = new string[0];

    public static int Main(string[] args)
    {
        // No argument, several arguments or an unknown name all print the table's names and exit
        // with 1.
        if (args.Length != 1 || !scenes.ContainsKey(args[0]))
        {
            Console.WriteLine("Unknown scene. Scenes: " + string.Join(", ", scenes.Keys));
            return 1;
        }
        Engine.Reset();
        scenes[args[0]]();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line.Trim());
        }
        return 0;
    }

    static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        if (words[0] == "keys")
        {
            // Replaces the whole held set; e.g. "keys x v" followed by "run 3" holds x and v in
            // all three frames.
            keys = words[1..];
        }
        else if (words[0] == "run" && words.Length == 2 && int.TryParse(words[1], out int frames))
        {
            // A zero or negative count parses but runs no frames.
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(keys);
            }
        }
        else if ((words[0] == "show" && words.Length is 2 or 3) || (words[0] == "call" && words.Length == 3))
        {
            Inspect(words);
        }
        else
        {
            Console.WriteLine("Unknown command: " + line);
        }
    }

    static void Inspect(string[] words)
    {
        // The name is tried first; the tag is used only when no object has that name.
        GameObject go = GameObject.Find(words[1]) ?? GameObject.FindWithTag(words[1]);
        if (go == null)
        {
            Console.WriteLine("No object named or tagged " + words[1]);
            return;
        }
        if (words.Length == 2)
        {
            Console.WriteLine(go.name + " position " + go.transform.position + " rotation " + go.transform.rotation.eulerAngles);
            return;
        }
        string[] parts = words[2].Split('.');
        // Matched by short type name; if several components match, the first one wins.
        Component component = go.components.Find(c => c.GetType().Name == parts[0]);
        if (component == null || parts.Length < 2)
        {
            Console.WriteLine(go.name + " has no component " + parts[0]);
            return;
        }
        Type type = component.GetType();
        if (words[0] == "call")
        {
            // Only a public method with no parameters is found; its return value is dropped and
            // nothing is printed on success.
            MethodInfo method = type.GetMethod(parts[1], Type.EmptyTypes);
            if (method == null)
            {
                Console.WriteLine(parts[0] + " has no method " + parts[1]);
                return;
            }
            method.Invoke(component, null);
            return;
        }
        object value = component;
        // Each member reads one level deeper, fields before properties, e.g. Comp.a.b reads a and
        // then b of that value; a null midway makes the next step report the path as missing.
        foreach (string member in parts[1..])
        {
            FieldInfo field = value?.GetType().GetField(member);
            PropertyInfo property = value?.GetType().GetProperty(member);
            if (field == null && property == null)
            {
                Console.WriteLine(parts[0] + " has no member " + words[2].Substring(parts[0].Length + 1));
                return;
            }
            value = field != null ? field.GetValue(value) : property.GetValue(value);
        }
        Console.WriteLine(go.name + " " + words[2] + " = " + Format(value));
    }

    static string Format(object value)
    {
        if (value is UnityEngine.Object obj)
        {
            return obj == null ? "null" : obj.name;
        }
        if (value is Quaternion q)
        {
            return q.eulerAngles.ToString();
        }
        // Strings are excluded because they are themselves enumerable; other collections print as
        // [a, b], with each item formatted recursively.
        if (value is IEnumerable items && !(value is string))
        {
            var texts = new List<string>();
            foreach (object item in items)
            {
                texts.Add(Format(item));
            }
            return "[" + string.Join(", ", texts) + "]";
        }
        return value == null ? "null" : value.ToString();
    }
}
