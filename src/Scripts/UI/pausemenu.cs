/*
 * A pause or game-over menu that freezes game time on Show and restores it on Hide, running its
 * named tween and an optional house tween. Hide delays deactivating the object by hideTweenTime so
 * the hide tween can play. As a game-over menu, it asks BoatUnlockPrices.RecordDeath whether to
 * suggest buying a new boat after showDialogDelayTime.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class pausemenu : MonoBehaviour {
	public RectTransform root;
	public string tweenName;
	public Dock dock;
	public SpecialOffer pasuseSpecialOffer;
	public float hideTweenTime=1f;
	public bool menuStateInShowState=false;

	public List<Button> levelButtons=new List<Button>();

	public bool isGameOverMenu;
	public string houseTweenName;
	// Use this for initialization
	void Start () {
	
		root.localScale=Vector3.zero;
	}

	public MenuTipInfo tipInfo;
	public float showDialogDelayTime=2f;
	public void Show(){

		menuStateInShowState=true;
		gameObject.SetActive(true);
		TimeManager.scale=0;
		UITween.ShowTween(tweenName);
		// An empty houseTweenName means there is no second tween.
		if (houseTweenName.Length>0)
		{
			UITween.ShowTween(houseTweenName);
		}
		if (pasuseSpecialOffer!=null)
		{
			pasuseSpecialOffer.Init();
		}
		// The dock is shown only if it is not already showing.
		if ((dock!=null)&&(!dock.inShow))
		{
			dock.Show();
		}

		if (isGameOverMenu)
		{
			CheckIfShowEnouthCashToBuyNewBoat();
		}
	}

	public void Hide()
	{
		menuStateInShowState=false;
		TimeManager.scale=1;
		UITween.HideTween(tweenName);
		if (houseTweenName.Length>0)
		{
			UITween.HideTween(houseTweenName);
		}
		DOVirtual.DelayedCall(hideTweenTime,EndHideMenu);
	}

	public void EndHideMenu()
	{
		// If Show ran again during the hide delay, the flag is true and the object stays active.
		if (!menuStateInShowState)
		{
			gameObject.SetActive(false);
		}
	}

	public void CheckIfShowEnouthCashToBuyNewBoat()
	{
		if (BoatUnlockPrices.GetInstance().RecordDeath())
		{
			// Without a tip panel, the buttons stay disabled until the dialog calls
			// EnableMenuButton.
			if (tipInfo==null)
			{
				DisableMenuButton();
			}
			
			DOVirtual.DelayedCall(showDialogDelayTime,ShowBuyNewBoat);
		}
	}
	
	public void ShowBuyNewBoat()
	{
		if (tipInfo==null)
		{
			Dialog.ShowDialog(DialogMessage.timeToBuyNewBoat,null,null,null,EnableMenuButton);
		}
		else
		{
			tipInfo.ShowTip(DialogMessage.timeToBuyNewBoat);
		}
	}

	[ContextMenu("GetButtonList")]
	public void GetButtonList()
	{
		levelButtons.Clear();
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
		EnableMenuButton(null);
	}
	
	public void EnableMenuButton(Button evt)
	{
		ToggleMenuButton(true);
	}
	
	public void ToggleMenuButton(bool enable)
	{
		// Only the Button components are toggled, so the buttons remain visible.
		for (int i=0;i<levelButtons.Count;i++)
		{
			levelButtons[i].enabled=enable;
		}
	}
}
