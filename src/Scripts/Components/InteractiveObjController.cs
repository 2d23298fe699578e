/*
 * Picks the interactive object in range that the player should act on, shows a floating label for
 * it and passes E presses to it. OnTriggerStay proposes candidates into closestInteractiveObj with
 * their distance. Update then checks the pick, cancels an interaction still running on an object
 * that is no longer picked, and resets the distance so the next round of trigger calls competes
 * afresh. The pick itself carries across frames until it is replaced, leaves the trigger, or stops
 * being interactable or active.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteractiveObjController : MonoBehaviour
{
    public GameObject interactiveObjDesc;
    public GameObject interactiveObjNameText;

    /// <summary>
    /// Sentinel larger than any expected distance, so the first candidate after a reset wins the
    /// comparison.
    /// </summary>
    float closestInteractiveObjDist = 999999;
    Player player;
    InteractiveObject prevInteractiveObj;
    InteractiveObject closestInteractiveObj;

    void Start()
    {
        player = GetComponent<Player>();
    }

    void Update()
    {
        // The cancel fires one frame after the pick changes, because prevInteractiveObj still
        // holds last frame's pick.
        if (closestInteractiveObj != prevInteractiveObj && prevInteractiveObj != null &&
            prevInteractiveObj.IsInteracting)
        {
            prevInteractiveObj.OnCancelInteract(player);
        }

        prevInteractiveObj = closestInteractiveObj;

        if (closestInteractiveObj != null)
        {
            if (!closestInteractiveObj.CanInteract || !closestInteractiveObj.gameObject.activeSelf)
            {
                closestInteractiveObj = null;
            }
        }

        if (closestInteractiveObj != null && closestInteractiveObj.gameObject.activeSelf)
        {
            ShowInteractionDesc(closestInteractiveObj);
            if (Input.GetKeyDown(KeyCode.E))
            {
                closestInteractiveObj.OnInteract(player);
            }
        }
        else
        {
            interactiveObjDesc.SetActive(false);
            closestInteractiveObj = null;
        }

        // Only the distance is reset, not the pick, so the next OnTriggerStay call may replace the
        // current object if it is nearer than the sentinel.
        closestInteractiveObjDist = 999999;
    }

    void OnTriggerStay(Collider other)
    {
        var distance = Vector3.Distance(other.ClosestPointOnBounds(transform.position), transform.position);
        var interactiveObj = other.GetComponent<InteractiveObject>();

        if (!interactiveObj)
            return;
        // A candidate wins if it can interact and either nothing is picked or it is nearer while
        // the current pick is not interacting; an interacting candidate always wins. Example: A is
        // picked at 2 and idle, B arrives at 1.5, so B replaces A; if A were interacting, B would
        // win only while B itself is interacting.
        if ((interactiveObj != null && interactiveObj.CanInteract && ((closestInteractiveObj == null) || (distance < closestInteractiveObjDist && !closestInteractiveObj.IsInteracting))) || interactiveObj.IsInteracting)
        {
            closestInteractiveObj = interactiveObj;
            closestInteractiveObjDist = distance;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(closestInteractiveObj == other.gameObject.GetComponent<InteractiveObject>())
        {
            closestInteractiveObj = null;
            closestInteractiveObjDist = 9999999f;
        }
    }

    void ShowInteractionDesc(InteractiveObject interactiveObj)
    {
        // The label is raised above the object's pivot by the full height of its collider bounds,
        // so the object needs a Collider.
        var yOffset = new Vector3(0, interactiveObj.gameObject.GetComponent<Collider>().bounds.size.y, 0);
        var position = interactiveObj.transform.position + yOffset;

        interactiveObjDesc.transform.position = Camera.main.WorldToScreenPoint(position);
        interactiveObjNameText.GetComponent<Text>().text = interactiveObj.name;
        interactiveObjDesc.SetActive(true);
    }
}
