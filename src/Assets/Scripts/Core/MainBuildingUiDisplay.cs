/*
 * Shows the main building's health as text and as a red bar scaled on x, redrawing only when
 * health changes.
 */
using UnityEngine;
using TMPro;

public class MainBuildingUiDisplay : MonoBehaviour
{
    public TextMeshProUGUI healthText;
    public GameObject healthBarRed;

    public DestroyableObject mainBuilding;

    /// <summary>
    /// -1 differs from any real health, so the first Update always redraws.
    /// </summary>
    float prevHealth = -1;

    void Awake()
    {
        UpdateHealthDisplay();
    }

    void Update()
    {
        if(prevHealth != mainBuilding.health)
        {
            UpdateHealthDisplay();
            prevHealth = mainBuilding.health;
        }
    }

    void UpdateHealthDisplay()
    {
        healthText.text = string.Format("{0:F1} / {1:F1}",
            mainBuilding.health, mainBuilding.maxHealth);
        var healthBarScale = healthBarRed.transform.localScale;
        // For example, 50 of 200 gives a scale of 0.25 and the text "50.0 / 200.0".
        healthBarScale.x = mainBuilding.health / mainBuilding.maxHealth;
        healthBarRed.transform.localScale = healthBarScale;
    }
}
