/*
 * Drives the game's scripts from the console: it reads startup options, loads a scene, then runs
 * one typed command per line and saves the preferences when the loop ends. Command turns each line
 * into simulated input, a wait, a printout of objects or, by default, a method call through Call
 * and Argument. Each input command is followed by one frame. An error on one line is printed and
 * the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for the game's scripts. It loads a scene, runs frames, and turns each
/// typed line into the input or the button call that a player's tap makes.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string level = "level";
        // Options come in name/value pairs, and a trailing name with no value is ignored. With no
        // --level, the scene named "level" loads.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
                PlayerPrefs.Open(args[i + 1]);
            else if (args[i] == "--level")
                level = args[i + 1];
        }
        Scenes.Register();
        Application.LoadLevel(level);
        // One frame runs before the first command, so the loaded scene has been updated once
        // before any input.
        EngineLoop.Frame(EngineLoop.FrameTime);
        string line;
        // The loop stops when a script sets EngineLoop.quit, when input ends, or on a line that
        // reads "quit" after trimming.
        while (!EngineLoop.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps an exception from the called method in
                // TargetInvocationException, so the inner message is the one shown.
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
        }
        PlayerPrefs.Save();
    }

    static void Command(string[] words)
    {
        if (words.Length == 0)
            return;
        // key, touch, release and pinch break out to the single frame at the end; wait, scroll,
        // show and method calls return without it.
        switch (words[0])
        {
            case "wait":
                EngineLoop.Run(Number(words[1]));
                return;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "touch":
                Input.Press(Number(words[1]), Number(words[2]));
                break;
            case "release":
                Input.Release();
                break;
            case "scroll":
                // Each whole step scrolls 0.1 in the count's sign and runs its own frame. "scroll
                // -3" gives three scrolls of -0.1 over three frames, and "scroll 0.5" truncates to
                // no steps.
                for (int i = (int)Math.Abs(Number(words[1])); i > 0; i--)
                {
                    Input.Scroll(Math.Sign(Number(words[1])) * 0.1f);
                    EngineLoop.Frame(EngineLoop.FrameTime);
                }
                return;
            case "pinch":
                float from = Number(words[1]), to = Number(words[2]);
                // "pinch 10 30" sets a default touch and a second one at (30,0) with delta (20,0).
                Input.SetTouches(new Touch(), new Touch { position = new Vector2(to, 0), deltaPosition = new Vector2(to - from, 0) });
                break;
            case "show":
                string name = string.Join(" ", words.Skip(1));
                foreach (GameObject gameObject in EngineLoop.objects.Where(o => o.name == name).ToList())
                    Show(gameObject, string.Empty);
                return;
            default:
                Call(words);
                return;
        }
        EngineLoop.Frame(EngineLoop.FrameTime);
    }

    /// <summary>
    /// Invariant culture parses "0.5" the same under any locale; a malformed word throws, and Main
    /// prints it.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>OBJECT METHOD [ARGS]: calls a public method of a script on that active object, as a button does.</summary>
    static void Call(string[] words)
    {
        // Tries prefixes from all but the last word down to one word and keeps the longest that
        // GameObject.Find resolves. For "Panel_HF take_money 0", "Panel_HF take_money" fails and
        // "Panel_HF" matches, so split is 1; FirstOrDefault gives 0 when no prefix matches.
        int split = Enumerable.Range(1, words.Length - 1).Reverse().FirstOrDefault(n => GameObject.Find(string.Join(" ", words.Take(n))) != null);
        if (split == 0 || split == words.Length)
        {
            Console.WriteLine(split == 0 ? "No active object: " + words[0] : "No method given");
            return;
        }
        GameObject target = GameObject.Find(string.Join(" ", words.Take(split)));
        string[] args = words.Skip(split + 1).ToArray();
        // Takes the first method, across the object's MonoBehaviours in component order, whose
        // name and parameter count both match.
        var call = target.components.OfType<MonoBehaviour>()
            .SelectMany(c => c.GetType().GetMethods().Where(m => m.Name == words[split] && m.GetParameters().Length == args.Length).Select(m => (c, m)))
            .FirstOrDefault();
        if (call.m == null)
        {
            Console.WriteLine(target.name + " has no method " + words[split] + " taking " + args.Length + " argument(s)");
            return;
        }
        // Words are converted in parameter order, so "0" becomes the int that take_money expects.
        object[] values = call.m.GetParameters().Select((p, i) => Argument(args[i], p.ParameterType)).ToArray();
        object result = call.m.Invoke(call.c, values);
        if (call.m.ReturnType != typeof(void))
            Console.WriteLine("-> " + result);
    }

    /// <summary>An argument naming an object passes its component of the parameter's type.</summary>
    static object Argument(string word, Type type)
    {
        // Gives the first component of the parameter's type on any object with exactly that name,
        // or null when none exists.
        if (typeof(Component).IsAssignableFrom(type))
            return EngineLoop.objects.Where(o => o.name == word).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        if (type.IsEnum)
            return Enum.Parse(type, word);
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    /// <summary>One line an object: its state and what its widgets and sound show, then its children.</summary>
    static void Show(GameObject gameObject, string indent)
    {
        Transform transform = gameObject.transform;
        List<string> parts = new List<string>
        {
            indent + gameObject.name, gameObject.activeSelf ? "active" : "inactive",
            "scale " + transform.localScale, "position " + transform.localPosition, "forward " + transform.forward,
        };
        foreach (Component component in gameObject.components)
        {
            if (component is UILabel label)
                parts.Add("label \"" + label.text + "\"");
            else if (component is UISprite sprite)
                parts.Add("sprite " + sprite.spriteName + " " + sprite.color);
            else if (component is UISlider slider)
                parts.Add("slider " + slider.value.ToString("F2", CultureInfo.InvariantCulture));
            else if (component is Camera camera)
                parts.Add("field of view " + camera.fieldOfView.ToString(CultureInfo.InvariantCulture));
            else if (component is AudioSource audio)
                parts.Add("volume " + audio.volume.ToString("F3", CultureInfo.InvariantCulture) + (audio.isPlaying ? " playing" : string.Empty));
        }
        // Children follow on their own lines, two spaces deeper.
        Console.WriteLine(string.Join(" | ", parts));
        foreach (Transform child in transform.children)
            Show(child.gameObject, indent + "  ");
    }
}
