/// <summary>
/// Modes by which level totals and saved progress are looked up.
/// </summary>
public enum GameMode
{
    GameMode_001,
    GameMode_002,
}
