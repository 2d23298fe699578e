using UnityEngine;

[RequireComponent(typeof(Item))]
public class MakeNoiseOnItemUse : MonoBehaviour
{
    public float noiseRange = 15f;

    private void Awake()
    {
        GetComponent<Item>().OnUseWhileInToolbarEvent += MakeNoise;
    }

    /// <summary>
    /// For now noises such as building placing, repairing or axe hitting are fake noise - they do not have any physical
    /// sound effect. It is up them whose sound should they add in future.
    /// 
    /// If you want to add sound to placing, repairing or hitting - use MakeNoise(Vector3 pos) and depending on that you change sound effect.
    /// All noises should mean only visual noise for now.
    /// </summary>
    private void MakeNoise(Player player)
    {
        NoiseController.Instance.AddNoise(new ObjectNoise(transform.position, noiseRange));
    }
}
