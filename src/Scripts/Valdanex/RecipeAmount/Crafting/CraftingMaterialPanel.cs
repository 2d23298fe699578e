/*
 * Shows one crafting material as an icon with "owned/required" text refreshed every frame, and
 * reports whether the inventory holds enough of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftingMaterialPanel : MonoBehaviour
{
    public Text recipeMaterialAmountText;
    public Image recipeMaterialImage;

    ItemsContainer itemsContainer;
    ItemAmount materialInfo;
    bool haveRequiredAmount;
    string currentAmountText = "";

    void Start()
    {
        itemsContainer = GameSystem.instance.inventoryContainer;
    }

    void Update()
    {
        SetAmountText();
    }

    public void SetAmountText()
    {
        // SetItem must run before the first Update, because this reads materialInfo.
        var itemCount = itemsContainer.ItemCount(materialInfo.itemInfo.Id);
        string amountText = "";

        if (itemCount > 999)
        {
            amountText += "*" + "/";
        }
        else
        {
            amountText += itemCount + "/";
        }

        amountText += materialInfo.amount;

        // The text component is assigned only when the string changes.
        if (amountText != currentAmountText)
        {
            recipeMaterialAmountText.text = amountText;
        }
        currentAmountText = amountText;

		if (itemCount >= materialInfo.amount)
		{
            haveRequiredAmount = true;
		}
		else
		{
            haveRequiredAmount = false;
		}
	}

    public void SetItem(ItemAmount materialItem)
    {
        // Only the first material set is kept; later calls are ignored.
        if (materialInfo != null) return;
        materialInfo = materialItem;
        recipeMaterialAmountText.text = materialInfo.amount.ToString();
        recipeMaterialImage.sprite = materialInfo.itemInfo.Icon;
    }

    public bool RequiredAmount()
    {
        // Reflects the most recent SetAmountText call, so it may lag the inventory by one frame.
        return haveRequiredAmount;
    }
}
