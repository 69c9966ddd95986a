/// <summary>
/// One state per screen: title, level select, play and result.
/// </summary>
public enum GameState
{
    GameState_mainUI,
    GameState_selPassUI,
    GameState_playUI,
    GameState_resultUI,
}
