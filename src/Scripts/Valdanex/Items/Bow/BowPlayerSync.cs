/*
 * Passes bow-string grab and release requests on to the BowController of the item selected in the
 * player's toolbar.
 */
using UnityEngine;

public class BowPlayerSync : MonoBehaviour
{
    Player player;

    void Start()
    {
        player = GetComponent<Player>();
    }

    public void PlaceArrowInHand()
    {

    }

    public void GrabBowString()
    {
        Item item = player.GetItemSelectedInToolbar();
        // With nothing selected, the request is dropped without a message.
        if(!item)
        {
            return;
        }

        BowController bowController = item.GetComponent<BowController>();
        if (bowController)
        {
            bowController.GrabBowString(player);
        }
        else
        {
            // A selected item without a BowController is logged as an error and ignored.
            Debug.LogError("No BowController");
        }
    }

    public void ReleaseBowString()
    {
        Item item = player.GetItemSelectedInToolbar();
        if (!item)
        {
            return;
        }

        BowController bowController = item.GetComponent<BowController>();
        if (bowController)
        {
            bowController.ReleaseBowString();
        }
        else
        {
            Debug.LogError("No BowController");
        }
    }
}
