/*
 * Puts a platform on its side's edge of the map; MiddleOfPlatform is its position, which is that
 * edge's midpoint after SetPositionAndSize.
 */
using UnityEngine;

public class SpawningPlatform : MonoBehaviour
{
    public Direction direction;

    public Vector3 MiddleOfPlatform { get { return transform.position; } }

    // at the middle of its side's edge (North +z, East +x), stretched along that edge
    public void SetPositionAndSize(float mapSize)
    {
        bool northSouth = direction == Direction.North || direction == Direction.South;
        // With mapSize 60, North goes to (0, y, 30) with x scale 60, and West goes to (-30, y, 0)
        // with z scale 60; the height stays as it was.
        float edge = direction == Direction.North || direction == Direction.East ? mapSize / 2 : -mapSize / 2;
        float y = transform.position.y;
        transform.position = northSouth ? new Vector3(0, y, edge) : new Vector3(edge, y, 0);

        Vector3 scale = transform.localScale;
        if (northSouth)
            scale.x = mapSize;
        else
            scale.z = mapSize;
        transform.localScale = scale;
    }
}
