/*
 * Changes scenes either directly or through a loading-screen prefab that survives the scene
 * change. The prefab counts down delays, starts the load, animates a progress bar and then
 * destroys itself. LoadScene sets up the instance; Update then runs in a fixed order: loadingDelay
 * ending in LoadTargetScene, then loadingDelayAfterShowAds ending in LoadTargetSceneAfterShowAd,
 * then loadingDelayAfter. Progress advances only once all three are zero. Progress comes from the
 * AsyncOperation for async loads and from a normalLoadingTime timer otherwise. After completion
 * the callback runs once, and the object destroys itself after loadingDestroyInterval of unscaled
 * time.
 */
using UnityEngine;
using UnityEngine.UI;



public class Loading : MonoBehaviour {

	#region fields
	public RectTransform loadingRoot;
	
	/// <summary>
	/// Degrees per visible step; the spinner snaps to multiples of this.
	/// </summary>
	public float rotationStepUnit = 45;
	public float fillSlotXLocalPositionRotationSpeed = 1;
	
	public float moveStepUnit = 45;
	public float fillSlotmoveXLocalPositionMoveSpeed = 1;

	
	public RectTransform[] maskers;
	/// <summary>
	/// Each entry is the x range (x = start, y = end) that the masker at the same index slides
	/// across; FreshPosition fills them in order.
	/// </summary>
	public Vector2[] maskerLocalPositionLimit;
	
	public RectTransform[] fillSlotRotation;
	public Vector2 fillSlotXLocalPositionRotationRepeat;
	public Vector3 tempFillSlotLocalRotation;
	public Vector3 targetFillSlotLocalRotation;
	
	public RectTransform[] fillSlotMove;
	public Vector2 fillSlotXLocalPositionMoveRepeatMove;
	public Vector3 tempFillSlotLocalMove;
	public Vector3 targetFillSlotLocalMove;
	
	public Text percentText;
	
	public float normalLoadingTime = 1.0f;
	
	/// <summary>
	/// Stored as a fraction from 0 to 1 despite the name; FreshPosition multiplies it by 100 for
	/// the text.
	/// </summary>
	public float loadingProcessPercent = 0;
	public LoadingType loadingType = LoadingType.Async;
	public string loadingTargetScene;
	public AsyncOperation loadingAsyncOperation;
	
	public bool loadingComplete = false;
	/// <summary>
	/// Seconds of unscaled time the finished overlay stays before destroying itself;
	/// FinishImmediate sets it below zero so the next Update destroys it.
	/// </summary>
	public float loadingDestroyInterval = 0.1f;

    public float loadingDelay = 0.5f;

    /// <summary>
    /// When true, LoadTargetScene holds back the real load until loadingDelayAfterShowAds runs out;
    /// when false, both after-delays are set to zero.
    /// </summary>
    public bool showInistialAdIntheEndofDelay = true;
	public float loadingDelayAfter = 0.25f;
	public float loadingDelayAfterShowAds = 0.75f;

    public System.Action completeCallBack;

    private Vector3 tempLocalPosition;
    #endregion

    #region singleton

    /// <summary>
    /// Set only on LoadScene's overlay path, so it stays null after direct loads.
    /// </summary>
    private static Loading _instance = null;
	public static Loading GetInstance()
	{
		return _instance;
	}
    #endregion


    #region For outside callings
    static void LoadLevelAdditive()
    {
        Application.LoadLevelAdditive(SceneNameKey.LevelHead + Main.GetSingle().nowlevel.ToString());
    }
    public static void LoadLevel()
    {
        // Level scenes are named LevelHead plus the number, so nowlevel 3 loads "Level3". Levels
        // always use the async overlay with a 0.5 s delay and the ad flag set.
        LoadScene(SceneNameKey.LevelHead + Main.GetSingle().nowlevel.ToString(), LoadingType.Async, null, 0.5f, true);
    }

    public static void LoadFreeMode()
    {
        // Free mode reuses the level path with nowlevel set to freemodeLevelIndex, so the scene is
        // "Level" plus that index ("Level100" with the field's default).
        Main.GetSingle().nowlevel = Main.GetSingle().freemodeLevelIndex;
        LoadLevel();
    }

    /// <summary>
    /// Only a Normal load without the ad flag skips the overlay. Every other combination, including
    /// Normal with the ad flag, instantiates the Resources prefab "Prefab/Loading".
    /// </summary>
    public static void LoadScene(string loadingTargetSceneValue, LoadingType loadingTypeValue = LoadingType.Normal, System.Action callback = null, float showLoadingDelay = 0, bool showInterstialAd = false)
    {
        TimeManager.scale = 1;
        if (loadingTypeValue == LoadingType.Normal && !showInterstialAd)
        {
            Application.LoadLevel(loadingTargetSceneValue);
        }
        else
        {
            Loading loadingInstance = ((GameObject)Instantiate(Resources.Load("Prefab/Loading"))).GetComponent<Loading>();
            _instance = loadingInstance;

            loadingInstance.completeCallBack = callback;

            loadingInstance.showInistialAdIntheEndofDelay = showInterstialAd;
            loadingInstance.loadingDelay = showLoadingDelay;
            loadingInstance.loadingTargetScene = loadingTargetSceneValue;
            loadingInstance.loadingType = loadingTypeValue;

            loadingInstance.loadingProcessPercent = 0;
            loadingInstance.loadingComplete = false;
            // Keeps the overlay alive across the scene switch it starts, so Update can keep
            // tracking progress and destroy it afterward.
            DontDestroyOnLoad(loadingInstance.gameObject);

            // With a positive delay nothing starts here; Update counts the delay down and then
            // calls LoadTargetScene.
            if (loadingInstance.loadingDelay <= 0)
            {
                loadingInstance.Load(loadingTargetSceneValue, loadingTypeValue);
            }
            else
            {
            }
        }
    }
	#endregion

    /// <summary>
    /// Starts only when no delay remains. The scene and type come from the instance fields that
    /// LoadScene set.
    /// </summary>
    public void Load(string loadingTargetSceneValue, LoadingType loadingTypeValue = LoadingType.Async)
    {
        if (loadingDelay > 0)
        {

        }
        else
        {
            LoadTargetScene();
        }
    }

	void LoadTargetScene()
	{
		Debug.Log("LoadTargetScene" + Time.unscaledTime);
		// With the ad flag set, this returns without loading and leaves loadingDelayAfterShowAds
		// to run out in Update first. Otherwise both after-delays are zeroed, so Update goes
		// straight to tracking progress.
		if (showInistialAdIntheEndofDelay)
		{
		}
		else
		{
			loadingDelayAfter = 0;
			loadingDelayAfterShowAds = 0;
			LoadTargetSceneAfterShowAd();
		}
	}

    void LoadTargetSceneAfterShowAd()
    {
        Debug.Log("LoadTargetSceneAfterShowAd" + Time.unscaledTime);
        // Only the async types store an AsyncOperation; Normal and Additive leave it null, so
        // Update uses the timer instead.
        if (loadingType == LoadingType.Normal)
        {
            Application.LoadLevel(loadingTargetScene);
        }
        else if (loadingType == LoadingType.Async)
        {
            loadingAsyncOperation = Application.LoadLevelAsync(loadingTargetScene);
        }
        else if (loadingType == LoadingType.Additive)
        {
            Application.LoadLevelAdditive(loadingTargetScene);
        }
        else if (loadingType == LoadingType.AdditiveAsync)
        {
            loadingAsyncOperation = Application.LoadLevelAdditiveAsync(loadingTargetScene);
        }
    }

	// Use this for initialization
	void Start () {
	
	}



	// Update is called once per frame
	void Update () {
        if (loadingComplete)
        {
            // Unscaled time, so the countdown still runs when the time scale is 0.
            loadingDestroyInterval -= Time.unscaledDeltaTime;
            if (loadingDestroyInterval < 0)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            // Runs one delay at a time in this order, and progress does not advance in a frame
            // that is still counting down. These countdowns use scaled deltaTime, unlike the
            // animations and the destroy timer.
            if (loadingDelay > 0 || loadingDelayAfter > 0 || loadingDelayAfterShowAds > 0)
            {
                if (loadingDelay > 0)
                {
                    loadingDelay -= Time.deltaTime;
                    if (loadingDelay <= 0)
                    {
                        LoadTargetScene();
                    }
                }
                else if (loadingDelayAfterShowAds > 0)
                {
                    loadingDelayAfterShowAds -= Time.deltaTime;
                    if (loadingDelayAfterShowAds <= 0)
                    {
                        LoadTargetSceneAfterShowAd();
                    }
                }
                else if (loadingDelayAfter > 0)
                {
                    // Nothing is triggered when this reaches zero; the next frame simply falls
                    // through to progress tracking.
                    loadingDelayAfter -= Time.deltaTime;
                }
            }
            else
            {
                if (loadingType == LoadingType.Async || loadingType == LoadingType.AdditiveAsync)
                {
                    if (loadingAsyncOperation != null)
                    {
                        // Completion waits for isDone and not for progress to reach 1.
                        loadingProcessPercent = loadingAsyncOperation.progress;
                        if (loadingAsyncOperation.isDone)
                        {
                            LoadingOperationComplete();
                        }
                    }
                    else
                    {
                        // Timer fallback: with normalLoadingTime set to 1, progress goes from 0 to
                        // 1 in one second; with 2, it grows by 0.5 per second.
                        loadingProcessPercent += 1.0f / normalLoadingTime * Time.deltaTime;
                        if (loadingProcessPercent >= 1)
                        {
                            LoadingOperationComplete();
                        }
                    }

                }
                else
                {
                    loadingProcessPercent += 1.0f / normalLoadingTime * Time.deltaTime;
                    if (loadingProcessPercent >= 1)
                    {
                        LoadingOperationComplete();
                    }
                }
            }

            // Redrawn every frame, including during delays, so the bar shows 0% until progress
            // starts.
            FreshPosition(loadingProcessPercent);
            FreshSlotRotation();
            FreshSlotMove();
        }
	}

    /// <summary>
    /// Marks loading as done without calling completeCallBack; the negative interval makes the next
    /// Update destroy the overlay.
    /// </summary>
    public void FinishImmediate()
    {
        Debug.Log("FinishImmediate");
        loadingComplete = true;
        loadingDestroyInterval = -1;
    }

	void LoadingOperationComplete()
	{
		// Set before the guard so a repeated call still leaves the bar full; the guard limits
		// completeCallBack to one call.
		loadingProcessPercent = 1;

        if (loadingComplete)
            return;

		loadingComplete = true;

        if (completeCallBack != null)
        {
            completeCallBack();
        }
	}

	/// <summary>
	/// Spreads progress across the maskers as one continuous bar. The ranges are summed, then each
	/// masker slides to its end until the remaining length fits inside one. For example, two ranges
	/// of 100 at 0.75 progress give 150 to cover: the first masker goes to its end, the second to
	/// start + 50, and any later maskers keep their position.
	/// </summary>
	void FreshPosition(float percentValue)
	{
		float totalLength = 0;
		float remainingLength = 0;
		for(int i = 0; i < maskerLocalPositionLimit.Length; i++)
		{
			totalLength += maskerLocalPositionLimit[i].y - maskerLocalPositionLimit[i].x;
		}

		remainingLength = totalLength * percentValue;

		for(int i = 0; i < maskerLocalPositionLimit.Length; i++)
		{
			if(remainingLength > maskerLocalPositionLimit[i].y - maskerLocalPositionLimit[i].x)
			{
				tempLocalPosition = maskers[i].localPosition;
				tempLocalPosition.x = maskerLocalPositionLimit[i].y;
				maskers[i].localPosition = tempLocalPosition;
				remainingLength -= maskerLocalPositionLimit[i].y - maskerLocalPositionLimit[i].x;
			}
			else
			{
				tempLocalPosition = maskers[i].localPosition;
				tempLocalPosition.x = maskerLocalPositionLimit[i].x + remainingLength;
				maskers[i].localPosition = tempLocalPosition;

				break;
			}
		}

		if(percentText != null)
		{
			// FloorToInt keeps the text from showing 100% before progress actually reaches 1.
			percentText.text = Mathf.FloorToInt(percentValue * 100).ToString() + "%";
		}
	}


	/// <summary>
	/// Advances one shared unscaled angle, wraps it at rotationStepUnit × 360 and snaps it down to
	/// a multiple of rotationStepUnit, so the spinners tick in steps. For example, a step of 45 and
	/// an angle of 100 show 90.
	/// </summary>
	void FreshSlotRotation()
	{
		tempFillSlotLocalRotation.z +=  fillSlotXLocalPositionRotationSpeed * Time.unscaledDeltaTime;
		tempFillSlotLocalRotation.z = Mathf.Repeat(tempFillSlotLocalRotation.z,(rotationStepUnit * 360));
		for(int i = 0; i < fillSlotRotation.Length; i++)
		{
			if(fillSlotRotation[i] != null)
			{
				targetFillSlotLocalRotation.z = (int)(tempFillSlotLocalRotation.z / rotationStepUnit ) * rotationStepUnit;
				fillSlotRotation[i].localRotation = Quaternion.Euler(targetFillSlotLocalRotation);
			}
		}
	}

	/// <summary>
	/// The same stepped motion along x, wrapped at 120 and snapped to multiples of moveStepUnit; a
	/// step of 45 gives positions 0, 45 and 90. y and z come from targetFillSlotLocalMove.
	/// </summary>
	void FreshSlotMove()
	{
		tempFillSlotLocalMove.x +=  fillSlotmoveXLocalPositionMoveSpeed * Time.unscaledDeltaTime;
		tempFillSlotLocalMove.x = Mathf.Repeat(tempFillSlotLocalMove.x,120);
		for(int i = 0; i < fillSlotMove.Length; i++)
		{
			if(fillSlotMove[i] != null)
			{
				targetFillSlotLocalMove.x = Mathf.Repeat(targetFillSlotLocalMove.x,120);
				targetFillSlotLocalMove.x = (int)(tempFillSlotLocalMove.x / moveStepUnit ) * moveStepUnit;
				fillSlotMove[i].localPosition = new Vector3(targetFillSlotLocalMove.x, targetFillSlotLocalMove.y, targetFillSlotLocalMove.z);
			}
		}
	}
}
