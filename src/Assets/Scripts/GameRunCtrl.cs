/*
 * Runs one race scene. It counts down the level or free-mode round timer, feeds steering and
 * throttle from on-screen buttons or the keyboard into the boat, and decides win, loss and round
 * end through delayed menus, interstitial ads and analytics events. Button handlers write to
 * tempSteerInput and tempMotorInput even while controls are disabled, and Update copies those
 * values to the boat once controlButtonEnableFlag is true again, so a button held through the
 * get-ready countdown takes effect when it ends. In level mode the buoy circles are ordered by
 * sibling index, revealed one after another and graded into stars; in free mode each passed circle
 * adds score. The boat's rigidbody stays kinematic from a reset until get-ready ends, and again
 * once a result menu opens.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class GameRunCtrl : MonoBehaviour {
	public DW_BoatController ship;
	public LevelTimeManager levelTimeManager;
	public PanCtrl steerAngleControl;
	public PowerCtrl enginePowerControl;	

	public Image[] leftImage;
	public Image[] rightImage;
	public Image[] forwardImage;
	public Image[] backwardImage;

	/// <summary>
	/// Set in Awake, so GetSingle returns the controller that woke most recently.
	/// </summary>
	private static GameRunCtrl instance;
	
	public Color buttonDownColor;
	public Color buttonUpColor;		
	
	public pausemenu pause;
	public pausemenu lose;	
	
	public WinMenu winMenu;	
	public FreeModePauseMenu freeModePause;
	public FreeModeWinMenu freeModeWinMenu;
	
	public bool ispause = false;
	public bool iswin = false;	
	public bool isLose = false;
	/// <summary>
	/// isLose marks the timer running out in level mode; isLosing marks that the lose menu has
	/// opened, so the lose countdown in Update fires only once.
	/// </summary>
	public bool isLosing = false;
	
	/// <summary>
	/// Both delays are counted down in Update before a result menu opens; the temp copies keep the
	/// configured values so ResetFreeModelData can restore them for every free-mode round.
	/// </summary>
	public float losekeepTime =  2.0f;
	public float winKeepTime =  3.0f;
	
	public float tempLoseKeepTime;
	public float tempWinKeepTime = 3f;	
	
	/// <summary>
	/// Remaining seconds; Update decrements it and clamps it at 0.
	/// </summary>
	public float gameTime = 20;	
	
	public List<CircleControl> buoyCircles = new List<CircleControl>();

	public bool isFristCamera = false;
	
	/// <summary>
	/// Set when the win menu opens; it stops the win countdown and keeps Update from releasing the
	/// kinematic rigidbody.
	/// </summary>
	public bool isWinning=false;	
	
	public TimeInfo timeInfo;			

	public float starGrade;    
	/// <summary>
	/// A third of the circle count, floored at 1; see GetBuoyCircleTriggerGrade.
	/// </summary>
	public float starUnitCircleCount;

	public int triggerCount;

	public AudioSource gameOverSound;	
	public bool showInstitialAdsInLevelStart;
	public bool showInstitialAdsInGameWin;
	public bool showInstitialAdsInGameOver;

	/// <summary>
	/// Defaults only; Start replaces all three with per-level values from LevelTimeManager.
	/// </summary>
	public int oneCoinCount = 150;
	public int twoCoinCount = 150;
	public int threeCoinCount = 150;

	public int flyItemTotalAward;
	public int flyItemTriggerCount;

	public Transform cirlceGradeInfos;
	public Transform cirlceScoreInfos;
	public Image[] circleStars;
	public Sprite circleStarDarkSprite;
	public Sprite circleStarLightSprite;

	public Text completeCircleCountText;
	public string completeCircleCounthead = "x ";
	public int crossCircleCount;	

	public int circleTotalScore;
	public Text circleAwardSingleScoreText;
	public string circleAwardSingleScoreTextHead;
	public string circleTotalScoreTextHead;
	public Text circleTotalScoreText;
	public string circleAwardTweenName = "CircleAwadeScore";

	public GetReady getReady;
	public SpeedInfo speedInfo;
	public CircleEndTrigger endTrigger;

	public Tutorial tutorial;

	public bool inFreeMode;

	/// <summary>
	/// Latest steering (-1, 0 or 1) and throttle requested by buttons or keys, kept here so that
	/// input given while controls are disabled is not lost.
	/// </summary>
	public float tempSteerInput;
	public float tempMotorInput;

	/// <summary>
	/// False during get-ready; it stops the timer and blocks direct input, pausing and camera
	/// changes.
	/// </summary>
	public bool controlButtonEnableFlag = true;	

	public static GameRunCtrl GetSingle()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		Main.GetSingle().gamerunctrl = this;
		// Level indices at or beyond freemodeLevelIndex run in free mode; Start and
		// ResetFreeModelData both branch on this.
		if(Main.GetSingle().nowlevel >= Main.GetSingle().freemodeLevelIndex)
		{
			inFreeMode = true;
		}
		else
		{
			inFreeMode = false;
		}
	}	

	// Use this for initialization
	void Start () 
	{
		// The ad call is wrapped so a failing SDK only logs and does not abort the rest of Start.
		try {
			Debug.Log("插入广告");
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		} catch {
			Debug.Log("插入广告 Error");
		}
		
		levelTimeManager = LevelTimeManager.GetInstance();
		
		if (!levelTimeManager.debugVersion)
		{
			GoogleAnalyticsV4.instance.LogEvent("Level", "" + Main.GetSingle().nowlevel, "--", 0);
		}

		tutorial = Tutorial.GetInstance();					
		endTrigger=CircleEndTrigger.GetSingle();
		oneCoinCount = LevelTimeManager.GetInstance().GetGameWinCopperCoin(Main.GetSingle().nowlevel);
		twoCoinCount = LevelTimeManager.GetInstance().GetGameWinGilverCoin(Main.GetSingle().nowlevel);
		threeCoinCount = LevelTimeManager.GetInstance().GetGameWinGoldCoin(Main.GetSingle().nowlevel);

		UITween.HideTween("HouseAd");
		
		enginePowerControl.gameObject.SetActive(false);

		// Rebuilds the list from every CircleControl in the scene, so list order is undefined
		// until the sort below.
		buoyCircles.Clear();
		buoyCircles.AddRange(FindObjectsOfType<CircleControl>());		

		ship=DW_BoatController.GetSingle();
		
		freeModePause.winHighScore.gameObject.SetActive(false);
		freeModeWinMenu.winHighScore.gameObject.SetActive(false);		

		if (Main.GetSingle().nowlevel < Main.GetSingle().freemodeLevelIndex)
		{
			// Sibling order sets the gate order: circles at sibling indices 3, 1, 2 become
			// positions 0, 1, 2. Only the first stays visible, and CircleOnTriggerEnter reveals
			// the rest one at a time.
			buoyCircles.Sort (delegate(CircleControl a, CircleControl b) {
				return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
			});
			for (int i = 0;i < buoyCircles.Count; i++) {
				if (i != 0) {
					buoyCircles [i].HideCircle (0);
				}
				buoyCircles [i].ResetCircleValue ();
			}
		}

		// Draws the initial star row and the "x 0/N" count text.
		UpDateCirclesGradeState();
		// Captures the configured delays before ResetFreeModelData, which restores from these
		// copies, runs.
		tempLoseKeepTime = losekeepTime;
		tempWinKeepTime = winKeepTime;
		
		ResetFreeModelData();		
	}

	/// <summary>
	/// Returns the scene to the start of a level or free-mode round: clears the result flags,
	/// restores the delays, loads the time for the level or round, shows the star panel or the
	/// score panel by scaling the other to zero, releases every control and freezes the boat. Start
	/// and OnNextRound call it.
	/// </summary>
	void ResetFreeModelData()
	{
		ispause = false;
		iswin = false;
		isLose = false;
		isLosing = false;
		isFristCamera = false;
		isWinning = false;

		losekeepTime = tempLoseKeepTime;
		winKeepTime = tempWinKeepTime;	

		flyItemTotalAward = 0;

		if (!inFreeMode)
		{
			gameTime = levelTimeManager.GetGameTime(Main.GetSingle().nowlevel);

			cirlceGradeInfos.localScale = Vector3.one;
			cirlceScoreInfos.localScale = Vector3.zero;
		}
		else
		{
			gameTime = levelTimeManager.GetRoundTime(levelTimeManager.currentFreeModeRoundIndex);
			cirlceGradeInfos.localScale = Vector3.zero;
			cirlceScoreInfos.localScale = Vector3.one;
		}

		timeInfo.FreshTime (gameTime);
		
		FreshFreeModeScores();

		// Calling the release handlers zeroes any held steering or throttle and restores the
		// released button colour.
		OnLeftUp();
		OnRightUp();
		OnForwardUp();
		OnBackwardUp();
		OnBrakeUp();

		// The get-ready light runs only when there is no tutorial or the tutorial has no entry
		// (-1) for this level.
		if (Tutorial.GetInstance () == null || Tutorial.GetInstance ().GetTargetTutorilLevelIndex (Main.GetSingle ().nowlevel) == -1) {
			ShowGetReady (1); 
		}
		
		// Stays kinematic until Update sees get-ready finished with no result pending.
		ship.GetComponent<Rigidbody>().isKinematic = true;
	}

	public  void ChangeView() {
		if (!controlButtonEnableFlag) {
			return;
		}
		DW_BoatController.GetSingle().NextShipCamera();
	}	

	void Update () 
	{
		// The timer runs only when not won, not paused and not in get-ready; in level mode it also
		// stops once the track is finished, and in both modes while controls are disabled.
		if (!iswin && !getReady.inGetReady && !ispause)
		{
			if (!inFreeMode)
			{
				if (endTrigger != null && !endTrigger.racingTrackFinish && controlButtonEnableFlag)
				{
					gameTime -= Time.deltaTime;
				}
			}
			else
			{
				if (controlButtonEnableFlag)
				{
					gameTime -= Time.deltaTime;
				}
			}
	
			// Hitting zero loses only in level mode; free mode ends the round through the block
			// further down.
			if (gameTime <= 0) 
			{
				gameTime = 0;
			
				if (!inFreeMode)
					isLose = true;
			}
	
			timeInfo.FreshTime (gameTime);
		}


		if (controlButtonEnableFlag)
		{
			// Re-applies buffered input after controls are enabled again; FloatEqule skips writing
			// a value the boat already holds.
			if (!tempSteerInput.FloatEqule(ship.ctrldir))
				ship.ctrldir = tempSteerInput;

			if(!tempMotorInput.FloatEqule(ship.motodir))
				ship.motodir = tempMotorInput;
		}
		

		speedInfo.SetSpeed(ship.GetComponent<Rigidbody>().velocity.magnitude);
			
		// Once iswin is set, this waits winKeepTime seconds (3 by default) before pausing, showing
		// the win menu and freezing the boat; isWinning makes it run once.
		if (iswin && !isWinning && !inFreeMode)
		{
			winKeepTime -= Time.deltaTime;
			
			if(winKeepTime<=0)
			{
				ispause=true;
				isWinning = true;

				try {
					Debug.Log("插入广告");
					SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
				} catch {
					Debug.Log("插入广告 Error");
				}

				winMenu.Show();
				GoogleAnalyticsV4.instance.LogEvent("LevelWin", "" + Main.GetSingle().nowlevel, "User Boat Index : " + Main.GetSingle().nowBoatIndex + " Left Time : " + gameTime, 0);
				
				ship.GetComponent<Rigidbody> ().isKinematic = true;
			}
		}
		
		// A free-mode round ends when time runs out. After winKeepTime, ShowFreeWin opens the
		// menu, and its ispause guard stops later frames from reopening it.
		if (inFreeMode && gameTime <= 0)
		{
			winKeepTime -= Time.deltaTime;
			
			if(winKeepTime<=0)
			{
				ShowFreeWin ();
			}
		}
		
		if (endTrigger != null)
		{
			// Same delayed pattern for a loss. A finished track cancels a pending loss, for
			// example when the boat crosses the finish as the timer expires.
			if (isLose && !isLosing && !endTrigger.racingTrackFinish)
			{
				losekeepTime -= Time.deltaTime;
				
				if(losekeepTime<=0)
				{
					ispause=true;
					isLosing = true;

					try {
						Debug.Log("插入广告");
						SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
					} catch {
						Debug.Log("插入广告 Error");
					}
				
					lose.Show();
				
					GoogleAnalyticsV4.instance.LogEvent("LevelLose", "" + Main.GetSingle().nowlevel, "User Boat Index : " + Main.GetSingle().nowBoatIndex, 0);

					gameOverSound.mute = !Main.GetSingle().isSoundOn;
					
					gameOverSound.Play();

					ship.GetComponent<Rigidbody> ().isKinematic = true;
				}
			}
			else if (endTrigger.racingTrackFinish)
			{
				isLose = false;
				isLosing = false;
			}
		}

		// Keyboard input is read only on PC; after a result or timeout, motor and steering are
		// zeroed every frame.
		if (!isLose && !iswin && gameTime > 0)
		{
			if (ExtensionMethod.PcPlatform && !ispause && gameTime > 0)
			{
				CheckShipPcInput ();
			}
		}
		else
		{
			ship.motodir=0;
			ship.ctrldir=0;
		}

		// Releases the rigidbody once get-ready is over and no win or lose menu is showing.
		if (!getReady.inGetReady && !isWinning && !isLosing && ship.GetComponent<Rigidbody> ().isKinematic) 
		{
			ship.GetComponent<Rigidbody> ().isKinematic = false;
		}
	}
	
	/// <summary>
	/// Arrows and WASD, plus Shift or J for the brake, go through the same handlers as the
	/// on-screen buttons, so both paths share the buffering and the colour changes.
	/// </summary>
	public void CheckShipPcInput()
	{
		if (!isLose && !iswin)
		{
			if (Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.A)) 
			{
				OnLeftDown ();
			}

			if (Input.GetKeyUp (KeyCode.LeftArrow) || Input.GetKeyUp (KeyCode.A)) 
			{
				OnLeftUp ();
			}

			if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.D)) 
			{
				OnRightDown ();
			}

			if (Input.GetKeyUp (KeyCode.RightArrow) || Input.GetKeyUp (KeyCode.D)) 
			{
				OnRightUp ();
			}

			if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.W)) 
			{
				OnForwardDown ();
			}

			if (Input.GetKeyUp (KeyCode.UpArrow) || Input.GetKeyUp (KeyCode.W)) 
			{
				OnForwardUp ();
			}

			if (Input.GetKeyDown (KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.S)) 
			{
				OnBackwardDown ();
			}

			if (Input.GetKeyUp (KeyCode.DownArrow) || Input.GetKeyUp (KeyCode.S)) 
			{
				OnBackwardUp ();
			}
			
			if (Input.GetKeyDown(KeyCode.LeftShift) ||Input.GetKeyDown(KeyCode.RightShift)||Input.GetKeyDown(KeyCode.J)) 
			{
				OnBrakeDown ();
			}

			if (Input.GetKeyUp (KeyCode.LeftShift)||Input.GetKeyUp(KeyCode.RightShift)||Input.GetKeyUp(KeyCode.J)) 
			{
				OnBrakeUp ();
			}
		}
		else
		{
			ship.motodir=0;
			ship.ctrldir=0;
			ship.onBrakeState = false;
		}
	}

	public void OnLeftDown() 
	{
		// Buffered and coloured before the enable check, so a press during get-ready is applied by
		// Update later.
		tempSteerInput = -1;

		SetButtonImageColor(leftImage, buttonDownColor);

		if (!controlButtonEnableFlag)
		{
			return;
		}

		ship.ctrldir = -1;		
	}
	
	public void OnLeftUp() 
	{
		// Clears only if still steering left, so pressing right and then releasing left keeps
		// steering at 1.
		if (tempSteerInput.FloatEqule(-1))
			tempSteerInput = 0;

		if (ship.ctrldir.FloatEqule(-1))
			ship.ctrldir = 0;

		SetButtonImageColor(leftImage, buttonUpColor);
	}
	
	public void OnRightDown() 
	{
		tempSteerInput = 1;
		SetButtonImageColor(rightImage, buttonDownColor);

		if (!controlButtonEnableFlag)
		{
			return;
		}

		ship.ctrldir = 1;		
	}
	
	public void OnRightUp() 
	{
		if (tempSteerInput.FloatEqule(1))
			tempSteerInput = 0;

		if (ship.ctrldir.FloatEqule(1))
			ship.ctrldir = 0;

		SetButtonImageColor(rightImage, buttonUpColor);
	}
	
	public void OnForwardDown() 
	{
		tempMotorInput = 1;
		SetButtonImageColor(forwardImage, buttonDownColor);

		if (!controlButtonEnableFlag)
		{
			return;
		}

		ship.motodir = 1;		
	}
	
	public void OnForwardUp() 
	{
		if (tempMotorInput.FloatEqule(1))
			tempMotorInput = 0;

		if (ship.motodir.FloatEqule(1))
			ship.motodir = 0;

		SetButtonImageColor(forwardImage, buttonUpColor);
	}
	
	public void OnBackwardDown() 
	{
		tempMotorInput = -1;
		SetButtonImageColor(backwardImage, buttonDownColor);

		if (!controlButtonEnableFlag)
		{
			return;
		}

		ship.motodir = -1;		
	}
	
	public void OnBackwardUp() 
	{
		if (tempMotorInput.FloatEqule(-1))
			tempMotorInput = 0;

		if (ship.motodir.FloatEqule(-1))
			ship.motodir = 0;

		SetButtonImageColor(backwardImage, buttonUpColor);
	}

	/// <summary>
	/// Tints every image of one on-screen button (which can have several parts) in pressed or
	/// released colour.
	/// </summary>
	public void SetButtonImageColor(Image[] targetArray, Color targetColor)
	{
		for (int i = 0; i < targetArray.Length; i++)
		{
			targetArray[i].color = targetColor;
		}
	}
	
	public void OnBrakeDown() 
	{
		// The brake bypasses the buffer and the enable flag and goes straight to the boat.
		ship.onBrakeState = true;
	}
	
	public void OnBrakeUp() 
	{
		ship.onBrakeState = false;
	}
	
	public void LevelSelect() 
	{
		Loading.LoadScene(SceneNameKey.levelselect, LoadingType.Normal, null, 0.5f, true);
	}
	
	public void OnGarage() 
	{
		Debug.Log ("On Garage");
		Loading.LoadScene(SceneNameKey.garageScene, LoadingType.Normal, null, 0.5f, true);
	}
	
	public void GoMain() 
	{
		Loading.LoadScene(SceneNameKey.cover, LoadingType.Normal, null, 0.5f, true);
	}
	
	public void NextLevel(Button nextLevelButton) 
	{
		// Disabled at once so a second tap cannot advance two levels.
		nextLevelButton.enabled = false;

		// On the last level (nowlevel equal to totalLevel) it opens the garage; otherwise it
		// increments the level and reloads the scene.
		if (Main.GetSingle().nowlevel == Main.GetSingle().totalLevel)
		{
			OnGarage();
		}
		else
		{
			Main.GetSingle().nowlevel++;
			ResetLevel();
		}
	}

	public  void ShowPause()
	{
		// Pausing is refused after a win, after the finish, and while controls are disabled, which
		// includes get-ready.
		if (iswin || (endTrigger != null && endTrigger.racingTrackFinish) || !controlButtonEnableFlag)
			return;
		
		ispause = true;

		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);

		if (!inFreeMode)
		{
			pause.Show();
		}
		else
		{
			freeModePause.Show();
		}
	}
	
	public  void HidePause()
	{
		ispause = false;
		
		if (!inFreeMode)
		{
			pause.Hide();
		}
		else
		{
			freeModePause.Hide();
		}

		// Resuming runs a 0.5 s get-ready countdown, which disables the controls until it ends.
		ShowGetReady(0.5f);
	}

	public void ShowFreeWin()
	{
		// The ispause guard lets Update call this every frame after timeout while the menu opens
		// only once.
		if (ispause)
		{
			return;
		}
		
		ispause = true;

		try 
		{
			Debug.Log("插入广告");
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		} 
		catch 
		{
			Debug.Log("插入广告 Error");
		}
		
		freeModeWinMenu.Show();
	}

	public void HideFreeWin()
	{
		// Skips if not paused, so a second call does not restart get-ready.
		if (!ispause)
		{
			return;
		}
		
		ispause = false;
		freeModeWinMenu.Hide();
		
		ShowGetReady(0.5f);
	}

	[ContextMenu("OnNextRound")]
	public void OnNextRound()
	{
		// The round index advances before ResetFreeModelData, so GetRoundTime reads the new
		// round's time.
		levelTimeManager.currentFreeModeRoundIndex ++;
		HideFreeWin();
		ResetFreeModelData();		
	}
	
	public  void ResetLevel() 
	{
		Loading.LoadLevel();
	}

	/// <summary>
	/// Linear search for the circle nearest to targetPosition; an empty list returns null, and on a
	/// tie the earlier entry wins because the comparison is strict.
	/// </summary>
	public CircleControl GetCloseCircle(List<CircleControl> circleList, Vector3 targetPosition)
	{
		float tempDistance = float.MaxValue;
		float tempTargetDistance = float.MaxValue;
		Vector3 targetDir = Vector3.zero;
		int tempIndex = -1;
		
		for (int i = 0; i < circleList.Count; i++)
		{
			targetDir = circleList[i].transform.position - targetPosition;
			tempTargetDistance = targetDir.magnitude;
			if (tempTargetDistance < tempDistance)
			{
				tempDistance = tempTargetDistance;
				tempIndex = i;
			}
		}

		if (tempIndex == -1)
		{
			return null;
		}
		
		return circleList[tempIndex];
	}

	public void AddBuoyCircle(CircleControl targetCircle)
	{
		// Destroyed entries are purged first; then the circle is added only if it is not already
		// listed.
		CheckNullBuoyCircle ();
		
		if (!buoyCircles.Contains (targetCircle))
		{
			buoyCircles.Add (targetCircle);
		}
	}
	
	public float GetBuoyCircleTriggerGrade(int targetCount)
	{
		// Three stars are spread over the circle count: with 9 circles the unit is 3, so 7
		// triggers grade 2.33. Below 3 circles the unit is 1, and the grade equals the count.
		starUnitCircleCount = buoyCircles.Count / 3f;

		if (starUnitCircleCount < 1)
		{
			starUnitCircleCount = 1;
		}
		
		starGrade = targetCount / starUnitCircleCount;

		return starGrade;
	}

	public int GetCirclesCrossCount()
	{
		int tempTriggerCount = 0;
		
		for ( int i = 0; i < buoyCircles.Count; i++)
		{
			if (buoyCircles[i].hasCrossTrigger)
				tempTriggerCount ++;
		}

		return tempTriggerCount;
	}

	public int GetCirclesMissCount()
	{
		int tempTriggerCount = 0;
		
		for ( int i = 0; i < buoyCircles.Count; i++)
		{
			if (buoyCircles[i].missTriggerFlag)
				tempTriggerCount ++;
		}

		return tempTriggerCount;
	}

	public int GetCirclesTriggerCount()
	{
		int tempTriggerCount = 0;
		
		for ( int i = 0; i < buoyCircles.Count; i++)
		{
			// Counts circles resolved either way, crossed or missed; CircleOnTriggerEnter compares
			// this with the total to detect the last circle.
			if (buoyCircles[i].missTriggerFlag || buoyCircles[i].hasCrossTrigger)
				tempTriggerCount ++;
		}

		return tempTriggerCount;
	}

	public int GetCirclesUnmissCount()
	{
		int tempTriggerCount = 0;
		
		for ( int i = 0; i < buoyCircles.Count; i++)
		{
			// Also counts circles not reached yet, since those have no miss flag.
			if (!buoyCircles[i].missTriggerFlag)
				tempTriggerCount ++;
		}
		return tempTriggerCount;
	}

	public void OnFlyItemTriggerEnter(FlyItem targetFlyItem)
	{
		// In level mode each item pays its coin award once; in free mode every entry shows the
		// time bonus while not paused.
		if (targetFlyItem.hasBeenTrigger && !inFreeMode)
		{
			return;
		}

		if (inFreeMode)
		{
			if (!ispause)
			{
				TimeIncrease.GetInstance().Show(levelTimeManager.flyitemGainTimeCount);
			}
		}
		else
		{
			targetFlyItem.hasBeenTrigger = true;
			flyItemTotalAward += LevelTimeManager.GetInstance().flyItemFirstTriggerAwardCoinCount;
			flyItemTriggerCount ++;			
		}
	}
	
	public void CircleOnTriggerEnter(CircleControl targetCircleControl)
	{
		// Free mode scores each circle, updates the totals, removes the circle from the maker and
		// destroys it one second after its hide tween ends.
		if (inFreeMode)
		{
			if (!ispause)
			{
				crossCircleCount ++;

				circleTotalScore += LevelTimeManager.GetInstance().circleSingleScore;

				circleAwardSingleScoreText.text = circleAwardSingleScoreTextHead + LevelTimeManager.GetInstance().circleSingleScore.ToString();
				UITween.ShowTween (circleAwardTweenName);

				CircleTriggerMakerManager.GetInstance ().RemoveCircle (targetCircleControl.gameObject);

				FreshFreeModeScores();
				Destroy(targetCircleControl.gameObject, targetCircleControl.circleTween.hideTime + 1f);
				TimeIncrease.GetInstance().Show(levelTimeManager.flyitemGainTimeCount);
			}
		}
		else
		{
			// When every circle is resolved the boat looks toward the end trigger; otherwise the
			// circle after this one, in sibling order, is shown.
			if (GetCirclesTriggerCount() == buoyCircles.Count)
			{
				DW_BoatController.GetSingle().boatLookPark.SetLookTarget(CircleEndTrigger.GetSingle().transform);
			}
			else
			{
				int tempIndex = buoyCircles.IndexOf (targetCircleControl);
				if (tempIndex != -1)
				{
					tempIndex ++;
					if (tempIndex < buoyCircles.Count)
					{
						buoyCircles [tempIndex].ShowCircle ();
					}
				}
			}

			UpDateCirclesGradeState();
		}
	}

	public void FreshFreeModeScores()
	{
		circleTotalScoreText.text = circleTotalScoreTextHead + circleTotalScore.ToString();
	}

	public void UpDateCirclesGradeState()
	{
		FreeCircleCountState();
		
		int litStarCount = GetCircleGrade(GetCirclesCrossCount());
		for (int i = 0; i < circleStars.Length; i++)
		{
			if (i < litStarCount)
			{
				circleStars[i].sprite = circleStarLightSprite;
			}
			else
			{
				circleStars[i].sprite = circleStarDarkSprite;
			}
		}
	}
	
	public int GetCircleGrade(int count)
	{
		int tempStarGrade = 0;

		// Compares the crossed fraction with the thresholds from highest to lowest: 7 of 10 gives
		// 0.7, which earns 2 stars if starGradePercent[1] ≤ 0.7 < starGradePercent[2]. With no
		// circles and none crossed, 0/0 is NaN, every comparison fails, and the grade is 0.
		if (count * 1f / buoyCircles.Count >= levelTimeManager.starGradePercent[2])
		{
			tempStarGrade = 3;
		}
		else if (count * 1f / buoyCircles.Count >= levelTimeManager.starGradePercent[1])
		{
			tempStarGrade = 2;
		}
		else if (count * 1f / buoyCircles.Count >= levelTimeManager.starGradePercent[0])
		{
			tempStarGrade = 1;
		}
		else
		{
			tempStarGrade = 0;
		}

		return tempStarGrade;
	}
	
	void FreeCircleCountState()
	{
		crossCircleCount = GetCirclesCrossCount();
		// Renders as head + crossed/total, for example "x 3/10".
		completeCircleCountText.text = completeCircleCounthead + crossCircleCount.ToString() + "/" + buoyCircles.Count;
	}
	
	public int GetCloseHalfStarGrade(int targetCount)
	{
		return FloorToInt(GetBuoyCircleTriggerGrade(targetCount));
	}
	
	/// <summary>
	/// Rounds half up for non-negative grades: 2.5 gives 3.5, which truncates to 3, and 2.4
	/// truncates to 2.
	/// </summary>
	public int FloorToInt(float targetStarGrade)
	{
		if (targetStarGrade - Mathf.FloorToInt(targetStarGrade) >= 0.5f)
		{
			targetStarGrade += 1;
		}
		
		return (int)targetStarGrade;
	}

	public void CheckNullBuoyCircle()
	{
		for (int i = 0;i < buoyCircles.Count;i ++)
		{
			if (buoyCircles[i] == null)
			{
				// Unity's overloaded null check also catches destroyed circles; the i-- keeps the
				// element that shifts into slot i from being skipped.
				buoyCircles.RemoveAt(i);
				i --;
			}
		}
	}

	public void EndSubmit()
	{
	}

	public  void ShowGetReady(float delayTime)
	{
		// Disables controls, finishes any loading screen at once so it does not cover the light,
		// then starts the light after delayTime seconds.
		GetSingle().ToggleControlButtonEnable(false);
		
		CheckLoading ();

		getReady.InitTrafficLightShowDelay(delayTime);
	}

	public static void CheckLoading()
	{
		if (Loading.GetInstance() != null)
		{
			Loading.GetInstance().FinishImmediate();
		}
	}
	
	public void ToggleControlButtonEnable(bool targetFlag)
	{
		Debug.Log ("ToggleControlButtonEnable : " + targetFlag + " Time " + Time.time);
		controlButtonEnableFlag = targetFlag;
	}
	
	[ContextMenu("AddLevelId")]
	public void AddLevelId()
	{
		// Editor context-menu hook that sends a random level id to the rate-me handler and shows a
		// tip when its callback fires.
		RatemeLevelHandler.GetInstance ().CompleteLevel (Random.Range (int.MinValue, int.MaxValue).ToString (), () => 
		{
			MessageBox.ShowTip ("Show Button","OK",null);
		});
	}
}
