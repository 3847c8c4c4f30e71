/*
 * Initializes the music and sound buttons from Main's flags and toggles the "Setting" panel tween,
 * with isInShow recording whether the panel is shown.
 */
using UnityEngine;
using DG.Tweening;

public class Setting : MonoBehaviour {
	public SoundButton sound,music;
	public bool isInShow;
	// Use this for initialization
	void Start () {
		music.SetState(Main.GetSingle().isMusicOn);
		sound.SetState(Main.GetSingle().isSoundOn);

	}

	public void Toggle()
	{
		if (!isInShow)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}
	
	public void Hide()
	{
		UITween.HideTween("Setting");
		isInShow=false;
	}

	public void Show()
	{
		UITween.ShowTween("Setting");
		isInShow=true;
	}
}
