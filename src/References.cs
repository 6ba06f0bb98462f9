/// <summary>
/// Static values shared across scripts: the player, the stage index and the tempo in beats per
/// minute.
/// </summary>
public static class References
{
    public static PlayerMovement player;
    public static int stage = 0;
    public static float bpm = 120;
}
