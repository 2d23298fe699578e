/*
 * Runs a campfire each frame. The fuel part burns down and refills from fuel items, and the
 * cooking part advances while fuel remains, turning cookable items into their results. Particles
 * and light scale with the fuel percentage. Awake points the three containers at the shared
 * campfire UI's slot holders and links cooking to fuel, and Update depends on that wiring.
 * Interacting opens or closes the UI, the player's inventory and the containers together, but only
 * while the item cannot be picked up.
 */
using UnityEngine;

[RequireComponent(typeof(InteractiveObject), typeof(PlaceableItem))]
public class Campfire : MonoBehaviour
{
    [Header("Campfire")]
    [Space(10)]
    // zasięg światła zmienia się wg. % paliwa
    public float minLightRange = 1;
    public float maxLightRange = 2;

    public ParticleSystem fireParticles;
    public Light fireLight;

    [Space(10)]
    public ItemsContainer containerToCook;
    public ItemsContainer containerCooked;
    public ItemsContainer containerFuelToAdd;

    public CampfireFuel campfireFuel;
    public CampfireCooking campfireCooking;

    CampfireUI campfireUI;

    bool isOpen;

    LerpParticle lerpParticle;

    InteractiveObject interactiveObject;
    Item item;

    public void OnInteractWhenPlaced(Player player)
    {
        if(!item.canPickUp)
            OpenCampfire(player, !isOpen);
    }

    public void OnCancelInteract(Player player)
    {
        if(!item.canPickUp)
            OpenCampfire(player, false);
    }

    private void Awake()
    {
        item = GetComponent<Item>();
        interactiveObject = GetComponent<InteractiveObject>();
        interactiveObject.OnCancelInteractEvent += OnCancelInteract;
        GetComponent<PlaceableItem>().OnInteractWhenPlacedEvent += OnInteractWhenPlaced;

        // Every campfire reads the same campfireUI from GameSystem, so each instance points its
        // containers at those shared slot holders.
        campfireUI = GameSystem.instance.campfireUI;

        containerToCook.itemSlotsHolder = campfireUI.slotsHolderToCook;
        containerCooked.itemSlotsHolder = campfireUI.slotsHolderCooked;
        containerFuelToAdd.itemSlotsHolder = campfireUI.slotsHolderFuelToAdd;

        lerpParticle = new LerpParticle(fireParticles);

        campfireFuel.campfireUI = campfireUI;

        campfireCooking.campfireUI = campfireUI;
        campfireCooking.campfireFuel = campfireFuel;
    }

    public void Update()
    {
        // Fuel updates before cooking, so the cooking check sees this frame's fuel level.
        campfireFuel.UpdateFuel(isOpen);
        campfireCooking.UpdateCooking(isOpen);

        lerpParticle.Lerp(campfireFuel.FuelPercentage());

        float lightRange = campfireFuel.FuelExists() ? Mathf.Lerp(minLightRange, maxLightRange, campfireFuel.FuelPercentage()) : 0;

        fireLight.range = lightRange;

        if (isOpen)
        {
            campfireFuel.SetFuelValueText();
        }
    }

    void OpenCampfire(Player player, bool open)
    {
        if(open)
        {
            campfireFuel.SetFuelValueText();
        }

        campfireUI.gameObject.SetActive(open);
        GameSystem.instance.OpenPlayerInventory(open);
        containerCooked.OpenContainer(open);
        containerToCook.OpenContainer(open);
        containerFuelToAdd.OpenContainer(open);
        interactiveObject.IsInteracting = open;
        isOpen = open;
    }
}

[System.Serializable]
public class CampfireFuel
{
    [Header("CampfireFuel")]
    [Range(1, 999)]
    public int fuelMax = 10;
    public float fuelConsumeTime = 1;

    float fuel = 0;

    public ItemsContainer containerFuelToAdd;

    [HideInInspector]
    public CampfireUI campfireUI;
    Item selectedFuelItem;
    int selectedFuelItemIndex;

    public void UpdateFuel(bool campfireIsOpen)
    {
        // One unit burns per fuelConsumeTime seconds; with fuelConsumeTime 1 and 0.5 s elapsed,
        // 0.5 is removed.
        fuel -= Time.deltaTime / fuelConsumeTime;

        if (fuel < 0)
            fuel = 0;

        if (fuel < fuelMax)
        {
            ConsumeFuelItem(campfireIsOpen);
        }
    }

    void ConsumeFuelItem(bool campfireIsOpen)
    {
        // The search runs again when nothing is cached or the slot at the cached index now holds a
        // different item.
        if(!selectedFuelItem ||
                containerFuelToAdd.items[selectedFuelItemIndex] != selectedFuelItem)
        {
            selectedFuelItem = containerFuelToAdd.FindFirstItemByType(ItemType.Fuel, out selectedFuelItemIndex);
        }

        if (selectedFuelItem)
        {
            var fuelItemComponent = selectedFuelItem.GetComponent<Fuel>();

            // An item burns if its value fits in the free space, or whenever fuel is below half,
            // in which case the excess is cut at fuelMax. For example, with fuelMax 10, fuel 7 and
            // value 5, the item waits; at fuel 4 it burns and fuel caps at 10.
            if (fuelItemComponent.value <= fuelMax - fuel || FuelPercentage() < 0.5f)
            {
                fuel += fuelItemComponent.value;
                if (fuel > fuelMax) fuel = fuelMax;

                selectedFuelItem.DecreaseItemCount();

                // The slot display is refreshed only while the UI is open.
                if (campfireIsOpen)
                    containerFuelToAdd.UpdateItemSlot(selectedFuelItemIndex);
            }
        }
    }

    public float FuelPercentage()
    {
        if (fuel == 0)
            return 0;

        // Fuel is kept between 0 and fuelMax, so this stays within 0 to 1.
        return fuel / fuelMax;
    }

    public void SetFuelValueText()
    {
        // Rounding up shows any leftover fraction as 1, so 0.2 fuel displays as 1.
        campfireUI.SetFuelValueText(Mathf.CeilToInt(fuel), fuelMax);
    }

    public bool FuelExists()
    {
        return fuel > 0;
    }
}

[System.Serializable]
public class CampfireCooking
{
    public ItemsContainer containerToCook;
    public ItemsContainer containerCooked;

    [HideInInspector]
    public CampfireUI campfireUI;

    public CampfireFuel campfireFuel;

    Item selectedCookableItem;
    Cookable selectedCookable;
    int selectedCookableItemIndex;

    float currentCookTime = 0;
    float cookTime;

    public void UpdateCooking(bool campfireIsOpen)
    {
        if (campfireFuel.FuelExists())
        {
            // The timer only advances while fuel remains, so cooking pauses when the fire is out.
            currentCookTime += Time.deltaTime;
        }

        ProcessCooking(campfireIsOpen);
    }

    void ProcessCooking(bool campfireIsOpen)
    {
        if (SelectedItemExists())
        {
            if (currentCookTime > cookTime)
            {
                if (MoveCookedItem(campfireIsOpen))
                {
                    // Subtracting keeps the overshoot for the next unit. If the cooked container
                    // is full, time keeps piling up, so later units can finish back to back.
                    currentCookTime -= cookTime;
                }
            }
        }
        else
        {
            selectedCookableItem = containerToCook.FindFirstItemByType(
                ItemType.Cookable, out selectedCookableItemIndex);

            if(selectedCookableItem)
            {
                selectedCookable = selectedCookableItem.GetComponent<Cookable>();
                // Selecting a new item resets the timer, which discards time that passed while
                // nothing was cooking.
                currentCookTime = 0;
                cookTime = selectedCookable.cookTime;
            }
        }
    }

    bool MoveCookedItem(bool campFireIsOpen)
    {
        // Checks there is room for one unit of the result, using its Id and stack limit, before
        // creating it.
        if (containerCooked.CanAddItem(
                    selectedCookable.cookResult.Id,
                    selectedCookable.cookResult.ItemCountMax,
                    1))
        {
            var createdItem = GameObject.Instantiate(selectedCookable.cookResult);
            containerCooked.AddItem(createdItem, campFireIsOpen);
            containerToCook.DecreaseSelectedItemCount(selectedCookableItemIndex, campFireIsOpen);

            return true;
        }
        return false;
    }

    bool SelectedItemExists()
    {
        // The slot is compared against the cached item every frame, so any change there makes
        // ProcessCooking search for a new item.
        return selectedCookableItem &&
            containerToCook.items[selectedCookableItemIndex] == selectedCookableItem;
    }
}
