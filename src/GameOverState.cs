/// <summary>
/// Reasons a game ends: no fuel, crash or engine damage.
/// </summary>
public enum GameOverState
{
    Undefined,
    NoFuel,
    Crash,
    EngineDamage
}
