/*
 * On Start, adds the Fuel type to the Item on the same object.
 */
using UnityEngine;

public class Fuel : MonoBehaviour
{
    public int value;

    void Start()
    {
        GetComponent<Item>().AddItemType(ItemType.Fuel);
    }

    void Update()
    {
        
    }
}
