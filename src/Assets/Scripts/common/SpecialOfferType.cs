/// <summary>
/// Three offer kinds with no explicit numbers: Pause 0, GameOver 1, Win 2.
/// </summary>
public enum SpecialOfferType
{
    Pause,
    GameOver,
    Win
}
