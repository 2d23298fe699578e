/*
 * Shows the player's health as text and a horizontally scaled red bar. It is drawn once in Awake
 * and then on each damage event rather than every frame.
 */
using TMPro;
using UnityEngine;

public class PlayerStatsDisplay : MonoBehaviour
{
    public TextMeshProUGUI healthText;
    public GameObject healthBarRed;

    PlayerStats playerStats;

    void Awake()
    {
        playerStats = GameSystem.instance.playerStats;
        playerStats.onPlayerTakeDamageEvent += UpdateHealthDisplay;

        UpdateHealthDisplay();
    }

    void UpdateHealthDisplay()
    {
        healthText.text = string.Format("{0:F1} / {1:F1}", playerStats.hp, playerStats.maxHp);
        var healthBarScale = healthBarRed.transform.localScale;
        // For example, hp 7.5 of 10 shows "7.5 / 10.0" and a scale of 0.75.
        healthBarScale.x = playerStats.hp / playerStats.maxHp;
        healthBarRed.transform.localScale = healthBarScale;
    }
}
