/// <summary>
/// Categories an item's itemTypes collection can hold; FindFirstItemByType searches by one.
/// </summary>
public enum ItemType
{
    Food,
    Cookable,
    Fuel,
    Armor,
    Boots,
    Special
}
