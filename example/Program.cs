// The host's part of the game, which Unity plays on a device: builds the scene, runs one frame so
// that Awake and Start have run, then reads commands from standard input (see README.md). It ends
// at the end of its input or when Application.Quit is called.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SellaVan;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Length of one simulated frame in seconds. The wait command turns seconds into a number of
    /// frames of this length, so waiting 0.5 seconds runs 30 steps.
    /// </summary>
    const float Frame = 1f / 60;
    /// <summary>
    /// Set by the Application.quitting handler. The read loop checks it, and so does each frame of
    /// a wait, so a quit ends the current wait as well as the input.
    /// </summary>
    static bool quit;

    static void Main(string[] args)
    {
        Application.quitting += () => quit = true;
        Scene.Build(args.Contains("--popup-in-scene"));
        Engine.Step(Frame);
        string line;
        // Stops when ReadLine returns null at the end of input or once quit is set, even if lines
        // remain.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "")
                continue;
            // Echoes each non-blank command before its output, so the console reads as a
            // transcript.
            Console.WriteLine("> " + line);
            try
            {
                // Empty entries are dropped, so extra spaces between words don't matter. The raw
                // line goes along too, because popup needs its text with the spaces kept.
                Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), line);
            }
            catch (Exception e)
            {
                // As Unity does, an exception is logged and the game goes on.
                Console.WriteLine("Error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string[] words, string line)
    {
        // words[0] always exists because blank lines are skipped. A command missing its argument
        // throws an index error, which Main prints as an Error line.
        switch (words[0])
        {
            case "click":
                Click(words[1]);
                break;
            case "key":
                // The key name is matched ignoring case, so "key escape" works. The key is down
                // only during the next Step, so a wait is needed before its effect shows.
                Input.Press(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "wait":
                // Rounds to the nearest frame count: 1 second gives 60 steps, and 0.001 rounds to
                // 0 steps. The invariant culture makes "0.5" parse the same under any locale.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame); i > 0 && !quit; i--)
                    Engine.Step(Frame);
                break;
            case "show":
                Show(Find(words[1]), "");
                break;
            case "call":
                Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                break;
            case "popup":
                // Takes the text after "popup" and splits it at '|'. For example, "popup Hi |
                // Sure?" gives the title "Hi" and the content "Sure?"; without a bar the content
                // is empty.
                string[] texts = line.Substring(line.IndexOf("popup") + 5).Split('|');
                string title = texts[0].Trim();
                GeneralPopup.Instance.ShowPopup(title, texts.Length > 1 ? texts[1].Trim() : "",
                    () => Console.WriteLine("popup \"" + title + "\": positive callback"),
                    () => Console.WriteLine("popup \"" + title + "\": negative callback"));
                break;
            default:
                Console.WriteLine("unknown command " + words[0] + ": use click, key, wait, show, call or popup");
                break;
        }
    }

    static GameObject Find(string name)
    {
        // Throws for an unknown name, which Main reports instead of acting on null.
        return Engine.Find(name) ?? throw new ArgumentException("no object named " + name);
    }

    /// <summary>
    /// Taps the object's button as the event system would: only when it is active and interactable.
    /// </summary>
    static void Click(string name)
    {
        GameObject target = Find(name);
        Button button = target.GetComponent<Button>();
        if (button == null)
            Console.WriteLine(name + " has no button");
        else if (!target.activeInHierarchy)
            Console.WriteLine(name + " is not active");
        else if (!button.interactable)
            Console.WriteLine(name + " is not interactable");
        else
            button.onClick.Invoke();
    }

    static void Call(GameObject target, string methodName, string[] args)
    {
        // Components are searched in the order they were added, and the first method matching both
        // name and argument count is used.
        foreach (Component component in Engine.Components(target))
        {
            MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method != null)
            {
                // Each word is converted to its parameter's type with the invariant culture, so
                // "0.5" becomes a float. A word that can't be converted throws. An exception
                // inside the method arrives wrapped in TargetInvocationException, which Main
                // unwraps.
                method.Invoke(component, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                return;
            }
        }
        Console.WriteLine("no public method " + methodName + " with " + args.Length + " arguments on " + target.name);
    }

    /// <summary>
    /// One line for the object, then its children indented: what a person would see of each.
    /// </summary>
    static void Show(GameObject target, string indent)
    {
        RectTransform transform = target.transform;
        var seen = new List<string>
        {
            target.activeInHierarchy ? "active" : "inactive",
            "scale " + new Vector2(transform.localScale.x, transform.localScale.y),
            "position " + transform.anchoredPosition,
            "angle " + transform.eulerAngles.z.ToString("0.###", CultureInfo.InvariantCulture)
        };
        Image image = target.GetComponent<Image>();
        Text text = target.GetComponent<Text>();
        Button button = target.GetComponent<Button>();
        if (image != null || text != null)
            seen.Add("alpha " + (image != null ? image.color.a : text.color.a).ToString("0.####", CultureInfo.InvariantCulture));
        if (image?.sprite != null)
            seen.Add("sprite " + image.sprite.name);
        if (text != null)
            seen.Add("text \"" + text.text + "\"");
        if (button != null)
            seen.Add((button.interactable ? "interactable" : "not interactable") + ", colour " + button.colors.normalColor);
        Console.WriteLine(indent + target.name + ": " + string.Join(", ", seen));
        // Recurses into every child, inactive ones included, adding two spaces of indent per
        // level.
        foreach (GameObject child in Engine.Children(target))
            Show(child, indent + "  ");
    }
}
