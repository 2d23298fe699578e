using UnityEngine;

[RequireComponent(typeof(UnityEngine.AI.NavMeshSurface))]
public class SpawnerPlatformsSetup : MonoBehaviour
{
    public WorldGenerator worldGenerator;
    public SpawningPlatform[] spawningPlatforms = new SpawningPlatform[4];

    private void Awake()
    {
        worldGenerator.onGenerateWorld += OnGenerateWorld;
    }

    /// <summary>
    /// Called after world generator initialised
    /// </summary>
    private void OnGenerateWorld()
    {
        // Scale and position platforms according to the world seed
        int i = 0;
        // Each prefab entry is replaced in place by its sized scene instance, and the prefab
        // object is deactivated.
        foreach(SpawningPlatform prefab in spawningPlatforms)
        {
            SpawningPlatform worldPlaceInstance = Instantiate(prefab.gameObject, worldGenerator.transform).GetComponent<SpawningPlatform>();
            worldPlaceInstance.SetPositionAndSize(worldGenerator.properties.mapSize);
            spawningPlatforms[i] = worldPlaceInstance;
            i++;

            // disable atributes of prefabs
            prefab.gameObject.SetActive(false);
        }
    }
}
