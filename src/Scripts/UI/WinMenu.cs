/*
 * Shows the level-complete screen. Show compares this run's star grade with the best saved in
 * PlayerPrefs and schedules a pop-in, with sound, for each newly earned star. It also fills the
 * reward breakdown, pays the coins, saves a better grade and unlocks the next level. After the
 * stars, the rating handler's CompleteLevel callback leads to ShowOver, which tweens the menu in.
 * A notice that a new boat is affordable comes before or after that, according to
 * showTipBeforeShowButtons.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class WinMenu : MonoBehaviour {
	public RectTransform root;
	public AudioSource[] starEffect;
	public float starIntervalDelay=0.4f;
	public int newGrade;
	public int oldGrade;
	public RectTransform[] starsRectTransform;
	public int awardCoinCount;
	public Text totalCashText;
	public int newStarGradeCount;
	public Text newStarGradeCountText;
	public int newStarGradeSingleAwardCount;
	public Text newStarGradeSingleAwardCountText;
	public Text newStarGradeTotalAwardCountText;
	public int flyItemCount;
	public Text flyItemCountText;
	public int flyItemSingleAwardCount;
	public Text flyItemSingleAwardCountText;
	public Text flyItemTotalAwardCountText;
	public float timeLeftCount;
	public Text timeLeftCountText;
	public int timeLeftSingleAwardCount;
	public Text timeLeftSingleAwardCountText;
	public Text timeLeftTotalAwardCountText;
	public GameRunCtrl grl;

	public string countTextHead="x";
	public string singleRatioTextHead="x";
	public string timeLeftTrail="s";

	public MenuTipInfo tipInfo;
	public List<Button> levelButtons=new List<Button>();
	public Dock dock;

	public SpecialOffer winSpecialOffer;

	public float showDialogDelayTime=2;
	// Use this for initialization
	void Start () {
		root.localScale=new Vector3(0,0,0);
	}
	
	public bool showTipBeforeShowButtons=true;

	public void Show(){
		if (winSpecialOffer!=null)
		{
			winSpecialOffer.Init();
		}
		if (dock!=null)
		{
			dock.Show();
		}
		UITween.ShowTween("HouseAdWin");
		ZallalinSDKManager.GetInstance().SetCurrentLastLevel(Main.GetSingle().nowlevel);

		UITween.ShowTween("WinMenuBg");
		grl=Main.GetSingle().gamerunctrl;
		// A value of -1 marks a level with no saved entry. Show writes 0 for the next level to
		// unlock it with no stars.
		oldGrade=PlayerPrefs.GetInt("Level"+Main.GetSingle().nowlevel,-1);

		float timeline=0;


		for (int i=0;i<starsRectTransform.Length;i++)
		{
			starsRectTransform[i].localScale=Vector3.zero;
		}

		newGrade=grl.GetCircleGrade(grl.GetCirclesCrossCount());

		// Each star not earned before adds starIntervalDelay. With old grade 1 and new grade 3,
		// star one is shown at once, and stars two and three pop in at 0.4 s and 0.8 s.
		if (newGrade>=1)
		{
			if (oldGrade<1)
			{
				timeline+=starIntervalDelay;
				DOVirtual.DelayedCall(timeline,ShowStar1);
			}
			else
			{
				starsRectTransform[0].localScale=Vector3.one;
			}
		}
		if (newGrade>=2)
		{
			if (oldGrade<2)
			{
				timeline+=starIntervalDelay;
				DOVirtual.DelayedCall(timeline,ShowStar2);
			}
			else
			{
				starsRectTransform[1].localScale=Vector3.one;
			}
		}
		if (newGrade>=3)
		{
			if (oldGrade<3)
			{
				timeline+=starIntervalDelay;
				DOVirtual.DelayedCall(timeline,ShowStar3);
			}
			else
			{
				starsRectTransform[2].localScale=Vector3.one;
			}
		}

		// This stops a never-saved level from counting an extra star in FillInfo: a new grade of 2
		// gives 2 new stars, not 3.
		if (oldGrade<0)
		{
			oldGrade=0;
		}

		// FillInfo must run before GainCoin because it adds every reward into awardCoinCount.
		FillInfo();
		Main.GetSingle().GainCoin( awardCoinCount);
		if (oldGrade<newGrade)
		{
			PlayerPrefs.SetInt("Level"+Main.GetSingle().nowlevel,newGrade);
		}
		
		// Gives the next level grade 0 only if it has no entry, leaving any earned grade alone.
		if (PlayerPrefs.GetInt("Level"+(Main.GetSingle().nowlevel+1),-1)==-1)
		{
			PlayerPrefs.SetInt("Level"+(Main.GetSingle().nowlevel+1),0);
		}

		if (showTipBeforeShowButtons)
		{
			CheckIfShowEnouthCashToBuyNewBoat();
		}

		// Waits for the last star plus 0.5 s. ShowOver then runs from the rating handler's
		// completion callback.
		DOVirtual.DelayedCall(timeline+0.5f,()=>{
			RatemeLevelHandler.GetInstance().CompleteLevel(Main.GetSingle().nowlevel.ToString(),()=>{
				ShowOver();
			});
		});
	}
	
	void FillInfo()
	{
		// The clamp makes replays with an equal or lower grade pay no star reward.
		newStarGradeCount=Mathf.Clamp(newGrade-oldGrade,0,3);
		newStarGradeCountText.text=countTextHead+newStarGradeCount.ToString();
		newStarGradeSingleAwardCount=LevelTimeManager.GetInstance().GetGameWinGoldCoin(Main.GetSingle().nowlevel);
		newStarGradeSingleAwardCountText.text=singleRatioTextHead+newStarGradeSingleAwardCount.ToString();

		int singleAward=newStarGradeCount*newStarGradeSingleAwardCount;
		awardCoinCount+=singleAward;
		newStarGradeTotalAwardCountText.text=singleAward.ToString();

		flyItemCount=grl.flyItemTriggerCount;
		flyItemCountText.text=countTextHead+flyItemCount.ToString();
		
		flyItemSingleAwardCount=LevelTimeManager.GetInstance().flyItemFirstTriggerAwardCoinCount;
		flyItemSingleAwardCountText.text=singleRatioTextHead+flyItemSingleAwardCount.ToString();

		// The fly-item payout comes straight from the run controller, so the count and per-item
		// value above are only displayed.
		singleAward=grl.flyItemTotalAward;
		awardCoinCount+=singleAward;
		flyItemTotalAwardCountText.text=grl.flyItemTotalAward.ToString();


		// Truncates to one decimal: 12.37 s gives (int)123.7 / 10 = 12.3. With a ratio of 5, the
		// reward is (int)61.5 = 61.
		timeLeftCount=((int)(grl.gameTime*10)/10.0f);
		timeLeftCountText.text=countTextHead+timeLeftCount.ToString("f1")+timeLeftTrail;
		
		timeLeftSingleAwardCount=(int)LevelTimeManager.GetInstance().GetGameLeftTimeRatioArray(Main.GetSingle().nowlevel);
		timeLeftSingleAwardCountText.text=singleRatioTextHead+timeLeftSingleAwardCount.ToString();

		singleAward=(int)(timeLeftCount*timeLeftSingleAwardCount);
		awardCoinCount+=singleAward;
		timeLeftTotalAwardCountText.text=singleAward.ToString();

		
		totalCashText.text=awardCoinCount.ToString();
	}

	private void ShowOver()
	{

		UITween.ShowTween("WinMenu");
		if (!showTipBeforeShowButtons)
		{
			CheckIfShowEnouthCashToBuyNewBoat();
		}
	}

	public void CheckIfShowEnouthCashToBuyNewBoat()
	{
		int newBoatIndex=BoatUnlockPrices.GetInstance().HasEnouthCashToBuyNewBoat(Main.GetSingle().coin);
		if (newBoatIndex!=-1)
		{
			// Without a tip panel a dialog is used. The buttons are disabled here, and
			// EnableMenuButton is passed to the dialog as its callback.
			if (tipInfo==null)
			{
				DisableMenuButton();
			}
			DOVirtual.DelayedCall(showDialogDelayTime,()=>{
				ShowEnoughCashToBuyNewBoat(newBoatIndex);
			});
		}
	}

	public void ShowEnoughCashToBuyNewBoat(int boatIndex)
	{
		string showString= string.Format("You have enough cash to buy {0} now.",BoatUnlockPrices.GetInstance().GetBoatName(boatIndex));
		if (tipInfo==null)
		{
			Dialog.ShowDialog(showString,null,null,null,EnableMenuButton);
		}
		else
		{
			tipInfo.ShowTip(showString);
		}
	}

	[ContextMenu("GetButtonList")]
	public void GetButtonList()
	{
		levelButtons.Clear();
		// Fills the list that ToggleMenuButton works on with every child Button.
		levelButtons.AddRange(gameObject.GetComponentsInChildren<Button>());
	}
	[ContextMenu("DiableMenuButton")]
	public void DisableMenuButton()
	{
		ToggleMenuButton(false);
	}

	[ContextMenu("EnableMenuButton")]
	public void EnableMenuButton()
	{
		// A parameterless form for the context menu; the Button argument is unused.
		EnableMenuButton(null);
	}
	
	public void EnableMenuButton(Button evt)
	{
		ToggleMenuButton(true);
	}
	
	public void ToggleMenuButton(bool enable)
	{
		// Only the Button components are toggled, so the buttons stay visible.
		for (int i=0;i<levelButtons.Count;i++)
		{
			levelButtons[i].enabled=enable;
		}
	}

	void ShowStar1()
	{
		PlayStarEffect(0);
		UITween.ShowTween("Star1");
	}
	void ShowStar2()
	{
		// Each later star plays at a higher pitch.
		PlayStarEffect(1,1.2f);
		UITween.ShowTween("Star2");
	}
	void ShowStar3()
	{
		PlayStarEffect(2,1.4f);
		UITween.ShowTween("Star3");
	}


	public void PlayStarEffect(int index,float pitch=1)
	{
		if (!Main.GetSingle().isSoundOn)
		{
			return ;
		}
		// With an empty starEffect array the upper bound is -1, so Clamp returns -1 and the next
		// check returns. Indexes past the end play the last clip.
		index=Mathf.Clamp(index,0,starEffect.Length-1); 
		if (index==-1)
		{
			return;
		}
		if (starEffect[index].isPlaying)
		{
			starEffect[index].Stop();
		}
		starEffect[index].pitch=pitch;
		starEffect[index].Play();
	}
	
	public void Hide(){
		// Only restores TimeManager.scale to 1; no hide tween runs here.
		TimeManager.scale=1;
	}
}
