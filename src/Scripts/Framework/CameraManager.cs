/*
 * Holds the list of camera perspectives, activates only the default one at start and cycles
 * through them with Ctrl+F2.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : SingletonMonobehaviour<CameraManager>
{
    public int defaultPerspectiveIndex = 0;
    public CameraPerspective SelectedPerspective { get; private set; }
    public List<CameraPerspective> cameraPerspectives = new List<CameraPerspective>();

    int currPerspective;

    void OnValidate()
    {
        // Editor-time check that keeps the default index inside the list; any out-of-range value
        // falls back to 0.
        if(defaultPerspectiveIndex < 0)
        {
            defaultPerspectiveIndex = 0;
            return;
        }
        
        if(defaultPerspectiveIndex >= cameraPerspectives.Count)
        {
            defaultPerspectiveIndex = 0;
        }
    }

    private void Awake()
    {
        currPerspective = defaultPerspectiveIndex;
        // Throws if the list is empty, so at least one perspective must be assigned.
        SelectedPerspective = cameraPerspectives[currPerspective];
    }

    void Start()
    {
        foreach (var perspective in cameraPerspectives)
        {
            if (perspective != SelectedPerspective)
            {
                // Perspectives are switched off in Start, after every Awake has run, so each one
                // has cached its offset first.
                perspective.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if(Input.GetKeyDown(KeyCode.F2))
            {
                SelectedPerspective.gameObject.SetActive(false);
                currPerspective++;
                // Wraps to the start. Example: with 3 perspectives, index 2 advances to 3 and
                // becomes 0.
                if(currPerspective >= cameraPerspectives.Count)
                {
                    currPerspective = 0;
                }
                SelectedPerspective = cameraPerspectives[currPerspective];
                SelectedPerspective.gameObject.SetActive(true);
            }
        }
    }
}
