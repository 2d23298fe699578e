/*
 * An asset listing the material item amounts a recipe needs and the single item amount it
 * produces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "New Item Recipe", menuName = "CraftingRecipe")]
public class CraftingRecipe : ScriptableObject
{
    [SerializeField]
    public List<ItemAmount> materials;
    public ItemAmount result;

    public void OnValidate()
    {
        
    }
}
