/*
 * Builds the main scene in code, creating each object before any field is pointed at it. The order
 * is: the systems object, terrain, item prefabs and the database listing them, world objects and
 * zombies, the spawner, the UI, the player and the cameras. Last come the links from GameSystem
 * and GameOverController to what they manage. Small helpers make named objects, colliders, UI
 * pieces, item prefabs and animator data, so that Build reads as a list of settings.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// The main scene. Unity keeps it in a scene file, which the scripts do not hold: here it is built in code
// and loaded by the engine stand-in (Engine.LoadScene), which then wakes its objects as Unity does.
public static class MainScene
{
    public static void Load()
    {
        // Build is passed, not called; Engine.LoadScene runs it.
        Engine.LoadScene(Build);
    }

    static void Build()
    {
        // GameSystem, the item database, GameInit and GameOverController share the Systems object;
        // GameSystem and GameOverController get their references at the end of Build.
        var systems = Obj("Systems");
        var gameSystem = systems.AddComponent<GameSystem>();
        var database = systems.AddComponent<ItemsDatabase>();
        systems.AddComponent<GameInit>();
        var gameOver = systems.AddComponent<GameOverController>();

        // The 1-high box sits at y=-1 and Box raises its centre by half its height, so it spans y
        // -1 to 0 and its top is the ground at y=0.
        Box(Obj("Terrain", null, 0, -1, 0), new Vector3(100, 1, 100), false).gameObject.layer = GameLayers.Terrain;

        // items
        var wood = ItemPrefab<Item>("Wood", 4, 10);
        // Ids run 1 to 10 with no repeats, from sword 1 to boots 10, and the last ItemPrefab
        // argument is the stack limit: wood, id 4, stacks to 10 and gives fuel 5.
        wood.gameObject.AddComponent<Fuel>().value = 5;
        // Cooked meat is made before raw meat because raw meat's cookResult points at it; raw meat
        // turns into it after cookTime 3.
        var cooked = ItemPrefab<Item>("CookedMeat", 6, 5);
        cooked.gameObject.AddComponent<FoodItem>().healValue = 5;
        var raw = ItemPrefab<Item>("RawMeat", 5, 5);
        var cookable = raw.gameObject.AddComponent<Cookable>();
        cookable.cookTime = 3;
        cookable.cookResult = cooked;
        var potion = ItemPrefab<Item>("HealthPotion", 7, 3);
        potion.gameObject.AddComponent<HealthPotion>().healValue = 10;
        Hand(potion, PlaceInHandWhenSelected.Hand.Right, GameSystem.AnimationSetType.DefaultAnimations);
        var armor = ItemPrefab<ArmorItem>("Armor", 9, 1);
        armor.damageReduction = 0.5f;
        var boots = ItemPrefab<BootsItem>("Boots", 10, 1);

        var sword = ItemPrefab<Item>("Sword", 1, 1);
        Hand(sword, PlaceInHandWhenSelected.Hand.Right, GameSystem.AnimationSetType.Sword);
        // The blade is a child 0.8 ahead of the sword; its 1-unit trigger box deals 2 to enemies
        // only and is also the melee damageCollider.
        var blade = Obj("Blade", sword.transform, 0, -0.5f, 0.8f);
        var bladeDamage = blade.AddComponent<MakeDamageOnHit>();
        bladeDamage.playerTarget = false;
        bladeDamage.enemyTarget = true;
        bladeDamage.damage = 2;
        var melee = sword.gameObject.AddComponent<MeleeWeaponItem>();
        melee.damageCollider = Box(blade, Vector3.one, true);
        // The weapon animation names SwordAttack and BowShoot, and the axe's Chop, reappear as
        // player animator state names below and are kept identical.
        Engine.SetField(melee, "attackSpeed", 2f);
        Engine.SetField(melee, "animationOnUse", "SwordAttack");

        // The arrow is a prefab of its own, not an item: a Projectile with speed 15 and damage 3
        // in a 0.3 trigger box.
        var arrow = Engine.CreatePrefab("Arrow");
        var projectile = arrow.AddComponent<Projectile>();
        projectile.speed = 15;
        projectile.damage = 3;
        Box(arrow, new Vector3(0.3f, 0.3f, 0.3f), true);
        var bow = ItemPrefab<Item>("Bow", 2, 1);
        Hand(bow, PlaceInHandWhenSelected.Hand.Left, GameSystem.AnimationSetType.Bow);
        var range = bow.gameObject.AddComponent<RangeWeaponItem>();
        range.projectileToSpawn = arrow;
        range.spawnProjectilePoint = Obj("ArrowPoint", bow.transform, 0, 0, 0.5f);
        Engine.SetField(range, "attackSpeed", 1f);
        Engine.SetField(range, "animationOnUse", "BowShoot");
        // The string sits 0.1 behind the bow; the player's BowShoot state, 0.8 long, raises
        // GrabBowString at 0.1 and ReleaseBowString at 0.6.
        bow.gameObject.AddComponent<BowController>().bowStringObject = Obj("String", bow.transform, 0, 0, -0.1f);

        var axe = ItemPrefab<Item>("Axe", 3, 1);
        Hand(axe, PlaceInHandWhenSelected.Hand.Right, GameSystem.AnimationSetType.Axe);
        var tool = axe.gameObject.AddComponent<ToolItem>();
        // The Axe tool type is the same value the trees below are given; range is 2, and Chop is
        // the animator trigger.
        tool.toolType = DestroyableObject.DestroyableType.Axe;
        tool.damage = 5;
        tool.range = 2;
        tool.animationTriggerOnUse = "Chop";
        axe.gameObject.AddComponent<MakeNoiseOnItemUse>();

        // The campfire item carries three 1-slot containers, for food to cook, cooked food and
        // fuel; CampfireFuel and CampfireCooking get the same container objects as the Campfire
        // itself.
        var campfireItem = ItemPrefab<Item>("Campfire", 8, 3);
        var placeable = campfireItem.gameObject.AddComponent<PlaceableItem>();
        placeable.canInteractWhenPlaced = true;
        var campfire = campfireItem.gameObject.AddComponent<Campfire>();
        campfire.maxLightRange = 5;
        campfire.fireParticles = Obj("Fire", campfireItem.transform).AddComponent<ParticleSystem>();
        campfire.fireLight = Obj("Light", campfireItem.transform, 0, 1, 0).AddComponent<Light>();
        campfire.containerToCook = Container("ToCook", campfireItem.transform, 1);
        campfire.containerCooked = Container("Cooked", campfireItem.transform, 1);
        campfire.containerFuelToAdd = Container("Fuel", campfireItem.transform, 1);
        campfire.campfireFuel = new CampfireFuel { containerFuelToAdd = campfire.containerFuelToAdd };
        campfire.campfireCooking = new CampfireCooking { containerToCook = campfire.containerToCook, containerCooked = campfire.containerCooked };

        database.items = new Item[] { sword, bow, axe, wood, raw, cooked, potion, campfireItem, armor, boots };

        // world
        var mainBuilding = Destroyable("MainBuilding", 0, 0, new Vector3(3, 3, 3), DestroyableObject.DestroyableType.OnlyEnemy, 50);
        Destroyable("Tree", 4, -3, new Vector3(1, 4, 1), DestroyableObject.DestroyableType.Axe, 10).objectToDrop = wood.gameObject;
        Destroyable("Tree", -4, -3, new Vector3(1, 4, 1), DestroyableObject.DestroyableType.Axe, 10).objectToDrop = wood.gameObject;
        Destroyable("Rock", 0, -13, new Vector3(1, 1, 1), DestroyableObject.DestroyableType.Pickaxe, 20);
        // Wood lies at x=1 beside the player's start at (0, -6); the other items form a row at
        // z=-9 from x=-6 to 6.
        Place(wood, 1, -6);
        Place(axe, -6, -9);
        Place(raw, -4, -9);
        Place(potion, -2, -9);
        Place(armor, 2, -9);
        Place(boots, 4, -9);
        // This campfire is put in the scene directly, so its OnGround state and scaleWhenOnGround
        // scale are applied here by hand.
        var campfireOnGround = Place(campfireItem, 6, -9).GetComponent<PlaceableItem>();
        campfireOnGround.state = PlaceableItem.PlaceableItemState.OnGround;
        campfireOnGround.transform.localScale *= campfireOnGround.scaleWhenOnGround;

        // The zombie prefab handed to the spawner has 6 hp, speed 3, a NavMesh stopping distance
        // of 0.8, frozen rotation and a solid 0.8 by 2 box.
        var zombie = Engine.CreatePrefab("Zombie");
        var zombieStats = zombie.AddComponent<UnitStats>();
        zombieStats.hp = zombieStats.maxHp = 6;
        zombieStats.movementSpeed = 3;
        zombie.AddComponent<Zombie>();
        zombie.AddComponent<ZombieMovementController>().goToMiddle = true;
        zombie.AddComponent<ZombieTargetNoise>();
        zombie.AddComponent<DisableZombieWhenTooFar>();
        zombie.GetComponent<NavMeshAgent>().stoppingDistance = 0.8f;
        zombie.AddComponent<NavMeshObstacle>();
        zombie.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        Box(zombie, new Vector3(0.8f, 2, 0.8f), false);
        var zombieAnimator = zombie.AddComponent<Animator>();
        // The attack state lasts 1 and raises ZombieApplyAttack halfway, at 0.5; State starts
        // behaviours as an empty list, so ZombieAttackStateController can be added.
        var attack = State("Attack", 1, Event("ZombieApplyAttack", 0.5f));
        attack.behaviours.Add(ScriptableObject.CreateInstance<ZombieAttackStateController>());
        zombieAnimator.runtimeAnimatorController = Controller(attack, State("Death", 0));
        // This copy starts in the world at (10, 0, -14), renamed to drop the (Clone) suffix and
        // with goToMiddle false; the prefab keeps it true for spawned zombies.
        var wandering = Object.Instantiate(zombie);
        wandering.name = "Zombie";
        wandering.transform.position = new Vector3(10, 0, -14);
        wandering.GetComponent<ZombieMovementController>().goToMiddle = false;

        var world = Obj("World");
        var worldGenerator = world.AddComponent<WorldGenerator>();
        // Seed 7 is what WorldGenerator.Start seeds its random from.
        worldGenerator.properties = new WorldProperties { seed = 7, mapSize = 60 };
        var spawner = Obj("Spawner").AddComponent<Spawner>();
        spawner.worldGenerator = worldGenerator;
        spawner.numbOfWaves = 3;
        spawner.numbOfZombiesFirstWave = 2;
        spawner.zombiesIncrement = 2;
        // First wave after 60, then 20 between waves and 0.5 between single zombies.
        spawner.timeBetweenWavesSeconds = 20;
        spawner.timeBetweenZombieSpawn = 0.5f;
        spawner.timeToFirstWave = 60;
        spawner.zombieToSpawn = zombie;
        var platforms = spawner.GetComponent<SpawnerPlatformsSetup>();
        platforms.worldGenerator = worldGenerator;
        // Four platform prefabs, one per Direction value 0 to 3, each named after its direction
        // and given it.
        for (int i = 0; i < 4; i++)
        {
            platforms.spawningPlatforms[i] = Engine.CreatePrefab("Platform" + (Direction)i).AddComponent<SpawningPlatform>();
            platforms.spawningPlatforms[i].direction = (Direction)i;
        }

        // UI
        var canvas = Obj("Canvas").transform;
        // The 10 inventory slots match the player's 10-item container and toolbarSize 10, and the
        // 3 equipment slots match the 3-place Equipped container; SlotHolder leaves each holder
        // inactive.
        var inventoryPanel = Obj("Inventory", canvas);
        var slots = SlotHolder("Slots", inventoryPanel.transform, 10);
        var equipment = SlotHolder("Equipment", inventoryPanel.transform, 3);
        var toolbar = Obj("Toolbar", canvas);
        var dragged = Picture("Dragged", canvas);
        var campfireUI = Obj("CampfireUI", canvas).AddComponent<CampfireUI>();
        campfireUI.slotsHolderToCook = SlotHolder("ToCook", campfireUI.transform, 1);
        campfireUI.slotsHolderCooked = SlotHolder("Cooked", campfireUI.transform, 1);
        campfireUI.slotsHolderFuelToAdd = SlotHolder("Fuel", campfireUI.transform, 1);
        campfireUI.fuelText = Label("FuelText", campfireUI.transform);
        campfireUI.gameObject.SetActive(false);
        var interaction = Obj("Interaction", canvas);
        var interactionName = Label("Name", interaction.transform);

        // The material and recipe panels are prefabs handed to the crafting station; the Craft
        // button calls OnClickCraft on its recipe panel through a persistent listener.
        var materialPanel = Engine.CreatePrefab("MaterialPanel").AddComponent<CraftingMaterialPanel>();
        materialPanel.recipeMaterialAmountText = Label("Amount", materialPanel.transform);
        materialPanel.recipeMaterialImage = Picture("Icon", materialPanel.transform);
        var recipePanel = Engine.CreatePrefab("RecipePanel").AddComponent<CraftingRecipePanel>();
        recipePanel.materialPanelPrefab = materialPanel;
        recipePanel.recipeResultName = Label("Name", recipePanel.transform);
        recipePanel.recipeResultImage = Picture("Icon", recipePanel.transform);
        recipePanel.recipeResultAmount = Label("Amount", recipePanel.transform);
        recipePanel.materialsHolder = Obj("Materials", recipePanel.transform);
        Obj("Craft", recipePanel.transform).AddComponent<Button>().onClick.AddPersistentListener(recipePanel, "OnClickCraft");
        var crafting = Obj("Crafting", canvas).AddComponent<CraftingStation>();
        var craftingPanel = Obj("Panel", crafting.transform);
        crafting.recipesHolder = Obj("Recipes", craftingPanel.transform);
        crafting.recipePanel = recipePanel;
        crafting.scrollbar = Obj("Scrollbar", craftingPanel.transform).AddComponent<Scrollbar>();
        crafting.scrollbar.size = 1;
        // Both recipes use wood only: 3 wood make a campfire, and 2 wood make an axe.
        crafting.recipes = new List<CraftingRecipe> { Recipe(campfireItem, 1, wood, 3), Recipe(axe, 1, wood, 2) };

        var gameEnded = Obj("GameEnded", canvas).AddComponent<GameEndedPanel>();
        gameEnded.messageText = Label("Message", gameEnded.transform);
        gameEnded.gameObject.SetActive(false);

        // player
        var player = Obj("Player", null, 0, 0, -6);
        var playerComponent = player.AddComponent<Player>();
        playerComponent.playerHandRight = Obj("RightHand", player.transform, 0.3f, 1, 0.2f);
        playerComponent.playerHandLeft = Obj("LeftHand", player.transform, -0.3f, 1, 0.2f);
        player.AddComponent<Animator>().runtimeAnimatorController = Controller(
            State("SwordAttack", 0.5f),
            State("BowShoot", 0.8f, Event("GrabBowString", 0.1f), Event("ReleaseBowString", 0.6f)),
            State("Chop", 0.6f));
        var body = player.AddComponent<Rigidbody>();
        // High drag stops sliding, freezing Y keeps the player on the ground plane, and freezing
        // rotation keeps it upright.
        body.drag = 20;
        body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
        // A solid 0.8 by 2 body box and a larger 3 by 3 trigger box around it, both resting on the
        // ground.
        Box(player, new Vector3(0.8f, 2, 0.8f), false);
        Box(player, new Vector3(3, 2, 3), true);
        // The container and Inventory share the Slots holder; the Equipped container is a child of
        // the player with 3 places, shown in the Equipment holder.
        var container = player.AddComponent<ItemsContainer>();
        container.items = new Item[10];
        container.itemSlotsHolder = slots;
        var inventory = player.AddComponent<Inventory>();
        inventory.slotsHolder = slots;
        inventory.inventory = inventoryPanel;
        inventory.toolbarSlotHolder = toolbar;
        inventory.toolbarSize = 10;
        inventory.itemsContainerEquipped = Container("Equipped", player.transform, 3);
        inventory.itemsContainerEquipped.itemSlotsHolder = equipment;
        Engine.SetField(inventory, "draggedItem", dragged);
        var playerStats = player.AddComponent<PlayerStats>();
        playerStats.hp = playerStats.maxHp = 20;
        playerStats.movementSpeed = 1.6f;
        var movement = player.AddComponent<PlayerMovement>();
        movement.rb = body;
        movement.playerStats = playerStats;
        movement.animationsWhenNotMove.Add("Chop");
        var interactive = player.AddComponent<InteractiveObjController>();
        interactive.interactiveObjDesc = interaction;
        interactive.interactiveObjNameText = interactionName.gameObject;
        var classSetup = player.AddComponent<PlayerClassSetup>();
        classSetup.sword = sword.gameObject;
        classSetup.bow = bow.gameObject;
        player.AddComponent<BowPlayerSync>();

        // Each health display has a TextMeshPro text and a bar object; the building one is linked
        // to the main building.
        var playerHealth = Obj("PlayerHealth", canvas).AddComponent<PlayerStatsDisplay>();
        playerHealth.healthText = Obj("Text", playerHealth.transform).AddComponent<TextMeshProUGUI>();
        playerHealth.healthBarRed = Obj("Bar", playerHealth.transform);
        var buildingHealth = Obj("MainBuildingHealth", canvas).AddComponent<MainBuildingUiDisplay>();
        buildingHealth.healthText = Obj("Text", buildingHealth.transform).AddComponent<TextMeshProUGUI>();
        buildingHealth.healthBarRed = Obj("Bar", buildingHealth.transform);
        buildingHealth.mainBuilding = mainBuilding;

        // cameras: the isometric one looks down at the player from above its back-left
        var cameras = Obj("Cameras").AddComponent<CameraManager>();
        var isometric = Obj("IsometricCamera", cameras.transform);
        isometric.transform.rotation = Quaternion.Euler(30, -45, 0);
        // Backing off 20 along the camera's forward leaves the player 20 ahead of it: forward is
        // about (-0.61, -0.5, 0.61), so the camera ends near (12.2, 10, -18.2).
        isometric.transform.position = player.transform.position - isometric.transform.forward * 20;
        var firstPerson = Obj("FirstPersonCamera", cameras.transform, 0, 1.7f, -6);
        // Both cameras are tagged MainCamera; only the isometric one, first in the list, is
        // orthographic with size 8.
        cameras.cameraPerspectives.Add(Perspective<CameraControllerIsometric>(isometric, player, true));
        cameras.cameraPerspectives.Add(Perspective<CameraControllerFirstPerson>(firstPerson, player, false));

        gameSystem.localPlayer = playerComponent;
        gameSystem.players = new List<GameObject> { player };
        gameSystem.playerStats = playerStats;
        gameSystem.inventoryContainer = container;
        gameSystem.campfireUI = campfireUI;
        gameOver.spawner = spawner;
        gameOver.gameEndedPanel = gameEnded;
        gameOver.mainBuilding = mainBuilding;
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // a box collider standing on its object's position
    static Collider Box(GameObject go, Vector3 size, bool trigger)
    {
        var collider = go.AddComponent<Collider>();
        // A height of 2 gives centre y 1, so the box spans 0 to 2 above the object.
        collider.size = size;
        collider.center = new Vector3(0, size.y / 2, 0);
        collider.isTrigger = trigger;
        return collider;
    }

    static Text Label(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    static Image Picture(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    static GameObject SlotHolder(string name, Transform parent, int count)
    {
        var holder = Obj(name, parent);
        for (int i = 0; i < count; i++)
        {
            // Slots are named Slot0, Slot1 and so on; each has a grey main image, an Icon image
            // and a Count text.
            var slot = Obj("Slot" + i, holder.transform).AddComponent<ItemSlot>();
            slot.mainImage = slot.gameObject.AddComponent<Image>();
            slot.mainImage.color = new Color(0.5f, 0.5f, 0.5f, 1);
            slot.iconImage = Picture("Icon", slot.transform);
            slot.countText = Label("Count", slot.transform);
        }
        holder.SetActive(false);
        return holder;
    }

    static ItemsContainer Container(string name, Transform parent, int size)
    {
        var container = Obj(name, parent).AddComponent<ItemsContainer>();
        // The length of the items array is the container's number of places.
        container.items = new Item[size];
        return container;
    }

    static T ItemPrefab<T>(string name, int id, int countMax) where T : Item
    {
        var go = Engine.CreatePrefab(name);
        // Every item goes on the Items layer; id, stack limit and icon are private serialized
        // fields of Item with only getters, so they are set by name.
        go.layer = GameLayers.Items;
        var item = go.AddComponent<T>();
        Engine.SetField(item, "id", id);
        Engine.SetField(item, "itemCountMax", countMax);
        Engine.SetField(item, "icon", new Sprite(name));
        Box(go, new Vector3(0.6f, 0.6f, 0.6f), true);
        // Icon is read only after SetField has set it, so the billboard shows the item's own
        // sprite.
        Obj("Billboard", go.transform, 0, 0.5f, 0).AddComponent<SpriteFaceCamera>().sprite = item.Icon;
        return item;
    }

    static void Hand(Item item, PlaceInHandWhenSelected.Hand hand, GameSystem.AnimationSetType animationSet)
    {
        var inHand = item.gameObject.AddComponent<PlaceInHandWhenSelected>();
        inHand.hand = hand;
        inHand.animationSetType = animationSet;
    }

    static Item Place(Item prefab, float x, float z)
    {
        // Instantiate adds a (Clone) suffix; copying the prefab's name keeps printed paths such as
        // Wood.
        var item = Object.Instantiate(prefab);
        item.name = prefab.name;
        item.transform.position = new Vector3(x, 0, z);
        return item;
    }

    static DestroyableObject Destroyable(string name, float x, float z, Vector3 size, DestroyableObject.DestroyableType type, float health)
    {
        var destroyable = Obj(name, null, x, 0, z).AddComponent<DestroyableObject>();
        destroyable.destroyableType = type;
        destroyable.maxHealth = destroyable.health = health;
        Box(destroyable.gameObject, size, false);
        return destroyable;
    }

    static T Perspective<T>(GameObject go, GameObject player, bool isometric) where T : CameraPerspective
    {
        go.tag = "MainCamera";
        var camera = go.AddComponent<Camera>();
        camera.orthographic = isometric;
        camera.orthographicSize = 8;
        var perspective = go.AddComponent<T>();
        perspective.player = player;
        return perspective;
    }

    static AnimatorState State(string name, float length, params AnimationEventInfo[] events)
    {
        // Events are copied into a new list, and behaviours starts empty, so callers can add to
        // either.
        return new AnimatorState { name = name, length = length, events = new List<AnimationEventInfo>(events), behaviours = new List<StateMachineBehaviour>() };
    }

    static AnimationEventInfo Event(string method, float time)
    {
        return new AnimationEventInfo { method = method, time = time };
    }

    static AnimatorController Controller(params AnimatorState[] states)
    {
        return new AnimatorController { states = new List<AnimatorState>(states) };
    }

    static CraftingRecipe Recipe(Item result, int amount, Item material, int materialAmount)
    {
        var recipe = ScriptableObject.CreateInstance<CraftingRecipe>();
        recipe.result = new ItemAmount { itemInfo = result, amount = amount };
        recipe.materials = new List<ItemAmount> { new ItemAmount { itemInfo = material, amount = materialAmount } };
        return recipe;
    }
}
