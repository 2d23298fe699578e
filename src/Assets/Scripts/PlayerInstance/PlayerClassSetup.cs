/*
 * Sets the player's starting health, speed and weapon from the stored class: 0 and 2 get a sword
 * and 1 a bow, each with its own health and speed, and any other value changes nothing. The first
 * Update refreshes the toolbar slots once, after Start has added the weapon, and then disables
 * this component.
 */
using UnityEngine;

public class PlayerClassSetup : MonoBehaviour
{
	public GameObject sword, bow;

	PlayerStats playerStats;
	Inventory inventory;
	// Use this for initialization
	void Start ()
	{
		playerStats = GetComponent<PlayerStats>();
		inventory = GetComponent<Inventory>();

		int type = GamePrefs.PlayerClass;

		if(type == 0)
		{
			playerStats.maxHp = 20;
			playerStats.hp = 20;
			playerStats.movementSpeed = 1.6f;

			GameObject s = Instantiate(sword);
			inventory.AddItem(s.GetComponent<Item>());
		}
		else if(type == 1)
		{
			playerStats.maxHp = 15;
			playerStats.hp = 15;
			playerStats.movementSpeed = 1.3f;

			GameObject b = Instantiate(bow);
			inventory.AddItem(b.GetComponent<Item>());
		}
		else if(type == 2)
		{
			playerStats.maxHp = 30;
			playerStats.hp = 30;
			playerStats.movementSpeed = 1.4f;

			GameObject s = Instantiate(sword);
			inventory.AddItem(s.GetComponent<Item>());
		}
	}

	void Update ()
	{
		inventory.UpdateToolbarSlots();

		this.enabled = false;
	}
}
