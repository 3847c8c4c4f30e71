/*
 * Scales wind particle emission and trail renderers with a Rigidbody's speed. It also moves the
 * particle systems to a stored local position matching the ship's current camera index.
 * FreshParticleSystemPositionValues records the first particle system's local position for the
 * current index.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindControl : MonoBehaviour {

	public Rigidbody targetRigidBody;
	public float currentSpeed;

	public float currentRequirdRate;
	public Vector2 speedRange;
	public float speedSlope;
	public Vector2 rateRangeLimit;

	public ParticleSystem[] windParticleSystem;

	public List<TrailRenderer> trailRenders=new List<TrailRenderer>();
	public List<Vector3> targetPositions=new List<Vector3>();
	public int currentTargetPositonIndex=0;
	public DW_BoatController ship;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	currentSpeed=targetRigidBody.velocity.magnitude;
		if (currentSpeed<speedRange.x)
		{
			currentRequirdRate=0;
			ToggleTrailRenderEnable(false);
		}
		else
		{
			// Maps speed linearly onto rateRangeLimit, clamped at the top. With speedRange (5,15)
			// and limits (10,50), speed 10 gives 10 + 0.5*40 = 30, and speed 20 gives 50.
			currentRequirdRate=rateRangeLimit.x+Mathf.Clamp01((currentSpeed-speedRange.x)/(speedRange.y-speedRange.x))
				*(rateRangeLimit.y-rateRangeLimit.x);
			ToggleTrailRenderEnable(true);
		}
		SetParticleSystemRate(currentRequirdRate);
		
		// Repositions only when the camera index changes. The unwrapped index is stored, so the
		// comparison matches ship.currentCameraIndex.
		if (currentTargetPositonIndex!=ship.currentCameraIndex)
		{
			SetParticleSystemPositionIndex(ship.currentCameraIndex);
		}
	}

	public void SetParticleSystemRate(float targetRate)
	{
		for (int i=0;i<windParticleSystem.Length;i++)
		{
			windParticleSystem[i].emissionRate=targetRate;
		}
	}

	[ContextMenu("FreshParticleSystemPositionValues")]
	public void FreshParticleSystemPositionValues()
	{
		if (currentTargetPositonIndex>=0 &&windParticleSystem.Length>0 )
		{
			// An index past the end appends instead of filling a gap, so positions must be
			// recorded in order from 0.
			if (currentTargetPositonIndex>=targetPositions.Count)
			{
				targetPositions.Add(windParticleSystem[0].gameObject.transform.localPosition);
			}
			else
			{
				targetPositions[currentTargetPositonIndex]=windParticleSystem[0].gameObject.transform.localPosition;
			}
		}
	}

	public void SetParticleSystemPositionIndex(int targetIndex)
	{
		currentTargetPositonIndex=targetIndex;
		// Wraps into the stored positions: index 3 with two entries uses entry 1. targetPositions
		// must not be empty.
		targetIndex%=targetPositions.Count;
		for (int i=0;i<windParticleSystem.Length;i++)
		{
			windParticleSystem[i].gameObject.transform.localPosition=targetPositions[targetIndex];
		}
 	}

	public void ToggleTrailRenderEnable(bool enable)
	{
		for (int i=0;i<trailRenders.Count;i++)
		{
			trailRenders[i].enabled=enable;
		}
	}


}
