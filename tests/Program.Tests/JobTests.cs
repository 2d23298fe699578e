/*
 * Drives the game from the main scene through end-to-end scenarios. Each test first calls
 * Game.Load, then feeds input, steps time with Engine.Run or Engine.Frame, and reads back UI text,
 * icons, stats and scene objects. Values set through Input stay in force until set again, so tests
 * reset held axes, keys and buttons once the action they need has run. Standing points passed to
 * StandAt and Game.Zombie are tied to where the scene places its trees, rocks and zombies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Object = UnityEngine.Object;

// One test for each thing the game does, each played from the main scene.
public class JobTests
{
    [Fact]
    public void StartAppliesSavedResolutionAndShowsHealth()
    {
        // The saved resolution is written before Game.Load so that start-up reads it, and 1280x720
        // must reach Screen unchanged.
        PlayerPrefs.SetInt("ResolutionWidth", 1280);
        PlayerPrefs.SetInt("ResolutionHeight", 720);
        Game.Load();

        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        // Health text shows one decimal on both sides: 20 max hp for the default class and 50 for
        // the main building.
        Assert.Equal("20.0 / 20.0", Game.Text("Canvas/PlayerHealth/Text"));
        Assert.Equal("50.0 / 50.0", Game.Text("Canvas/MainBuildingHealth/Text"));

        // a second items database goes, the first stays
        new GameObject("Database").AddComponent<ItemsDatabase>();
        // One frame lets the duplicate run its start-up, after which the singleton must still
        // point at a live database.
        Engine.Frame();
        Assert.True(ItemsDatabase.instance);
    }

    [Fact]
    public void PlayerClassGivesHealthSpeedAndWeapon()
    {
        // Each tuple is (class index, max hp, speed, starting weapon). Class 1 is the one the bow
        // test loads.
        foreach (var (playerClass, hp, speed, weapon) in new[] { (0, 20f, 1.6f, "Sword"), (1, 15f, 1.3f, "Bow"), (2, 30f, 1.4f, "Sword") })
        {
            Game.Load(playerClass);

            Assert.Equal(hp, Game.Stats.maxHp);
            Assert.Equal(speed, Game.Stats.movementSpeed);
            // A float such as 15 concatenates as "15", so appending ".0" builds the expected "15.0
            // / 15.0".
            Assert.Equal(hp + ".0 / " + hp + ".0", Game.Text("Canvas/PlayerHealth/Text"));
            // The starting weapon sits in toolbar slot 0, so items picked up in later tests land
            // from slot 1 onward.
            Assert.Equal(weapon, Game.Icon("Canvas/Toolbar/Slot0(Clone)"));
        }
    }

    [Fact]
    public void AxesMoveAlongTheCameraAndThePlayerTurns()
    {
        Game.Load();
        var start = Game.Player.transform.position;

        // The extra 0.1 s after release lets the stop take effect before the position is read.
        Input.SetAxis("Vertical", 1);
        Engine.Run(1);
        Input.SetAxis("Vertical", 0);
        Engine.Run(0.1f);
        var moved = Game.Player.transform.position - start;
        Assert.True(moved.magnitude > 1);
        // the isometric camera's up is north-west on the ground
        Assert.Equal(-moved.x, moved.z, 2);

        // Game.Mouse(1, 0.5) is expected to turn the player to a yaw of 45 degrees.
        Game.Mouse(1, 0.5f);
        Engine.Run(0.1f);
        Assert.Equal(45, Game.Player.transform.eulerAngles.y, 1);

        // Ctrl is held only while F2 is pressed to switch to the first-person camera, so later
        // steps see no modifier.
        Input.SetKey(KeyCode.LeftControl, true);
        Game.Key(KeyCode.F2);
        Input.SetKey(KeyCode.LeftControl, false);
        Assert.Equal("FirstPersonCamera", Camera.main.name);
        Input.SetAxis("Mouse X", 1);
        Engine.Run(0.2f);
        Input.SetAxis("Mouse X", 0);
        // In first person, 0.2 s of Mouse X turns the player a further 5 to 15 degrees past the
        // earlier 45.
        Assert.InRange(Game.Player.transform.eulerAngles.y, 50, 60);

        // a chop stops moving
        Game.Player.SetAnimatorTrigger("Chop");
        // One frame lets the chop trigger take hold before forward input is applied.
        Engine.Frame();
        var beforeChop = Game.Player.transform.position;
        Input.SetAxis("Vertical", 1);
        Engine.Run(0.3f);
        // Equality is exact, so not even a small drift is allowed during the 0.3 s of forward
        // input.
        Assert.Equal(beforeChop, Game.Player.transform.position);
    }

    [Fact]
    public void InventoryOpensAndToolbarSelectsTheItemInHand()
    {
        Game.Load();
        Game.PickUp("Axe");

        Game.Key(KeyCode.I);
        Assert.True(GameObject.Find("Canvas/Inventory/Slots"));
        Assert.True(GameObject.Find("Canvas/Inventory/Equipment"));
        Assert.False(GameObject.Find("Canvas/Toolbar"));
        Assert.Equal("Axe", Game.Icon("Canvas/Inventory/Slots/Slot1"));
        Game.Key(KeyCode.I);
        Assert.False(GameObject.Find("Canvas/Inventory/Slots"));

        // Alpha2 selects toolbar index 1, the axe's slot, and only that slot takes the selected
        // colour.
        Game.Key(KeyCode.Alpha2);
        var inventory = Game.Player.GetComponent<Inventory>();
        Assert.Equal(inventory.selectedToolbarSlotColor, GameObject.Find("Canvas/Toolbar/Slot1(Clone)").GetComponent<ItemSlot>().mainImage.color);
        Assert.NotEqual(inventory.selectedToolbarSlotColor, GameObject.Find("Canvas/Toolbar/Slot0(Clone)").GetComponent<ItemSlot>().mainImage.color);
        var axe = Game.Inventory.items[1];
        // Selecting the axe parents it to the right hand and activates it, hides the slot 0
        // weapon, and switches the animator's AnimationSet to the axe set.
        Assert.Equal(Game.Player.playerHandRight.transform, axe.transform.parent);
        Assert.True(axe.gameObject.activeSelf);
        Assert.False(Game.Inventory.items[0].gameObject.activeSelf);
        Assert.Equal((int)GameSystem.AnimationSetType.Axe, Game.Player.GetComponent<Animator>().GetInteger("AnimationSet"));
    }

    [Fact]
    public void EquippingArmourAndBootsChangesStatsUntilUnequipped()
    {
        Game.Load();
        Game.PickUp("Armor");
        Game.PickUp("Boots");
        Game.Key(KeyCode.I);

        // Armour and boots sit in bag Slot1 and Slot2 in pickup order. The armour goes to
        // equipment Slot0 and the boots to Slot1.
        Game.Move("Canvas/Inventory/Slots/Slot1", "Canvas/Inventory/Equipment/Slot0");
        Game.Move("Canvas/Inventory/Slots/Slot2", "Canvas/Inventory/Equipment/Slot1");
        Assert.Equal("Armor", Game.Icon("Canvas/Inventory/Equipment/Slot0"));
        Assert.Null(Game.Icon("Canvas/Inventory/Slots/Slot1"));
        // With a reduction of 0.5, a hit of 4 costs 2 (20 - 4 * 0.5 = 18), and speed rises from
        // the class's 1.6 to 2.6.
        Assert.Equal(0.5f, Game.Stats.damageReduction);
        Assert.Equal(2.6f, Game.Stats.movementSpeed, 3);
        Game.Stats.TakeDamage(4);
        Assert.Equal(18, Game.Stats.hp);

        // Unequipping into free bag slots must bring back a reduction of 0 and a speed of 1.6.
        Game.Move("Canvas/Inventory/Equipment/Slot0", "Canvas/Inventory/Slots/Slot5");
        Game.Move("Canvas/Inventory/Equipment/Slot1", "Canvas/Inventory/Slots/Slot6");
        Assert.Equal("Armor", Game.Icon("Canvas/Inventory/Slots/Slot5"));
        Assert.Equal(0, Game.Stats.damageReduction);
        Assert.Equal(1.6f, Game.Stats.movementSpeed, 3);
        Game.Key(KeyCode.I);
        // Boots moved to bag Slot6 show in toolbar Slot6(Clone), so the toolbar uses the same
        // indices as the bag.
        Assert.Equal("Boots", Game.Icon("Canvas/Toolbar/Slot6(Clone)"));
    }

    [Fact]
    public void NearestItemIsNamedAndPickedUpWithE()
    {
        Game.Load();

        // The wood is the closest item at the start, so its name fills the interaction label.
        Assert.Equal("Wood", Game.Text("Canvas/Interaction/Name"));
        Game.Key(KeyCode.E);
        Engine.Frame();
        // The picked-up wood takes toolbar slot 1, the first free one after the weapon. The scene
        // object is gone and the label is hidden.
        Assert.Equal("Wood", Game.Icon("Canvas/Toolbar/Slot1(Clone)"));
        Assert.Null(GameObject.Find("Wood"));
        Assert.False(GameObject.Find("Canvas/Interaction"));
    }

    [Fact]
    public void PotionHealsAndIsUsedUp()
    {
        Game.Load();
        Game.PickUp("HealthPotion");
        // From 20, a hit of 15 leaves 5. The potion brings hp to 15, a heal of 10, and its
        // single-item stack empties.
        Game.Stats.TakeDamage(15);
        Game.Key(KeyCode.Alpha2);

        Game.Click();
        Engine.Frame();
        Assert.Equal(15, Game.Stats.hp);
        Assert.Equal("15.0 / 20.0", Game.Text("Canvas/PlayerHealth/Text"));
        Assert.Null(Game.Icon("Canvas/Toolbar/Slot1(Clone)"));
    }

    [Fact]
    public void AxeFellsTreeWhichDropsWood()
    {
        Game.Load();
        Game.PickUp("Axe");
        Game.Key(KeyCode.Alpha2);
        // The tree with a positive x is the one that StandAt(2.5, -3) faces.
        var tree = Object.FindObjectsOfType<DestroyableObject>().First(d => d.name == "Tree" && d.transform.position.x > 0);
        // an idle zombie that came after the noise controller
        var zombie = Game.Zombie(-6, 6);
        // With goToMiddle off, the zombie has no reason to walk toward the building, so a path by
        // the end of the test comes from the chopping.
        zombie.GetComponent<ZombieMovementController>().goToMiddle = false;
        Game.StandAt(2.5f, -3);

        Game.Click();
        // One axe hit takes the tree to 5 health, and a second hit after the 1 s swing fells it.
        Assert.Equal(5, tree.health);
        Engine.Run(1);
        // standing 2 m higher, the tree in front is hit all the same
        Game.Player.transform.position += Vector3.up * 2;
        Game.Click();
        Engine.Run(0.1f);
        Assert.False(tree);
        var wood = Game.Find<Item>("Wood(Clone)");
        // Vector equality is exact, so the drop point is a fixed spot and not a random one.
        Assert.True(wood.transform.position == new Vector3(4, 0, -3));
        // the zombie heard the axe
        Assert.True(zombie.GetComponent<NavMeshAgent>().remainingDistance < 20);

        Game.PickUp("Wood(Clone)");
        Assert.Equal("Wood", Game.Icon("Canvas/Toolbar/Slot2(Clone)"));
    }

    [Fact]
    public void CampfirePreviewFollowsMouseAndIsPlacedWithClick()
    {
        Game.Load();
        Game.PickUp("Campfire");
        // Two campfires are held: one to place and one that must stay in the inventory afterwards.
        Game.Give("Campfire");
        Game.Key(KeyCode.Alpha2);
        // opening and closing the inventory leaves one preview
        Game.Key(KeyCode.I);
        Game.Key(KeyCode.I);
        // Exactly one Campfire exists after the toggle, so reopening the inventory must not spawn
        // a second preview.
        Assert.Single(Object.FindObjectsOfType<Campfire>());
        var target = Game.Player.transform.position + new Vector3(3, 0, 2);

        Game.MouseAt(target);
        // A scroll of 2 turns the preview to 30 degrees about y.
        Input.SetScroll(2);
        Engine.Frame();
        var preview = Object.FindObjectsOfType<Campfire>().Single(c => c.transform.position == target);
        Assert.Equal(30, preview.transform.eulerAngles.y, 1);

        Game.MouseAt(target + new Vector3(20, 0, 0));
        // A point 20 m further away still leaves the preview 7 m from the player, so placement
        // reach is capped at 7.
        Assert.Equal(7, Vector3.Distance(preview.transform.position, Game.Player.transform.position), 2);

        Game.MouseAt(target);
        Game.Click();
        Engine.Frame();
        Assert.Equal(PlaceableItem.PlaceableItemState.Placed, preview.GetComponent<PlaceableItem>().state);
        Assert.False(preview.GetComponent<Item>().canPickUp);
        // One of the two campfires is placed, leaving a count of 1 for item id 8.
        Assert.Equal(1, Game.Inventory.ItemCount(8));
    }

    [Fact]
    public void CampfireBurnsFuelAndCooksMeat()
    {
        Game.Load();
        Game.Key(KeyCode.E);
        Game.PickUp("RawMeat");
        var campfire = Game.New("Campfire");
        // At (-4, 0, -7.5) the campfire is in reach for the second E press, which opens its UI.
        campfire.transform.position = new Vector3(-4, 0, -7.5f);
        Engine.Run(0.1f);

        Game.Key(KeyCode.E);
        Assert.True(GameObject.Find("Canvas/CampfireUI"));
        // Wood goes to the fuel slot and raw meat to the cooking slot. After 1 s the counter reads
        // 4 out of a capacity of 10, and the fuel slot is empty.
        Game.Move("Canvas/Inventory/Slots/Slot1", "Canvas/CampfireUI/Fuel/Slot0");
        Game.Move("Canvas/Inventory/Slots/Slot2", "Canvas/CampfireUI/ToCook/Slot0");
        Engine.Run(1);
        Assert.Equal("4 / 10", Game.Text("Canvas/CampfireUI/FuelText"));
        Assert.True(campfire.GetComponentsInChildren<Light>()[0].range > 1);
        Assert.Null(Game.Icon("Canvas/CampfireUI/Fuel/Slot0"));
        // Three more seconds finish the cooking: the raw meat slot empties and cooked meat
        // appears.
        Engine.Run(3);
        Assert.Equal("CookedMeat", Game.Icon("Canvas/CampfireUI/Cooked/Slot0"));
        Assert.Null(Game.Icon("Canvas/CampfireUI/ToCook/Slot0"));

        // of two more wood (that lay on the ground), the one that does not fit yet waits in its slot
        var wood = Game.New("Wood");
        wood.itemCount = 2;
        // One frame lets the new Wood object start before it is added to the inventory.
        Engine.Frame();
        Game.Player.inventory.AddItem(wood);
        Game.Move("Canvas/Inventory/Slots/Slot1", "Canvas/CampfireUI/Fuel/Slot0");
        Engine.Run(0.5f);
        Assert.Equal("6 / 10", Game.Text("Canvas/CampfireUI/FuelText"));
        Assert.Equal("Wood", Game.Icon("Canvas/CampfireUI/Fuel/Slot0"));

        // Walking to (6, -6) takes the player out of range, which closes the campfire UI.
        Game.StandAt(6, -6);
        Assert.False(GameObject.Find("Canvas/CampfireUI"));
    }

    [Fact]
    public void CraftingTakesMaterialsAndAddsTheResult()
    {
        Game.Load();
        // E picks up the nearby wood, so with 3 given the player holds 4 against the recipe's need
        // of 3, shown as "4/3".
        Game.Key(KeyCode.E);
        Game.Give("Wood", 3);
        Game.Key(KeyCode.C);
        Engine.Frame();
        Assert.Equal("Campfire", Game.Text("Canvas/Crafting/Panel/Recipes/RecipePanel(Clone)/Name"));
        Assert.Equal("4/3", Game.Text("Canvas/Crafting/Panel/Recipes/RecipePanel(Clone)/Materials/MaterialPanel(Clone)/Amount"));

        Game.Ui("Canvas/Crafting/Panel/Recipes/RecipePanel(Clone)/Craft");
        // Crafting spends 3 of the 4, leaving 1 of id 4, and the campfire goes to the next free
        // toolbar slot, Slot2.
        Assert.Equal(1, Game.Inventory.ItemCount(4));
        Assert.Equal("Campfire", Game.Icon("Canvas/Toolbar/Slot2(Clone)"));
        Game.Key(KeyCode.C);
        Assert.False(GameObject.Find("Canvas/Crafting/Panel"));
    }

    [Fact]
    public void SwordHurtsEnemyInFrontOncePerSwing()
    {
        Game.Load();
        // The first Zombie found is taken as the one that StandAt(8.8, -14) faces.
        var zombie = Object.FindObjectsOfType<Zombie>().First().GetComponent<UnitStats>();
        var blade = Game.Find<MakeDamageOnHit>("Blade").GetComponent<Collider>();
        Game.StandAt(8.8f, -14);
        // The blade collider is off while there is no swing.
        Assert.False(blade.enabled);

        Input.SetMouseButton(0, true);
        Engine.Run(0.5f);
        // Holding the button keeps swinging at 2 hp per swing, giving 4 after the first swing and
        // 2 after the second. No swing hits twice.
        Assert.Equal(4, zombie.hp);
        Engine.Run(0.5f);
        Input.SetMouseButton(0, false);
        Engine.Run(0.6f);
        Assert.Equal(2, zombie.hp);
        // After release and 0.6 s the blade collider is off again.
        Assert.False(blade.enabled);
    }

    [Fact]
    public void BowShootsTowardsTheMouseAndArrowHurtsFirstEnemy()
    {
        Game.Load(1);
        var zombie = Object.FindObjectsOfType<Zombie>().First().GetComponent<UnitStats>();
        Game.StandAt(4, -14);
        // the mouse over the zombie's body, at the bow's height
        Game.MouseAt(zombie.transform.position + Vector3.up);
        Engine.Run(1);

        Input.SetMouseButton(0, true);
        Engine.Run(0.3f);
        Input.SetMouseButton(0, false);
        var arrow = Object.FindObjectsOfType<Projectile>().Single();
        // While the bow is drawn, its String sits exactly at the right hand.
        Assert.True(Game.Find<Transform>("String").position == Game.Player.playerHandRight.transform.position);
        var toMouse = zombie.transform.position + Vector3.up - arrow.transform.position;
        // Only the horizontal direction is compared. Dropping y keeps the height gap between arrow
        // and target out of the 1-degree check.
        toMouse.y = 0;
        Assert.True(Vector3.Angle(arrow.transform.forward, toMouse) < 1);
        Engine.Run(1);
        Assert.Equal(3, zombie.hp);
        // One arrow takes the zombie to 3 hp, and the arrow is destroyed on the hit.
        Assert.False(arrow);

        // This shot goes 5 m south with no enemy in the way. The arrow still exists after 0.3 s
        // and is gone after 1.5 s more, so a missed arrow expires on its own.
        Game.MouseAt(Game.Player.transform.position + new Vector3(0, 0, -5));
        Game.Click();
        Engine.Run(0.3f);
        Assert.Single(Object.FindObjectsOfType<Projectile>());
        Engine.Run(1.5f);
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
    }

    [Fact]
    public void SpawnProjectileShootsWhileButtonHeld()
    {
        Game.Load();
        var shooter = new GameObject("Shooter").AddComponent<SpawnProjectile>();
        shooter.transform.position = Game.Player.transform.position;
        // This borrows the projectile prefab from the Bow in ItemsDatabase, so the database must
        // already be loaded.
        shooter.projectileToSpawn = ItemsDatabase.instance.items.First(i => i.name == "Bow").GetComponent<RangeWeaponItem>().projectileToSpawn;
        shooter.attackSpeed = 2;
        Engine.Frame();
        // This is the same mouse point as the earlier yaw check, so every arrow should head at 45
        // degrees.
        Game.Mouse(1, 0.5f);

        Input.SetMouseButton(0, true);
        Engine.Run(1.1f);
        Input.SetMouseButton(0, false);
        var arrows = Object.FindObjectsOfType<Projectile>();
        // At attackSpeed 2, holding the button for 1.1 s gives three arrows.
        Assert.Equal(3, arrows.Length);
        Assert.All(arrows, a => Assert.Equal(45, a.transform.eulerAngles.y, 1));
    }

    [Fact]
    public void WavesComeFromSeededPlatformGrowAndEndInWin()
    {
        Game.Load();
        // Until 59 s no unit is marked goToMiddle, so the first wave comes later.
        Engine.Run(59);
        Assert.Empty(WaveZombies());
        // The test expects the spawner's platform to be the one at index new
        // System.Random(7).Next(0, 4), a value from 0 to 3.
        var platform = Game.Find<Spawner>("Spawner").GetComponent<SpawnerPlatformsSetup>().spawningPlatforms[new System.Random(7).Next(0, 4)];

        // Waves of 2, 4 and 6 zombies are each awaited in 0.5 s steps and then killed, and killing
        // the last one must end the game in a win.
        foreach (int size in new[] { 2, 4, 6 })
        {
            UnitStats[] wave;
            while ((wave = WaveZombies()).Length < size)
                Engine.Run(0.5f);
            Assert.Equal(size, wave.Length);
            foreach (var zombie in wave)
            {
                // Only the first wave's spawn point is checked, within 5 m of the platform's
                // middle.
                if (size == 2)
                    Assert.True(Vector3.Distance(zombie.transform.position, platform.MiddleOfPlatform) < 5);
                zombie.TakeDamage(100);
            }
        }

        Assert.Equal("You survived all the waves", Game.Text("Canvas/GameEnded/Message"));
    }

    static UnitStats[] WaveZombies()
    {
        // Only living units whose movement controller has goToMiddle true are kept. A unit without
        // a controller gives null, and null == true is false, so it drops out.
        return Object.FindObjectsOfType<UnitStats>().Where(u => u.hp > 0 && u.GetComponent<ZombieMovementController>()?.goToMiddle == true).ToArray();
    }

    [Fact]
    public void ZombiesAttackBuildingChasePlayerAndDie()
    {
        Game.Load();
        // Game.Zombie(0, 8) is expected to head for the middle here, unlike the idle one in the
        // tree test.
        var toMiddle = Game.Zombie(0, 8);
        // 2 m higher up, it hits the building from its reach
        toMiddle.transform.position += Vector3.up * 2;
        Engine.Run(5);
        Assert.True(Game.Find<DestroyableObject>("MainBuilding").health < 50);
        Assert.True(toMiddle.transform.position.z > 2.3f);
        Assert.NotEqual("50.0 / 50.0", Game.Text("Canvas/MainBuildingHealth/Text"));

        // The other Zombie is the scene's wandering one. Standing at (7, -14) draws it within 1.6
        // m in 3 s, and it hurts the player.
        var wandering = Object.FindObjectsOfType<Zombie>().First(z => z.gameObject != toMiddle);
        Game.StandAt(7, -14);
        Engine.Run(3);
        Assert.True(Vector3.Distance(wandering.transform.position, Game.Player.transform.position) < 1.6f);
        Assert.True(Game.Stats.hp < 20);

        wandering.GetComponent<UnitStats>().TakeDamage(100);
        Engine.Run(0.1f);
        // A killed zombie plays Death first and is destroyed within 2.5 s more.
        Assert.True(wandering.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Death"));
        Engine.Run(2.5f);
        Assert.False(wandering);
    }

    [Fact]
    public void FarWanderingZombieStandsStillUntilPlayerComesNear()
    {
        Game.Load();
        var zombie = Object.FindObjectsOfType<Zombie>().First();
        Game.StandAt(-20, 10);
        // At (-20, 10) the player is far away, so the zombie's movement and collider are off.
        // Coming to (4, -14) turns its movement back on.
        Assert.False(zombie.GetComponent<ZombieMovementController>().enabled);
        Assert.False(zombie.GetComponent<Collider>().enabled);

        Game.StandAt(4, -14);
        Assert.True(zombie.GetComponent<ZombieMovementController>().enabled);
    }

    [Fact]
    public void GameOverPanelShowsWhyTheGameEnded()
    {
        Game.Load();
        // The 100 damage is far beyond the player's 20 hp.
        Game.Stats.TakeDamage(100);
        Assert.Equal("You died", Game.Text("Canvas/GameEnded/Message"));

        // A second Game.Load replaces the ended game. The building's fall then needs a frame
        // before the panel text appears.
        Game.Load();
        Game.Find<DestroyableObject>("MainBuilding").TakeDamage(100, false);
        Engine.Frame();
        Assert.Equal("The main building has fallen", Game.Text("Canvas/GameEnded/Message"));
    }

    [Fact]
    public void ChangedResolutionIsKeptForTheNextStart()
    {
        Game.Load();
        // The third argument turns on full screen.
        GameSettings.ChangeResolution(1024, 768, true);
        Assert.Equal(1024, Screen.width);

        // Reloading reads the resolution back, so ChangeResolution must store it as well as apply
        // it.
        Game.Load();
        Assert.Equal(1024, Screen.width);
        Assert.Equal(768, Screen.height);
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void BillboardFacesTheCamera()
    {
        Game.Load();
        // The first SpriteFaceCamera is the wood icon, which the test confirms by its sprite name.
        var billboard = Object.FindObjectsOfType<SpriteFaceCamera>().First();
        var camera = Camera.main.transform;

        Assert.Equal("Wood", billboard.GetComponent<SpriteRenderer>().sprite.name);
        // The billboard's forward must equal the unit vector from the camera to the billboard, so
        // it points along the line of view.
        Assert.True((billboard.transform.position - camera.position).normalized == billboard.transform.forward);
    }
}
