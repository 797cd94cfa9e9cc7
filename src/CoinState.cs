/// <summary>
/// States of a coin. Idle is the only one besides Undefined.
/// </summary>
public enum CoinState
{
    Undefined,
    Idle
}
