// The console player: it does the Unity player's part. It builds the scene named (Menu by default),
// then runs the game a frame at a time from the commands read on standard input, one a line, until
// the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Commands are whitespace-separated words, and each command except pause, screen, tree and an
/// unknown word runs at least one frame of FrameTime seconds after acting; a wait that rounds to
/// zero frames runs none.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per frame; wait turns its seconds into a count of these, so 1 second is 50 frames.
    /// </summary>
    private const float FrameTime = 0.02f;
    /// <summary>
    /// Every swipe starts at this point, and its two numbers are added to it to get the end point.
    /// </summary>
    private static readonly Vector3 ScreenMiddle = new Vector3(540, 960, 0);

    public static void Main(string[] args)
    {
        // The name must be a key of the Scenes table, since Scenes.Build looks it up with the
        // dictionary indexer.
        string sceneName = args.Length > 0 ? args[0] : "Menu";
        Scenes.Register();
        // The music object and the named scene are built in one BuildScene action, music first.
        Engine.BuildScene(() =>
        {
            Scenes.Music();
            Scenes.Build(sceneName);
        });
        // One frame runs before any input is read, so the first command meets a scene that has
        // already been updated once.
        Engine.RunFrame(FrameTime);
        string line;
        // QuitRequested is checked before reading, so after a quit no further line is read; a null
        // from ReadLine means standard input has ended.
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops the empty words that repeated spaces would give, and a
            // blank line becomes an empty array, which Run ignores.
            Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    private static void Run(string[] words)
    {
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames, rounded to the nearest, e.g. "wait 0.5" gives 0.5 /
                // 0.02 = 25 frames; an exact half rounds to even, so "wait 0.01" gives 0.5 and
                // runs no frame. The number is read with a '.' decimal point whatever the
                // machine's culture.
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime);
                // A frame that requests quitting ends the wait early.
                for (int i = 0; i < frames && !Application.QuitRequested; i++)
                {
                    Engine.RunFrame(FrameTime);
                }
                break;
            case "key":
                // The word must be a KeyCode member name, matched case-sensitively, e.g. "key
                // Escape", which GameLife takes as the back button; the following frame is the one
                // that sees it.
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.RunFrame(FrameTime);
                break;
            case "swipe":
                // E.g. "swipe 0 300" ends at (540, 1260, 0), 300 units from the start along y.
                Vector3 end = ScreenMiddle + new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                // The swipe takes three frames, each with its own set of mouse flags: the first at
                // the start point, the last two at the end point.
                Input.SetMouse(true, true, false, ScreenMiddle);
                Engine.RunFrame(FrameTime);
                Input.SetMouse(false, true, false, end);
                Engine.RunFrame(FrameTime);
                Input.SetMouse(false, false, true, end);
                Engine.RunFrame(FrameTime);
                break;
            case "click":
                // Everything after the target is passed as the method's arguments, e.g. "click
                // Type.Method 3 on" gives two arguments.
                Click(words[1], words.Skip(2).ToArray());
                Engine.RunFrame(FrameTime);
                break;
            case "pause":
                // Any word other than "on" broadcasts false; no frame runs, so the change shows on
                // the next command that runs one.
                Engine.Broadcast("OnApplicationPause", words[1] == "on");
                break;
            case "screen":
                Screen();
                break;
            case "tree":
                Tree();
                break;
            default:
                // An unknown command only prints a message; reading goes on.
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Calls a public method on the active component of a type, as a UI button bound to it does.
    /// </summary>
    private static void Click(string target, string[] args)
    {
        // The target has the form "TypeName.MethodName", with the type's short name and no
        // namespace.
        string[] parts = target.Split('.');
        // Objects not active in the hierarchy are skipped; among the rest the first component, in
        // SceneObjects order and then component order, whose type name matches is used.
        Component component = Engine.SceneObjects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == parts[0]);
        // An overload is chosen by name and argument count alone, taking the first that GetMethods
        // lists; a missing component leaves method null as well.
        MethodInfo method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            Console.WriteLine("click: no active " + target);
            return;
        }
        // Enum parameters take a member name; every other parameter type is converted from the
        // word with the invariant culture, e.g. "3" to 3 for an int and "1.5" to 1.5 for a float.
        object[] values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
            ? Enum.Parse(p.ParameterType, args[i])
            : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, values);
    }

    /// <summary>
    /// Depth-first and pre-order: an object, then each child's whole subtree in child order, as the
    /// hierarchy window lists them.
    /// </summary>
    private static IEnumerable<Transform> Walk(Transform transform)
    {
        yield return transform;
        foreach (Transform child in transform)
        {
            foreach (Transform t in Walk(child))
            {
                yield return t;
            }
        }
    }

    private static IEnumerable<Transform> All()
    {
        // Only root objects start a walk, so each object appears once; ToList fixes the list of
        // roots before any walk runs.
        return Engine.SceneObjects.Where(o => o.transform.parent == null).ToList().SelectMany(o => Walk(o.transform));
    }

    private static string PathOf(Transform t)
    {
        // A slash-joined path from the root, e.g. "LevelContoller/PanelAction/Arrows/ArrowUp".
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }

    /// <summary>
    /// What the screen shows: the active texts and images, and the sounds.
    /// </summary>
    private static void Screen()
    {
        foreach (Transform t in All().Where(t => t.gameObject.activeInHierarchy))
        {
            Text text = t.GetComponent<Text>();
            // Disabled or empty texts are skipped; line breaks are printed as \n so each text
            // stays on one output line.
            if (text != null && text.enabled && text.text.Length > 0)
            {
                Console.WriteLine(PathOf(t) + ": " + text.text.Replace("\r", "").Replace("\n", "\\n"));
            }
            Image image = t.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null)
            {
                Console.WriteLine(PathOf(t) + ": [" + image.sprite.name + "]");
            }
            AudioSource source = t.GetComponent<AudioSource>();
            if (source != null && source.isPlaying && source.clip != null)
            {
                Console.WriteLine("playing: " + source.clip.name);
            }
        }
        // These are listed after the objects, whether or not any object still shows a playing
        // source.
        foreach (string sound in AudioSource.TakePlayed())
        {
            Console.WriteLine("sound: " + sound);
        }
    }

    /// <summary>
    /// Every object, as the editor's hierarchy shows it.
    /// </summary>
    private static void Tree()
    {
        foreach (Transform t in All())
        {
            Animator animator = t.GetComponent<Animator>();
            // Unlike Screen, every object is listed, and the active word reflects the object's own
            // flag, not its parents'.
            Console.WriteLine(PathOf(t) + (t.gameObject.activeSelf ? " active " : " inactive ") + t.localPosition
                + (animator != null && animator.Playing != null ? " " + animator.Playing : ""));
        }
    }
}
