// Stand-in for the Unity engine (not Unity's code): player prefs in a text file, and looks that draw nothing.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;
        static Dictionary<string, string> P => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Where(l => l.Contains('=')).ToDictionary(l => l[..l.IndexOf('=')], l => l[(l.IndexOf('=') + 1)..])
            : new Dictionary<string, string>();
        static CultureInfo Inv => CultureInfo.InvariantCulture;

        public static int GetInt(string k, int d = 0) => P.TryGetValue(k, out var s) && int.TryParse(s, NumberStyles.Integer, Inv, out var v) ? v : d;
        /// <summary>
        /// Writes the file on every call here; Unity keeps changes in memory until Save or
        /// quitting.
        /// </summary>
        public static void SetInt(string k, int v) { P[k] = v.ToString(Inv); Save(); }
        public static void Save() => File.WriteAllLines(FileName, P.Select(e => e.Key + "=" + e.Value));
    }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Renderer : Component { public bool enabled = true; }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class Light : Behaviour { public float range = 10; }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
        public MainModule main => new MainModule { ps = this };
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float startSizeMultiplier { get => ps.startSize; set => ps.startSize = value; }
        }
    }
}
