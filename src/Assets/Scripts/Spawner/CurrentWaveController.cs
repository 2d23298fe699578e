/*
 * Tracks the current wave's zombies and raises OnWaveEndedEvent when all of them die or when
 * maxWaveTime passes after spawning starts. WaveStartSpawning resets the counts and start time,
 * and deaths arrive through OnWaveZombieDeath.
 */
using System.Collections.Generic;
using UnityEngine;

// Controlling some wave logic
public class CurrentWaveController : SingletonMonobehaviour<CurrentWaveController>
{
    public int totalZombiesInWave = 0;
    public int zombiesRemaining = 0;
    public List<UnitStats> waveZombies = new List<UnitStats>();

    public float maxWaveTime = 30f;
    public int numbOfWaves;
    private float waveSpawnStartTime = -1f;
    private int currWave = 1;

    private bool waveCanceled = false;

    public event System.Action OnWaveEndedEvent;

    private void Update()
    {
        // The timeout runs only before the last wave and once per wave, guarded by waveCanceled;
        // it unsubscribes and forgets the listed zombies so their later deaths are not counted.
        if(totalZombiesInWave > 0 && Time.timeSinceLevelLoad - waveSpawnStartTime >= maxWaveTime && currWave < numbOfWaves && !waveCanceled)
        {
            foreach(UnitStats u in waveZombies)
            {
                u.onDeathEvent -= OnWaveZombieDeath;
            }

            waveZombies.Clear();

            OnWaveEndedEvent?.Invoke();
            waveCanceled = true;
            currWave++;
        }
    }

    public void WaveStartSpawning(Direction direction, int numberOfZombiesInWave)
    {
        waveCanceled = false;
        totalZombiesInWave = numberOfZombiesInWave;
        zombiesRemaining = totalZombiesInWave;
        waveSpawnStartTime = Time.timeSinceLevelLoad;
    }

    public void OnWaveZombieDeath()
    {
        zombiesRemaining--;
        
        if(zombiesRemaining <= 0)
        {
            OnWaveEndedEvent?.Invoke();
            // Zeroing the total also stops the timeout check in Update for this wave.
            totalZombiesInWave = 0;

            currWave++;
        }
    }
}
