public class GameLayers
{
    // Zwraca wartość jako bit tylko gdzie 1, używane do Raycast
    public static int LayerMask(int layer)
    {
        return 1 << layer;
    }

    // Zwraca wartość jako bit gdzie 1 jest objektem nie wybrany i funkcję 2
    public static int LayerMaskExcept(int layer)
    {
        return ~(1 << layer);
    }

    // Terrain jest to podłoże
    public static int Terrain { get { return 9; } }

    public static int DestroyableObjects { get { return 10; } }

    public static int Items { get { return 11; } }
}
