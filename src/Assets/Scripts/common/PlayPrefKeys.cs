/*
 * Collects the string keys under which settings, selections, coins, upgrade levels, unlocks and
 * scores are saved, so every reader and writer of a value shares one spelling. Every member is
 * static or const, so no instance is needed even though the class derives from MonoBehaviour.
 */
using UnityEngine;

public class PlayPrefKeys : MonoBehaviour 
{
	/// <summary>
	/// These static properties return fixed strings like the constants below. Unlike const fields,
	/// they are evaluated at runtime and cannot appear in switch cases or attribute arguments.
	/// </summary>
	public static string defaultPlayerName
	{
		get { return "DefaultPlayerName"; }
	}
	
	public static string defaultTrafficDensity
	{
		get { return "DefaultTrafficDensity"; }
	}
	
	public const string soundValue = "SoundValue";
	
	public const string soundOn = "SoundOn";
	
	public const string musicValue = "MusicValue";
	
	public const string musicOn = "MusicOn";
	
	public const string controlType = "ControlType";
	
	public const string gameCoins = "GameCoins";
	
	public const string currentRacerIndex = "CurrentRacerIndex";
	
	public const string currentRoadType = "CurrentRoadType";
	
	public const string currentGameMode = "CurrentGameMode";
	
	public const string currentSceneType = "CurrentSceneType";
	
	public const string currentTimeType = "CurrentTimeType";
	
	public const string racerUnlock = "RacerUnlock";
	
	public const string engineCurrentLevel = "EngineCurrentLevel";
	/// <summary>
	/// Keys in this group end with a colon while their level keys do not. Editing any key string
	/// orphans values already saved under the old spelling.
	/// </summary>
	public const string engineUnlockFlagArray = "EngineUnlockFlagArray:";
	
	public const string handlingCurrentLevel = "HandlingCurrentLevel";
	public const string handlingUnlockFlagArray = "HandlingUnlockFlagArray:";
	
	public const string brakingCurrentLevel = "BrakingCurrentLevel";
	public const string brakingUnlockFlagArray = "BrakingUnlockFlagArray:";
	
	public const string frameCurrentLevel = "FrameCurrentLevel";
	public const string frameUnlockFlagArray = "FrameUnlockFlagArray:";
	
	public const string bodyColorCurrentIndex = "BodyColorCurrentIndex";
	public const string bodyColorUnlockFlagArray = "BodyColorUnlockFlagArray:";
	
	public const string wheelCurrentIndex = "WheelCurrentIndex";
	public const string wheelUnlockFlagArray = "WheelUnlockFlagArray:";
	
	public static string BestScore
	{
		get { return "BestScore"; }
	}
	
	/// <summary>
	/// Builds one key per rank by appending the number: rank 3 gives "HighScore3", and -1 gives
	/// "HighScore-1".
	/// </summary>
	public static string HighScore(int rankId)
	{
		return "HighScore" + rankId;
	}
	
	public static string RateGame
	{
		get { return "RateGame"; }
	}
	
	public const string newRecordCount = "NewRecordCount";
	
	public const string newRecordIndex = "NewRecordIndex";
	
	public const string roundIndex = "RoundIndex";
	
	public const string boatLoaderPosition = "BoatLoaderPosition";
	
	public const string boatLoaderRotation = "BoatLoaderRotation";
	
}
