/*
 * Listens in Awake for player death, the main building's destruction and the spawner's
 * all-waves-defeated event. It maps each to an EndType shown by the end-game panel. The referenced
 * objects and GameSystem.instance must exist when Awake runs.
 */
using UnityEngine;

public class GameOverController : MonoBehaviour
{
    public Spawner spawner;
    public GameEndedPanel gameEndedPanel;
    public DestroyableObject mainBuilding;

    public enum EndType
    {
        PlayerDied,
        MainBuildingFallen,
        PlayerWin
    }

    private void Awake()
    {
        GameSystem.instance.playerStats.onDeathEvent += OnPlayerDeath;
        mainBuilding.onDestroyByEnemiesEvent += OnMainBuildingDestroyed;
        spawner.OnPlayerDefeatedAllWaves += OnPlayerWin;
    }

    void OnPlayerDeath()
    {
        ShowGameEndedPanel(EndType.PlayerDied);
    }

    void OnMainBuildingDestroyed()
    {
        ShowGameEndedPanel(EndType.MainBuildingFallen);
    }

    void OnPlayerWin()
    {
        ShowGameEndedPanel(EndType.PlayerWin);
    }

    void ShowGameEndedPanel(EndType endType)
    {
        gameEndedPanel.ShowEndGamePanel(endType);
    }
}
