/*
 * Shows one crafting recipe in the UI and crafts it on click. SetCraftingRecipe fills in the
 * result's name, icon and amount, and builds one material panel per required material.
 * OnClickCraft asks those panels whether enough of each material is present and checks for space
 * for the result. It then adds the result and removes the materials, working on the shared
 * inventory container fetched in Start. SetCraftingRecipe and Start must both have run before a
 * click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CraftingRecipePanel : MonoBehaviour
{
    ItemsContainer itemsContainer;
    CraftingRecipe craftingRecipe;
    Inventory inventory;

    public CraftingMaterialPanel materialPanelPrefab;

    // crafting result
    [Header("Result")]
    [Space(10)]

    public Text recipeResultName;
    public Image recipeResultImage;
    public Text recipeResultAmount;

    // required materials
    [Header("Materials")]
    [Space(10)]

    public GameObject materialsHolder;
    List<CraftingMaterialPanel> craftingMaterials;

    private void Awake()
    {
        // Created in Awake so the list exists before any SetCraftingRecipe call adds to it.
        craftingMaterials = new List<CraftingMaterialPanel>();
    }

    void Start()
    {
        itemsContainer = GameSystem.instance.inventoryContainer;
        inventory = itemsContainer.GetComponent<Inventory>();
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Only the first call takes effect and later calls return at once, so a panel never shows two
    /// recipes or duplicates its material panels.
    /// </summary>
    public void SetCraftingRecipe(CraftingRecipe cR)
    {
        if (craftingRecipe != null)
            return;

        craftingRecipe = cR;

        // set crafting result
        recipeResultName.text = craftingRecipe.result.itemInfo.name;
        recipeResultImage.sprite = craftingRecipe.result.itemInfo.Icon;
        recipeResultAmount.text = craftingRecipe.result.amount.ToString();

        // set required materials
        foreach(var material in craftingRecipe.materials)
        {
            var createdMaterial = Instantiate(materialPanelPrefab);
            // Passing false keeps the prefab's local layout values relative to the holder instead
            // of preserving its world position.
            createdMaterial.gameObject.transform.SetParent(materialsHolder.transform, false);
            createdMaterial.SetItem(material);

            craftingMaterials.Add(createdMaterial);
        }
    }

    public void OnClickCraft()
    {
        // if has required materials
        if(RequiredMaterials())
        {
            // if can add to inventory
            if(itemsContainer.CanAddItem(craftingRecipe.result.itemInfo.Id,
                craftingRecipe.result.itemInfo.ItemCountMax,
                craftingRecipe.result.amount))
            {
                // The count is set on a clone, so the recipe's own item asset keeps its value.
                var itemPrefab = Instantiate(craftingRecipe.result.itemInfo);
                itemPrefab.itemCount = craftingRecipe.result.amount;
                itemsContainer.AddItem(itemPrefab);

                // remove materials
                foreach (var material in craftingRecipe.materials)
                {
                    // Materials are taken only after the result was added, which happens only when
                    // both the material check and the space check passed.
                    itemsContainer.RemoveItem(material.itemInfo.Id, material.amount);
                }

                inventory.UpdateToolbarSlots();
            }
            else
            {
                Debug.Log("No space in inventry");
            }

        }
        else
        {
            Debug.Log("Not enough materials");
        }
    }

    /// <summary>
    /// Returns true when every material panel reports enough. With no materials the loop is skipped
    /// and crafting is allowed.
    /// </summary>
    bool RequiredMaterials()
    {
        foreach(var matPanel in craftingMaterials)
        {
            if (!matPanel.RequiredAmount())
                return false;
        }
        return true;
    }
}
