/*
 * Checks the limits behind the scenarios: stack caps, crafting refusals, equipment slot filters,
 * tool-type damage, healing caps, single death events and wave timing. Each test calls Game.Load
 * first, then builds its state with pickups, gifts and direct damage before checking counts,
 * icons, log text or scene objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The rules and error paths the jobs rest on.
public class RuleTests
{
    [Fact]
    public void ItemsStackUpToTheirMaximumAndAreRemovedAcrossStacks()
    {
        Game.Load();
        Game.Key(KeyCode.E);
        // E picked up one wood, so 10 more fill slot 1 to its cap of 10 and spill 1 into slot 2.
        // Three more bring that stack to 4, for 14 in all.
        Game.Give("Wood", 10);
        Assert.Equal(10, Game.Inventory.items[1].itemCount);
        Assert.Equal(1, Game.Inventory.items[2].itemCount);
        Game.Give("Wood", 3);
        Assert.Equal(4, Game.Inventory.items[2].itemCount);

        // Removing 11 of id 4 empties the full first stack and takes 1 from the second, leaving 14
        // - 11 = 3.
        Game.Inventory.RemoveItem(4, 11);
        Game.Key(KeyCode.I);
        Assert.Null(Game.Inventory.items[1]);
        Assert.Equal(3, Game.Inventory.ItemCount(4));
        Assert.Equal("3", Game.Text("Canvas/Inventory/Slots/Slot2/Count"));
    }

    [Fact]
    public void CraftingRefusesWithoutMaterialsOrRoom()
    {
        Game.Load();
        Game.Key(KeyCode.E);
        Game.Key(KeyCode.C);
        Engine.Frame();
        const string craft = "Canvas/Crafting/Panel/Recipes/RecipePanel(Clone)/Craft";
        // With one wood against a need of 3, the craft is refused with a log message and nothing
        // is spent.
        Assert.Contains("Not enough materials", Game.Log(() => Game.Ui(craft)));
        Assert.Equal(1, Game.Inventory.ItemCount(4));

        Game.Give("Wood", 8);
        // Eight wood and eight boots fill the free slots, so even with 9 wood the craft is refused
        // and the wood stays.
        for (int i = 0; i < 8; i++)
            Game.Give("Boots");
        Engine.Frame();
        Assert.Contains("No space in inventry", Game.Log(() => Game.Ui(craft)));
        Assert.Equal(9, Game.Inventory.ItemCount(4));

        // nor is anything picked up into a full inventory
        Game.PickUp("RawMeat");
        Assert.True(GameObject.Find("RawMeat"));
        // The raw meat stays in the scene, and none of id 5 reaches the bag.
        Assert.Equal(0, Game.Inventory.ItemCount(5));
    }

    [Fact]
    public void EquipmentSlotsTakeOnlyEquippableItems()
    {
        Game.Load();
        Game.Key(KeyCode.E);
        Game.PickUp("Armor");
        Game.Key(KeyCode.I);

        // Wood dropped on an equipment slot is rejected and stays in bag Slot1.
        Game.Move("Canvas/Inventory/Slots/Slot1", "Canvas/Inventory/Equipment/Slot0");
        Assert.Equal("Wood", Game.Icon("Canvas/Inventory/Slots/Slot1"));
        Assert.Null(Game.Icon("Canvas/Inventory/Equipment/Slot0"));

        Game.Move("Canvas/Inventory/Slots/Slot2", "Canvas/Inventory/Equipment/Slot0");
        // Dragging the equipped armour onto the wood-filled Slot1 leaves both in place, so the
        // reduction stays at 0.5.
        Game.Move("Canvas/Inventory/Equipment/Slot0", "Canvas/Inventory/Slots/Slot1");
        Assert.Equal("Armor", Game.Icon("Canvas/Inventory/Equipment/Slot0"));
        Assert.Equal("Wood", Game.Icon("Canvas/Inventory/Slots/Slot1"));
        Assert.Equal(0.5f, Game.Stats.damageReduction);
    }

    [Fact]
    public void ToolHurtsOnlyItsTypeAndTreeFelledMostlyByZombiesDropsNothing()
    {
        Game.Load();
        Game.PickUp("Axe");
        Game.Key(KeyCode.Alpha2);
        var rock = Game.Find<DestroyableObject>("Rock");
        Game.StandAt(-1.5f, -13);
        Game.Click();
        // The axe leaves the rock at 20 health.
        Assert.Equal(20, rock.health);

        var tree = Object.FindObjectsOfType<DestroyableObject>().First(d => d.name == "Tree" && d.transform.position.x > 0);
        // Direct damage of 8 comes before the axe's final blow. The tree falls but drops no wood.
        tree.TakeDamage(8, false);
        Game.StandAt(2.5f, -3);
        Game.Click();
        Engine.Run(0.5f);
        Assert.False(tree);
        Assert.Empty(Object.FindObjectsOfType<Item>().Where(i => i.name == "Wood(Clone)"));
    }

    [Fact]
    public void FoodHealsUpToMaxHpAndDeathIsRaisedOnce()
    {
        Game.Load();
        Game.Give("CookedMeat", 2);
        Game.Stats.TakeDamage(2);
        Game.Key(KeyCode.Alpha2);

        Game.Click();
        // From 18, one cooked meat caps hp at the max of 20, and one of the two of id 6 remains.
        Assert.Equal(20, Game.Stats.hp);
        Assert.Equal(1, Game.Inventory.ItemCount(6));

        int deaths = 0;
        Game.Stats.onDeathEvent += () => deaths++;
        // Two lethal hits raise onDeathEvent once, and hp stops at 0.
        Game.Stats.TakeDamage(100);
        Game.Stats.TakeDamage(100);
        Assert.Equal(1, deaths);
        Assert.Equal(0, Game.Stats.hp);
    }

    [Fact]
    public void WaveEndsWhenItsTimeRunsOut()
    {
        Game.Load();
        // With the building immune to enemies, the game cannot end by its fall while the waves
        // pile up.
        Game.Find<DestroyableObject>("MainBuilding").canEnemiesDestroy = false;
        // the player keeps out of the zombies' way
        Game.StandAt(-20, 20);
        Engine.Run(62);
        Assert.Equal(2, Object.FindObjectsOfType<ZombieMovementController>().Count(z => z.goToMiddle));

        // the first wave's zombies live on, yet the next wave comes once its time is out
        Engine.Run(60 + 20 + 2);
        Assert.Equal(6, Object.FindObjectsOfType<ZombieMovementController>().Count(z => z.goToMiddle));
        Assert.False(GameObject.Find("Canvas/GameEnded"));

        // the last wave does not end by its time: no win while its zombies live
        Engine.Run(60 + 20 + 60);
        Assert.Equal(12, Object.FindObjectsOfType<ZombieMovementController>().Count(z => z.goToMiddle));
        Assert.False(GameObject.Find("Canvas/GameEnded"));
    }
}
