/*
 * Applies the saved resolution and fullscreen setting on load. ChangeResolution also writes them
 * back to GamePrefs.
 */
using UnityEngine;

public class GameInit : MonoBehaviour
{
    void Awake()
    {
        Vector2Int resolution = GamePrefs.GameResolution;
        bool fullscreen = GamePrefs.Fullscreen;

        GameSettings.ChangeResolution(resolution.x, resolution.y, fullscreen);
    }
}
