/*
 * Holds the campfire panel's three slot holders and writes fuel as text: 3 of 5 shows "3 / 5".
 */
using UnityEngine;
using UnityEngine.UI;

public class CampfireUI : MonoBehaviour
{
    public GameObject slotsHolderToCook, slotsHolderCooked, slotsHolderFuelToAdd;
    public Text fuelText;

    public void SetFuelValueText(int fuel, int fuelMax)
    {
        fuelText.text = fuel + " / " + fuelMax;
    }
}
