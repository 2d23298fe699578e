using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Some time
// Zombie spawns on the world map outside of the lit area i.e. in frame of the map (border)
// Keep count of wave number
// After X seconds zombie would spawn from one of the platform and go towards the camp

[RequireComponent(typeof(SpawnerPlatformsSetup))]

public class Spawner : MonoBehaviour
{
    // class that would take random information and would return spawn points
    public WorldGenerator worldGenerator;

    [Header("General")]
    [Space(10)]
    public int numbOfWaves = 10;
    public int numbOfZombiesFirstWave = 5;
    public int zombiesIncrement = 5;
    public int zombieLimit = 200;
    public float timeBetweenWavesSeconds = 60f;
    public float timeBetweenZombieSpawn = 0.2f;
    public float maxWaveTime = 60f;

    // Time to spawn a wave at the start of the game
    [Header("Time properties")]
    [Space(10)]
    public float timeToFirstWave;

    [Header("Zombies")]
    [Space(10)]
    public GameObject zombieToSpawn;

    // How much angle should spawn transform point be shifted after one zombie spawn
    private float angleSpawnPointShiftIt = 40f;

    // Private
    private SpawningPlatform[] spawningPlatforms;
    private SpawningPlatform selectedPlatform;
    private int zombieSpawnedInWave = 0;
    private int zombieToSpawnInWave = 0;
    private Vector3 spawnPointShift;

    // hide in inspector
    [HideInInspector]
    public int currWave = 1;

    private bool firstWave = true;

    public event System.Action<Direction, int> waveStartSpawningEvent;
    public event System.Action<float> SetTimeToSpawnWaveEvent;

    // Player defeated all waves? Player won the game then.
    public event System.Action OnPlayerDefeatedAllWaves;

    private void Start()
    {
        // Hooks up the controller and passes it the wave settings before the first wave is
        // scheduled.
        waveStartSpawningEvent += CurrentWaveController.Instance.WaveStartSpawning;
        CurrentWaveController.Instance.maxWaveTime = maxWaveTime;
        CurrentWaveController.Instance.numbOfWaves = numbOfWaves;
        CurrentWaveController.Instance.OnWaveEndedEvent += OnWaveEnded;
        spawningPlatforms = GetComponent<SpawnerPlatformsSetup>().spawningPlatforms;
        zombieToSpawnInWave = numbOfZombiesFirstWave;

        // Each spawn turns this 2 unit offset by 40 degrees about up. Zombies ring the platform
        // center, repeating every 9 spawns.
        spawnPointShift = Vector3.right * 2f;

        StartCoroutine("SpawnWave");
    }

    IEnumerator SpawnWave()
    {
        // The first wave waits timeToFirstWave. Later waves wait timeBetweenWavesSeconds.
        float t = firstWave ? timeToFirstWave : timeBetweenWavesSeconds;
        SetTimeToSpawnWaveEvent?.Invoke(t);
        yield return new WaitForSeconds(t);

        firstWave = false;
        zombieSpawnedInWave = 0;

        // The upper bound is exclusive. spawningPlatforms must not be empty.
        int r = worldGenerator.GetRandom.Next(0, spawningPlatforms.Length);
        selectedPlatform = spawningPlatforms[r];

        // send the information to the current wave controller
        waveStartSpawningEvent?.Invoke(selectedPlatform.direction, zombieToSpawnInWave);

        // Spawns one zombie at once and then one every timeBetweenZombieSpawn seconds until the
        // count is reached.
        InvokeRepeating("SpawnOneZombieOnPlatform", 0.0f, timeBetweenZombieSpawn);
    }

    void SpawnOneZombieOnPlatform()
    {
        GameObject go = Instantiate(zombieToSpawn);

        spawnPointShift = Quaternion.AngleAxis(angleSpawnPointShiftIt, Vector3.up) * spawnPointShift;
        Vector3 targetPlace = selectedPlatform.MiddleOfPlatform + spawnPointShift;
        go.transform.position = targetPlace;
        go.GetComponent<UnityEngine.AI.NavMeshAgent>().Warp(targetPlace);
        go.GetComponent<UnitStats>().onDeathEvent += CurrentWaveController.Instance.OnWaveZombieDeath;
        CurrentWaveController.Instance.waveZombies.Add(go.GetComponent<UnitStats>());

        zombieSpawnedInWave++;

        // Relies on the counter being reset to 0 in SpawnWave before spawning starts.
        if(zombieSpawnedInWave == zombieToSpawnInWave)
        {
            CancelInvoke("SpawnOneZombieOnPlatform");

            // Sets the next wave's size. With 5 and 5 this gives 5, 10, 15 and so on, never above
            // zombieLimit.
            zombieToSpawnInWave += zombiesIncrement;
            // cap out
            if(zombieToSpawnInWave > zombieLimit)
            {
                zombieToSpawnInWave = zombieLimit;
            }
        }
    }

    void OnWaveEnded()
    {
        // currWave starts at 1. With 10 waves, the end of wave 10 raises the win event instead of
        // scheduling another wave.
        if(currWave + 1 > numbOfWaves)
        {
            OnPlayerDefeatedAllWaves?.Invoke();
        }
        else
        {
            currWave++;
            StartCoroutine("SpawnWave");
        }
    }
}
