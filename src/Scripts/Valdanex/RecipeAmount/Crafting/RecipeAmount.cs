/*
 * Pairs an item with a count that the Inspector limits to 1-99.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemAmount
{
    public Item itemInfo;

    [Range(1, 99)]
    public int amount = 1;
}
