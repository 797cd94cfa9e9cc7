/// <summary>
/// UI screens, from main and game to car selection and shop.
/// </summary>
public enum UIType
{
    Undefined,
    Main,
    Game,
    GameOver,
    Pause,
    Settings,
    EcoInfo,
    Tutorial,
    CarSelection,
    PowerUpShop
}
