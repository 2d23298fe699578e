/*
 * Reads and writes the player's class, resolution and fullscreen flag in PlayerPrefs, defaulting
 * to 0, 1920×1080 and not fullscreen; each setter saves at once.
 */
using UnityEngine;

public static class GamePrefs
{
    // 0 sword, 1 bow, 2 sword and more hp
    public static int PlayerClass
    {
        get { return PlayerPrefs.GetInt("PlayerClass", 0); }
        set { SetInt("PlayerClass", value); }
    }

    public static Vector2Int GameResolution
    {
        get { return new Vector2Int(PlayerPrefs.GetInt("ResolutionWidth", 1920), PlayerPrefs.GetInt("ResolutionHeight", 1080)); }
        set
        {
            // Width is only set here; the SetInt for height then saves both.
            PlayerPrefs.SetInt("ResolutionWidth", value.x);
            SetInt("ResolutionHeight", value.y);
        }
    }

    public static bool Fullscreen
    {
        get { return PlayerPrefs.GetInt("Fullscreen", 0) == 1; }
        set { SetInt("Fullscreen", value ? 1 : 0); }
    }

    static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
