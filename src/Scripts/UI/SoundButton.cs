/*
 * A music or sound toggle. SetState shows the open or close image, and OnClick flips the state,
 * writes it to Main's music or sound flag chosen by isMusic, then saves the settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour {
	public Image openSprite;
	public Image closeSprite;
	public bool isOn=true;
	public bool isMusic=true;
	public void SetState(bool ison){
		isOn=ison;
		if (openSprite!=null)
		{
			openSprite.enabled=isOn;
		}
		if (closeSprite!=null)
		{
			closeSprite.enabled=!ison;
		}
	}

	public void OnClick()
	{
		SetState(!isOn);
		if (isMusic)
		{
			if (!isOn)
			{
				Main.GetSingle().isMusicOn=false;
			}
			else
			{
				Main.GetSingle().isMusicOn=true;
			}
		}
		else
		{
			if (!isOn)
			{
				Main.GetSingle().isSoundOn=false;
			}
			else
			{
				Main.GetSingle().isSoundOn=true;
			}
		}
		Main.GetSingle().SaveSetting();
	}
}
