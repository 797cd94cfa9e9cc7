/// <summary>
/// Overall game states, from idle through running, game over and pause.
/// </summary>
public enum GameState
{
    Undefined,
    Idle,
    Running,
    GameOver,
    Pause
}
