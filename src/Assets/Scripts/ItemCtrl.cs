/*
 * Animates a pickup: the inner part spins, the outline spins the other way, and the whole object
 * bobs 5 units up and back, all looping without end. Touching any trigger collider kills these
 * loops and starts faster spins plus a one-second shrink to zero, which destroys the object when
 * it completes.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class ItemCtrl : MonoBehaviour
{
	public Transform outline;
	public Transform inside;

	public bool isover;	
	
	private void Start ()
	{
		HOTween.To (inside, 1f, new TweenParms().Prop("eulerAngles", new PlugVector3Y(360f), true).Delay(0f).UpdateType(UpdateType.Update).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
		HOTween.To (transform, 1f, new TweenParms().Prop ("position", new PlugVector3Y(5f, true), true).Delay(0f).UpdateType(UpdateType.Update).Loops(-1, LoopType.YoyoInverse).Ease(EaseType.EaseInOutSine));
		HOTween.To (outline, 1f, new TweenParms().Prop("eulerAngles", new PlugVector3Y(-360f, true)).Delay(0f).UpdateType(UpdateType.Update).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
	}	
	
	public void StarEndAnimate()
	{
		isover = true;

		// Kills the old loops first so the faster spins and the shrink do not compete with them on
		// the same targets.
		HOTween.Kill(outline);
		HOTween.Kill(inside);
		HOTween.Kill(transform);
		
		HOTween.To (inside, 0.3f, new TweenParms().Prop("eulerAngles", new PlugVector3Y(360f), true).Delay(0f).UpdateType(UpdateType.Update).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
		HOTween.To (outline, 0.3f, new TweenParms().Prop("eulerAngles", new PlugVector3Y(-360f, true)).Delay(0f).UpdateType(UpdateType.Update).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
		HOTween.To (transform, 1f, new TweenParms().Prop("localScale", new PlugVector3(Vector3.zero)).Delay(0f).UpdateType(UpdateType.Update).Loops(1, LoopType.Restart).Ease(EaseType.EaseOutExpo).OnComplete(Dispose));	
	}
	
	private void OnTriggerEnter(Collider other)
	{
		// No collider filtering, so any trigger contact starts the end animation; a repeated
		// contact restarts it.
		StarEndAnimate();
	}
	
	private void Dispose()
	{
		Destroy(gameObject);
	}
}
