/*
 * Returns the object itself or its nearest ancestor with the given tag, or null if none up to the
 * root has it.
 */
using UnityEngine;

public static class Algorithm
{
    public static GameObject GetFirstParentWithTag(GameObject gameObject, string tag)
    {
        for (Transform t = gameObject.transform; t != null; t = t.parent)
        {
            if (t.gameObject.tag == tag)
                return t.gameObject;
        }
        return null;
    }
}
