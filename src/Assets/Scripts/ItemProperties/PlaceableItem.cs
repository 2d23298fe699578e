/*
 * Lets an item be placed in the world from the toolbar. Selecting it spawns a one-count clone as a
 * preview. The preview follows the mouse ray onto terrain within maxRange of the player and turns
 * with the scroll wheel. Using the item fixes the preview as Placed and consumes one from the
 * stack, while deselecting destroys an unused preview. The clone runs this same component, and
 * createdFromPreview keeps its Start from resetting interactability. Dropping marks the item
 * OnGround, and placed items allowed to interact forward interactions through
 * OnInteractWhenPlacedEvent.
 */
using UnityEngine;

[RequireComponent(typeof(InteractiveObject))]
[RequireComponent(typeof(Item))]
public class PlaceableItem : MonoBehaviour
{
    public bool canInteractWhenPlaced = false;

    // enums
    public enum PlaceableItemState
    {
        OnGround,
        Placed
    }
    public float scaleWhenOnGround = 0.3f;
    public PlaceableItemState state = PlaceableItemState.Placed;

    /// <summary>
    /// Farthest distance from the player, in world units, at which the preview may sit; farther
    /// mouse hits are pulled in to this radius.
    /// </summary>
    float maxRange = 7f;
    private Vector3 scaleWhenPlaced;

    // objects
    private GameObject placeableItemPreview = null;
    /// <summary>
    /// Running total of scroll delta, kept on the source instance across previews; each unit turns
    /// the preview 15 degrees.
    /// </summary>
    private float mouseWheel = 0;
    /// <summary>
    /// Transform of the selecting player, used as the centre of the placement range.
    /// </summary>
    private Transform playerParent = null;
    /// <summary>
    /// Set on clones right after Instantiate; their Start runs later than that, so it sees the flag
    /// and keeps the interactability already chosen.
    /// </summary>
    private bool createdFromPreview = false;
    // components
    private InteractiveObject interactiveObject;
    private Item itemObject;

    // actions
    public event System.Action<Player> OnInteractWhenPlacedEvent;
    private void Awake()
    {
        interactiveObject = GetComponent<InteractiveObject>();
        interactiveObject.OnInteractEvent += OnInteract;

        itemObject = GetComponent<Item>();
        itemObject.OnSelectInToolbarEvent += OnSelectInToolbar;
        itemObject.OnDeselectInToolbarEvent += OnDeselectInToolbar;
        itemObject.OnUseWhileInToolbarEvent += OnUseWhileInToolbar;

        itemObject.DropItemEvent += DropItem;
    }

    private void Start()
    {
        scaleWhenPlaced = transform.localScale;

        if (!createdFromPreview)
        {
            // Interaction is off only for items that start Placed without canInteractWhenPlaced;
            // items that start OnGround stay interactable.
            if (state == PlaceableItemState.Placed && !canInteractWhenPlaced)
            {
                interactiveObject.CanInteract = false;
            }
            else
            {
                interactiveObject.CanInteract = true;
            }
        }

        if (state == PlaceableItemState.Placed)
        {
            GetComponent<Item>().canPickUp = false;
        }
    }

    public virtual void Update()
    {
        // Only an instance holding a preview moves it each frame.
        if (placeableItemPreview)
        {
            SetPositionOfPreview();
            SetRotationOfPreview();
        }
    }

    public void OnInteractWhenPlaced(Player player)
    {
        OnInteractWhenPlacedEvent?.Invoke(player);
    }

    /// <summary>
    /// This method would place item on the ground (set it's stage to OnGround and scale it down)
    /// When counting placeable items on the map - check if state is equal to OnGround first
    /// </summary>
    public void DropItem()
    {
        interactiveObject.CanInteract = true;

        // Scaling only on the Placed-to-OnGround change stops repeated drops from shrinking again:
        // a scale of 1 becomes 0.3 once, not 0.09.
        if(state == PlaceableItemState.Placed)
        {
            transform.localScale *= scaleWhenOnGround;
        }

        state = PlaceableItemState.OnGround;

        EnableAllColliders(gameObject, false); // Disable all childs colliders to be able to place this object on ground after calling DropItem() 
    }

    public void OnInteract(Player player)
    {
        // On the ground, interaction is switched off here, so the check below fails and no
        // placed-interaction event fires.
        if(state == PlaceableItemState.OnGround)
        {
            interactiveObject.CanInteract = false;
        }

        if (interactiveObject.CanInteract)
        {
            OnInteractWhenPlaced(player);
        }
    }

    public void OnUseWhileInToolbar(Player player)
    {
        // Needs a live preview from OnSelectInToolbar; the preview object itself becomes the
        // placed item, and the reference is cleared so Update and deselect leave it alone.
        PlaceableItem pr = placeableItemPreview.GetComponent<PlaceableItem>();
        InteractiveObject io = placeableItemPreview.GetComponent<InteractiveObject>();

        EnableAllColliders(placeableItemPreview, true);

        pr.state = PlaceableItemState.Placed;
        // if cant intaract - dont
        if (!pr.canInteractWhenPlaced)
        {
            io.CanInteract = false;
        }
        else
        {
            io.CanInteract = true;
        }

        pr.GetComponent<Item>().canPickUp = false;

        placeableItemPreview = null;
        
        player.inventory.DecreaseSelectedItemCount();
        // If items remain in the stack, a new preview is made at once for the next placement.
        if (player.inventory.SelectedItemExists())
        {
            OnSelectInToolbar(player);
        }
    }

    public void OnSelectInToolbar(Player player)
    {
        playerParent = player.transform;
        // The clone copies this object's current state, including any ground scale, before getting
        // its own count, interactability and flag.
        placeableItemPreview = Instantiate(gameObject);

        PlaceableItem pi = placeableItemPreview.GetComponent<PlaceableItem>();

        pi.GetComponent<Item>().itemCount = 1;
        pi.GetComponent<InteractiveObject>().CanInteract = false;
        pi.createdFromPreview = true;

        // A clone of an OnGround item carries the shrunken scale, so dividing restores full size,
        // for example 0.3 / 0.3 = 1.
        if (state == PlaceableItemState.OnGround)
        {
            placeableItemPreview.transform.localScale /= scaleWhenOnGround;
        }

        placeableItemPreview.SetActive(true);
        // Colliders stay off while previewing and are switched back on only when the item is
        // placed.
        EnableAllColliders(placeableItemPreview, false);

        // Positioning at once keeps the preview from showing for a frame at the copied position.
        SetPositionOfPreview();
    }

    public void OnDeselectInToolbar(Player player)
    {
        if (placeableItemPreview)
        {
            Destroy(placeableItemPreview);
            playerParent = null;
        }
    }

    private void SetPositionOfPreview()
    {
        RaycastHit hit;
        // Only terrain is hit; if the ray misses, the preview keeps its last position.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, GameLayers.LayerMask(GameLayers.Terrain)))
        {
            Vector3 playerPos = playerParent.position;

            if (Vector3.Distance(hit.point, playerPos) <= maxRange)
            {
                placeableItemPreview.transform.position = hit.point;
            }
            else
            {
                // get a node on a line towards the hit vector
                Vector3 dir = hit.point - playerPos;
                // For example, a hit 10 units away with maxRange 7 puts the preview 7 units from
                // the player in the same direction, height difference included.
                placeableItemPreview.transform.position = playerPos + dir.normalized * maxRange;
            }
        }
    }

    private void SetRotationOfPreview()
    {
        mouseWheel += Input.mouseScrollDelta.y;
        // The rotation is set from the running total rather than added, so 3 scroll units give 45
        // degrees about world up.
        placeableItemPreview.transform.rotation = Quaternion.AngleAxis(mouseWheel * 15, Vector3.up);
    }

    private void EnableAllColliders(GameObject gameObj, bool enable)
    {
        // Only the first Collider on each transform is toggled, and trigger colliders are left as
        // they are.
        foreach (Transform tr in gameObj.GetComponentsInChildren<Transform>())
        {
            Collider col = tr.GetComponent<Collider>();
            if (col && !col.isTrigger)
                col.enabled = enable;
        }

        Collider c = gameObj.GetComponent<Collider>();
        if(c && !c.isTrigger)
        {
            c.enabled = enable;
        }
    }
}
