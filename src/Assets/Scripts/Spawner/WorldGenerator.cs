/*
 * Seeds GetRandom from properties.seed on Start before raising onGenerateWorld, so handlers draw
 * from a sequence that repeats for the same seed.
 */
using UnityEngine;

[System.Serializable]
public class WorldProperties
{
    public int seed;
    public float mapSize;
}

public class WorldGenerator : MonoBehaviour
{
    public WorldProperties properties;

    public System.Random GetRandom { get; private set; }

    public event System.Action onGenerateWorld;

    void Start()
    {
        GetRandom = new System.Random(properties.seed);
        onGenerateWorld?.Invoke();
    }
}
