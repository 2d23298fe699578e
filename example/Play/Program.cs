using System;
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
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            string rest = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "key": Press(rest, true); Engine.Frame(); Press(rest, false); break;
                case "hold": Press(rest, true); Engine.Frame(); break;
                case "release": Press(rest, false); Engine.Frame(); break;
                case "click": Input.SetMouseButton(0, true); Engine.Frame(); Input.SetMouseButton(0, false); break;
                case "mouse": Input.SetMousePosition(new Vector3(Number(words[1]), Number(words[2]), 0)); Engine.Frame(); break;
                case "scroll": Input.SetScroll(Number(words[1])); Engine.Frame(); break;
                case "axis": Input.SetAxis(string.Join(" ", words.Skip(1).SkipLast(1)), Number(words.Last())); Engine.Frame(); break;
                case "ui": Engine.Click(GameObject.Find(rest)); Engine.Frame(); break;
                case "wait": Engine.Run(Number(words[1])); break;
                default: Console.WriteLine("unknown command"); continue;
            }
            Show();
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Press(string key, bool down)
    {
        if (key == "Mouse0")
            Input.SetMouseButton(0, down);
        else
            Input.SetKey(Enum.Parse<KeyCode>(key), down);
    }

    static void Show()
    {
        foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
            Console.WriteLine("  " + Path(text.transform) + ": " + text.text);
        foreach (var text in Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
            Console.WriteLine("  " + Path(text.transform) + ": " + text.text);
        foreach (var image in Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.sprite))
            Console.WriteLine("  " + Path(image.transform) + ": [" + image.sprite.name + "]");
    }

    static string Path(Transform t)
    {
        return t.parent ? Path(t.parent) + "/" + t.name : t.name;
    }
}
