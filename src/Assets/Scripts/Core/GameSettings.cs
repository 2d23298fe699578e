/*
 * Sets the screen resolution from the inspector values on Awake.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    public Vector2Int resolution = new Vector2Int(1920, 1080);
    public bool fullscreen;

    void Awake()
    {
        Screen.SetResolution(resolution.x, resolution.y, fullscreen);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Applies the resolution and stores it in GamePrefs, so GameInit restores it on the next
    /// start.
    /// </summary>
    public static void ChangeResolution(int w, int h, bool setToFullscreen)
    {
        Screen.SetResolution(w, h, setToFullscreen);

        GamePrefs.GameResolution = new Vector2Int(w, h);
        GamePrefs.Fullscreen = setToFullscreen;
    }
}
