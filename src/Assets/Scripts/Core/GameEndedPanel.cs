/*
 * Turns the end panel on and shows the message at the end type's integer value, so the enum's
 * order has to follow the messages array.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndedPanel : MonoBehaviour
{
    static readonly string[] messages = { "You died", "The main building has fallen", "You survived all the waves" };

    public Text messageText;

    public void ShowEndGamePanel(GameOverController.EndType endType)
    {
        gameObject.SetActive(true);
        messageText.text = messages[(int)endType];
    }
}
