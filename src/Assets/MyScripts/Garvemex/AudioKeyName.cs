/// <summary>
/// String keys that Main.PlaySound passes to AudioController.Play to choose a sound effect.
/// </summary>
public class AudioKeyName
{
	public const string gainCoin = "GainCoin";
	public const string payCoins = "PayCoins";

	public const string loseData = "LoseData";
	public const string customBoatColor = "GainCoin";

	public const string waterSpray = "waterSpray";
	
}
