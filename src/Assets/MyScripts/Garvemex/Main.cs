/*
 * Game-wide state kept across scenes: current level, boat, coin balance and sound settings, all
 * loaded from PlayerPrefs in Awake. Coins are saved on every change through GainCoin or PayCoins;
 * settings and the boat are saved only by their Save methods. Coin changes also refresh the
 * GameCoins display and play a sound. GetSingle creates the object from a Resources prefab on
 * first use.
 */
using UnityEngine;

public class Main : MonoBehaviour {

	public static Main main;

    public int totalLevel = 20;
    public int freemodeLevelIndex = 100;

	public int nowlevel = 0;
	public int nowBoatIndex = 0;

	#region coin

    public int coin = 0;
	public int maxCoin = 999999999;

    #endregion


    #region gamerun
    public GameRunCtrl gamerunctrl;
    #endregion
	
	void Awake()
	{
        LoadSetting();
        LoadCoinData();
        LoadBoatData();
        // When a level scene is opened directly, the level number is taken from its name, so
        // "Level7" sets nowlevel to 7. The levelselect check keeps that scene out of the parse,
        // and a name that does not parse leaves nowlevel unchanged.
        if (Application.loadedLevelName.Contains(SceneNameKey.LevelHead) && Application.loadedLevelName != SceneNameKey.levelselect)
        {
            int thenewlevel = nowlevel;
            if (int.TryParse(Application.loadedLevelName.Substring(SceneNameKey.LevelHead.Length), out thenewlevel))
            {
                nowlevel = thenewlevel;
            }
        }
	}

	[ContextMenu ("LoadBoatData")]
	public void LoadBoatData()
	{
		nowBoatIndex = PlayerPrefs.GetInt("BoatIndex",nowBoatIndex);
	}

	[ContextMenu ("SaveBoatData")]
	public void SaveBoatData()
	{
		PlayerPrefs.SetInt("BoatIndex", nowBoatIndex);
	}

	public void LoadCoinData()
	{
		// A missing Coin key starts the player with LevelTimeManager's defaultCoinCount.
		coin = PlayerPrefs.GetInt("Coin", LevelTimeManager.GetInstance().defaultCoinCount);
	}

	public void GainCoin(int additionCoin, bool playCoinSound = true)
	{
        Debug.Log("GainCoin " + additionCoin);
		coin += additionCoin;
		GameCoins.FreshCoinCount();

		if(playCoinSound)
		{
			PlaySound(AudioKeyName.gainCoin);
		}

		SaveCoinData();
	}

    public bool EnoughtCoin(int targetCoinCount)
    {
        if (coin >= targetCoinCount)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

	public bool PayCoins(int targetCoinCount)
	{
		// Fails with no change and no sound when the balance is too low; an exact balance is
		// allowed and leaves 0.
		if(coin >= targetCoinCount)
		{
			coin -= targetCoinCount;
			GameCoins.FreshCoinCount();
			SaveCoinData();


			PlaySound(AudioKeyName.payCoins);
			return true;
		}
		else
		{
			return false;
		}
	}

	public void SaveCoinData()
	{
		PlayerPrefs.SetInt("Coin", coin);
	}

	#region setingBlock
	public bool isMusicOn = true;
	public bool isSoundOn = true;

	public void SaveSetting()
	{
		// Stored as the strings "True" or "False"; bool.Parse in LoadSetting accepts either case.
		PlayerPrefs.SetString("isMusicOn", isMusicOn.ToString());
		PlayerPrefs.SetString("isSoundOn", isSoundOn.ToString());

		BgMusicControl.GetInstance().PlayBgMusic(1 ,!isMusicOn);
	}

    public void LoadSetting()
    {
        isMusicOn = bool.Parse(PlayerPrefs.GetString("isMusicOn", "true"));
        isSoundOn = bool.Parse(PlayerPrefs.GetString("isSoundOn", "true"));
    }
	#endregion

	/// <summary>
	/// Instantiates the "Main" prefab from Resources when no instance is set and keeps it across
	/// scene loads; later calls return that same object.
	/// </summary>
	public static Main GetSingle()
	{
		if(main == null)
		{
			GameObject go = Instantiate( Resources.Load("Main")) as GameObject;
			main = go.GetComponent<Main>();
			DontDestroyOnLoad(main);
			return main;
		}
		else
		{
			return main;
		}
	}

	public void PlaySound(string id)
	{
		const float pitch = 0f;
		const float range = 0f;
		
		// Muting plays the sound at volume 0 instead of skipping the call; pitch and range are
		// passed as 0.
		float volume = isSoundOn ? 1 : 0;
		
		AudioController.Play(id, volume, pitch, range);
	}

	/// <summary>
	/// Editor action: saves the boat index, then reloads the active scene by its index.
	/// </summary>
	[ContextMenu("ReLoadCurrentLevel")]
	public void ReLoadCurrentLevel()
	{
		SaveBoatData();
		Application.LoadLevel(Application.loadedLevel);
	}
}
