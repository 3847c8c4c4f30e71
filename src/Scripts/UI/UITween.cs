using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

// A named UI tween: shows its object by scaling it up and hides it by scaling it down.
public class UITween : MonoBehaviour {
	public string tweenName;
	public Vector3 showScale = Vector3.one;
	public Vector3 hideScale = Vector3.zero;
	public float showTime = 0.25f;
	public float hideTime = 0.25f;
	public Ease showEase = Ease.OutBack;
	public Ease hideEase = Ease.InBack;
	// A popup hides itself this long after it has shown; below zero it stays.
	public float autoHideDelay = -1;
	public bool isTweening;

	static List<UITween> tweens = new List<UITween>();

	void Awake()
	{
		tweens.Add(this);
	}

	void OnDestroy()
	{
		tweens.Remove(this);
	}

	public void Show()
	{
		TweenTo(showScale, showTime, showEase);
		if (autoHideDelay >= 0)
		{
			transform.DOScale(hideScale, hideTime).SetEase(hideEase).SetDelay(showTime + autoHideDelay).SetUpdate(true).OnComplete(EndTween);
		}
	}

	public void Hide()
	{
		TweenTo(hideScale, hideTime, hideEase);
	}

	public void SetShow()
	{
		SetScale(showScale);
	}

	public void SetHide()
	{
		SetScale(hideScale);
	}

	// Puts the object at once where its show tween ends.
	public void SetTarget()
	{
		SetScale(showScale);
	}

	void SetScale(Vector3 scale)
	{
		transform.DOKill();
		isTweening = false;
		transform.localScale = scale;
	}

	void TweenTo(Vector3 scale, float duration, Ease ease)
	{
		transform.DOKill();
		isTweening = true;
		transform.DOScale(scale, duration).SetEase(ease).SetUpdate(true).OnComplete(EndTween);
	}

	void EndTween()
	{
		isTweening = autoHideDelay >= 0 && transform.localScale != hideScale;
	}

	public static void ShowTween(string name)
	{
		foreach (UITween tween in tweens.ToArray())
		{
			if (tween.tweenName == name)
			{
				tween.Show();
			}
		}
	}

	public static void HideTween(string name)
	{
		foreach (UITween tween in tweens.ToArray())
		{
			if (tween.tweenName == name)
			{
				tween.Hide();
			}
		}
	}

	public static bool GetIsTweening(string name)
	{
		foreach (UITween tween in tweens)
		{
			if (tween.tweenName == name && tween.isTweening)
			{
				return true;
			}
		}
		return false;
	}
}
