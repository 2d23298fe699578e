/*
 * Keeps a single shared instance: the first one to wake becomes instance, later copies destroy
 * their object, and instance is cleared on destroy.
 */
using UnityEngine;

public class ItemsDatabase : MonoBehaviour
{
    public static ItemsDatabase instance;

    public Item[] items;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
}
