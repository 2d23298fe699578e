/*
 * Drives the game from text: it loads the main scene, runs a frame and prints the screen, then
 * turns each input line into input changes and frames until input ends or a line reads quit.
 * Number and Press throw FormatException on bad words, which Main catches to print the message and
 * skip the redraw. Path names UI objects the way Show prints them, and Find reads those names back
 * for the ui command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The example host: loads the main scene, reads commands from standard input, runs frames and prints what the screen shows.
static class Play
{
    static void Main()
    {
        MainScene.Load();
        Engine.Frame();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // A blank line has no words and is skipped with no echo and no frame.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            string rest = string.Join(" ", words.Skip(1));
            try
            {
                switch (words[0])
                {
                    // The game sees the key down for this one frame only; hold and release spread
                    // a press over several commands.
                    case "key": Press(rest, true); Engine.Frame(); Press(rest, false); break;
                    case "hold": Press(rest, true); Engine.Frame(); break;
                    case "release": Press(rest, false); Engine.Frame(); break;
                    case "click": Input.SetMouseButton(0, true); Engine.Frame(); Input.SetMouseButton(0, false); break;
                    case "mouse": Input.SetMousePosition(new Vector3(Number(words, 1), Number(words, 2), 0)); Engine.Frame(); break;
                    case "scroll": Input.SetScroll(Number(words, 1)); Engine.Frame(); break;
                    // Every word between the command and the last one is the axis name: "axis
                    // Mouse X 5" sets "Mouse X" to 5.
                    case "axis": Input.SetAxis(string.Join(" ", words.Skip(1).SkipLast(1)), Number(words, words.Length - 1)); Engine.Frame(); break;
                    // Find's null becomes a FormatException so the catch below reports it.
                    case "ui": Engine.Click(Find(rest) ?? throw new FormatException("no active object at " + rest)); Engine.Frame(); break;
                    case "wait": Engine.Run(Number(words, 1)); break;
                    // continue skips the extra frame and redraw, as a failed command does.
                    default: Console.WriteLine("unknown command"); continue;
                }
            }
            catch (FormatException e)
            {
                Console.WriteLine(e.Message);
                continue;
            }
            // one more frame, as a player sees the screen a frame after acting: a panel that opened shows its contents
            Engine.Frame();
            Show();
        }
    }

    static float Number(string[] words, int i)
    {
        // Index 0 is the command itself; the invariant culture reads "0.5" the same under any
        // locale.
        if (i < 1 || i >= words.Length || !float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float n))
            throw new FormatException(words[0] + ": a number is missing or wrong");
        return n;
    }

    static void Press(string key, bool down)
    {
        // Mouse0 goes to mouse button 0, so "key Mouse0" acts like click.
        if (key == "Mouse0")
            Input.SetMouseButton(0, down);
        else
            Input.SetKey(Enum.TryParse(key, out KeyCode code) ? code : throw new FormatException("no key named " + key), down);
    }

    static void Show()
    {
        // Only enabled texts with text and images with a sprite are printed.
        foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
            Console.WriteLine("  " + Path(text.transform) + ": " + text.text);
        foreach (var text in Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
            Console.WriteLine("  " + Path(text.transform) + ": " + text.text);
        foreach (var image in Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.sprite))
            Console.WriteLine("  " + Path(image.transform) + ": [" + image.sprite.name + "]");
        foreach (var player in Object.FindObjectsOfType<Player>())
            Console.WriteLine("  " + player.name + " at " + Ground(player.transform) + ", facing " + player.transform.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture) + "°, seen by " + (Camera.main ? Camera.main.name : "no camera"));
        foreach (var zombie in Object.FindObjectsOfType<Zombie>().Where(z => z.IsAlive()))
            Console.WriteLine("  " + zombie.name + " at " + Ground(zombie.transform));
    }

    static string Ground(Transform t)
    {
        // The third section takes negatives that round to zero: -0.04 prints 0.0, not -0.0, while
        // -1.26 prints -1.3.
        return string.Format(CultureInfo.InvariantCulture, "({0:0.0;-0.0;0.0}, {1:0.0;-0.0;0.0})", t.position.x, t.position.z);
    }

    // Same-named siblings are told apart by "#N" after the name, from the second one on.
    static string Path(Transform t)
    {
        // This is the position among same-named siblings plus one, so two roots named Tree print
        // as Tree and Tree#2.
        int n = Children(t.parent).Where(s => s.name == t.name).ToList().IndexOf(t) + 1;
        string name = n > 1 ? t.name + "#" + n : t.name;
        return t.parent ? Path(t.parent) + "/" + name : name;
    }

    // A transform's children, or the scene's active roots for none.
    static IEnumerable<Transform> Children(Transform parent)
    {
        return parent ? Enumerable.Range(0, parent.childCount).Select(parent.GetChild) : Object.FindObjectsOfType<Transform>().Where(r => !r.parent);
    }

    // The active object at a path as Path prints it.
    static GameObject Find(string path)
    {
        Transform found = null;
        foreach (var part in path.Split('/'))
        {
            var name = part.Split('#');
            // An unreadable number after # means the first match, so "Tree#x" picks Tree; 0 or a
            // number past the matches gives null.
            int n = name.Length > 1 && int.TryParse(name[1], out int i) ? i : 1;
            var matches = Children(found).Where(s => s.name == name[0]).ToList();
            if (n < 1 || n > matches.Count)
                return null;
            found = matches[n - 1];
        }
        // A matched but inactive object gives null, so ui reports it as missing.
        return found && found.gameObject.activeInHierarchy ? found.gameObject : null;
    }
}
