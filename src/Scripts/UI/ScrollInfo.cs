/*
 * Cycles through UITween info panels one at a time, showing each for infoSingleDuration seconds.
 * BeginScorll resets and starts the cycle, and ShowNextInfo hides the current panel and shows the
 * next. Update drives the per-panel timer and the showDelayTimeLeft countdown, in which -20 means
 * idle. When the component is idle and not scrolling, it restarts the cycle after a random wait.
 */
using UnityEngine;

public class ScrollInfo : MonoBehaviour {
	public RectTransform root;

	public RectTransform[] infosRoot;
	public UITween[] infoScrollTween;
	public int loopInfoCount=-1;
	public int currentInfoIndex;
	public float nextInfoLeftTime;
	public float infoSingleDuration=2f;
	public int currentLoopInfoLeftCount=-1;
	
	public float currentPercentPosition;
	public float movePercentSpeed;

	public Vector3 positionLerpLow;
	public Vector3 positionLerpHeigth;

	public Vector3 tempTargetPosition;

	/// <summary>
	/// Above 0 it is a pending delay. Between -10 and 0 it starts the scroll. At -20 or below it is
	/// idle.
	/// </summary>
	public float showDelayTimeLeft=-1f;
	public bool isScroll;
	public float randomShowScrollLeft;

	public Vector2 randomShowScrollRandom=new Vector2(4,6);

	public bool stateThereAnyway;

	void Start () 
	{
		showDelayTimeLeft=-20;
		if (stateThereAnyway)
		{
			enabled=false;
			if(infoScrollTween.Length>0)
			{
				for(int i=0;i<infoScrollTween.Length;i++)
				{
					infoScrollTween[i].SetHide();
				}
				// Picks one panel at random to show statically, since the component is disabled
				// and never cycles.
				infoScrollTween[(Random.Range(0,infoScrollTween.Length*100))%infoScrollTween.Length].SetTarget();
			}
		}
	}

	void Update()
	{
		if (isScroll)
		{
			nextInfoLeftTime-=Time.deltaTime;
			if (nextInfoLeftTime<=0)
			{
				ShowNextInfo();
			}
		}
		else
			if (showDelayTimeLeft<-10)
		{
			// This is reached only when idle. EndScroll leaves showDelayTimeLeft at -20, so once
			// randomShowScrollLeft runs down (4 to 6 s by default) the cycle restarts.
			if (randomShowScrollLeft<=0)
			{
				BeginScorll();
			}
			else
			{
				randomShowScrollLeft-=Time.deltaTime;
			}
		}
		if (showDelayTimeLeft>0)
		{
			showDelayTimeLeft-=Time.deltaTime;
		}
		else
			if (showDelayTimeLeft>-10)
		{
			// A delay that has just run out lands here. BeginScorll then sets -20, so this fires
			// only once.
			BeginScorll();
		}
		else
			if (showDelayTimeLeft>-20)
		{
			showDelayTimeLeft-=Time.deltaTime;
		}
	}

	public void BeginScorllWithDelay(float delayTime)
	{
		showDelayTimeLeft=delayTime;
		enabled=true;
	}

	[ContextMenu("BeginScorll")]
	public void BeginScorll()
	{
		showDelayTimeLeft=-20;
		randomShowScrollLeft=Random.Range(randomShowScrollRandom.x,randomShowScrollRandom.y);
		isScroll=true;
		currentLoopInfoLeftCount=loopInfoCount;
		HideAll();
		// Using -1 makes ShowNextInfo's hide a no-op and moves its increment onto panel 0.
		currentInfoIndex=-1;
		ShowNextInfo();
		root.localScale=Vector3.one;
	}

	public void HideAll()
	{
		for (int i=0;i<infoScrollTween.Length;i++)
		{
			ToggleInfo(i,false,false);
		}
	}

	public void ShowNextInfo()
	{
		nextInfoLeftTime=infoSingleDuration;
		ToggleInfo(currentInfoIndex,false);
		currentInfoIndex++;

		if (currentInfoIndex==infoScrollTween.Length)
		{
			if (loopInfoCount!=-1)
			{
				currentLoopInfoLeftCount--;
			}
			// A loopInfoCount of -1 loops forever. With a count of 2 and three panels, the first
			// pass drops the count to 1 and wraps to 0. The second drops it to 0 and calls
			// EndScroll, leaving the index equal to Length, which ToggleInfo ignores.
			if (loopInfoCount==-1||(currentLoopInfoLeftCount>0))
			{
				currentInfoIndex=currentInfoIndex%infoScrollTween.Length;
			}
			else
			{
				EndScroll();
			}
		}
		ToggleInfo(currentInfoIndex,true);
	}

	public void ToggleInfo(int targetIndex,bool showFlag,bool withTween=true)
	{
		// Out-of-range indexes such as -1 or Length are silently ignored.
		if (targetIndex<0||targetIndex>infoScrollTween.Length-1)
		{
			return ;
		}
		if (showFlag)
		{
			if (withTween)
			{
				infoScrollTween[targetIndex].Show();
			}
			else
			{
				infoScrollTween[targetIndex].SetShow();
			}
		}
		else
		{
			if (withTween)
			{
				infoScrollTween[targetIndex].Hide();
			}
			else
			{
				infoScrollTween[targetIndex].SetHide();
			}
		}
	}

	public void ResumeScroll()
	{
		isScroll=true;
	}

	public void PauseScroll()
	{
		isScroll=false;
	}

	public void EndScroll()
	{
		currentPercentPosition=0;
		isScroll=false;
		root.localScale=Vector3.zero;
	}
}
