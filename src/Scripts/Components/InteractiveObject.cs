/*
 * Passes interact and cancel calls on to subscribers along with the acting player; with none
 * subscribed the calls do nothing, and CanInteract starts true.
 */
using UnityEngine;

public class InteractiveObject : MonoBehaviour
{
    public bool CanInteract { get; set; } = true;
    public bool IsInteracting { get; set; }

    public event System.Action<Player> OnInteractEvent;
    public event System.Action<Player> OnCancelInteractEvent;

    public void OnInteract(Player player)
    {
        OnInteractEvent?.Invoke(player);
    }

    public void OnCancelInteract(Player player)
    {
        OnCancelInteractEvent?.Invoke(player);
    }
}
