using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the main scene the way a player does: keys, mouse and frames.
static class Game
{
    public static void Load(int playerClass = 0)
    {
        PlayerPrefs.SetInt("PlayerClass", playerClass);
        MainScene.Load();
        Engine.Run(0.1f);
    }

    public static Player Player => GameSystem.instance.localPlayer;
    public static PlayerStats Stats => GameSystem.instance.playerStats;
    public static ItemsContainer Inventory => GameSystem.instance.inventoryContainer;

    public static void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
    }

    public static void Click()
    {
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Input.SetMouseButton(0, false);
    }

    // the mouse at a share of the screen's width and height
    public static void Mouse(float x, float y)
    {
        Input.SetMousePosition(new Vector3(x * Screen.width, y * Screen.height, 0));
        Engine.Frame();
    }

    // the mouse over a point of the world
    public static void MouseAt(Vector3 point)
    {
        Input.SetMousePosition(Camera.main.WorldToScreenPoint(point));
        Engine.Frame();
    }

    public static void Ui(string path)
    {
        Engine.Click(GameObject.Find(path));
        Engine.Frame();
    }

    // moves an item by clicking its slot, then another
    public static void Move(string from, string to)
    {
        Ui(from);
        Ui(to);
    }

    public static string Text(string path)
    {
        var go = GameObject.Find(path);
        return go.GetComponent<Text>() ? go.GetComponent<Text>().text : go.GetComponent<TextMeshProUGUI>().text;
    }

    public static string Icon(string slotPath)
    {
        var icon = GameObject.Find(slotPath + "/Icon")?.GetComponent<Image>();
        return icon && icon.enabled && icon.sprite ? icon.sprite.name : null;
    }

    public static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    // the player stands at (x, z), facing east (the mouse at the screen's lower right)
    public static void StandAt(float x, float z)
    {
        Player.transform.position = new Vector3(x, 0, z);
        Mouse(0.75f, 0.25f);
        Engine.Run(0.1f);
    }

    public static void PickUp(string name)
    {
        var item = Find<Item>(name).transform.position;
        StandAt(item.x, item.z);
        Key(KeyCode.E);
    }

    public static Item New(string name)
    {
        return Object.Instantiate(ItemsDatabase.instance.items.First(i => i.name == name));
    }

    // puts new items into the player's inventory, as crafting does
    public static void Give(string name, int count = 1)
    {
        var item = New(name);
        item.itemCount = count;
        Player.inventory.AddItem(item);
    }

    public static GameObject Zombie(float x, float z)
    {
        var zombie = Object.Instantiate(Find<Spawner>("Spawner").zombieToSpawn);
        zombie.GetComponent<UnityEngine.AI.NavMeshAgent>().Warp(new Vector3(x, 0, z));
        return zombie;
    }

    public static string Log(Action play)
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
