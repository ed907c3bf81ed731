/// <summary>
/// Static game-over and pause flags, kill count and points, kept across scene loads.
/// </summary>
public class Constants
{
    public static bool isgameover;
    public static bool Isgamepaused;
    public static int totalenemieskilled;
    public static int gunpoints;
}
