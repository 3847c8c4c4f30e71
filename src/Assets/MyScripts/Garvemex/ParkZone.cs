/*
 * Win check for parking. Each frame while the game is not lost, the ship must stay within this
 * zone's angle limit and per-axis position limits, measured in the zone's local space, for
 * keeptime seconds without a break. Leaving either limit resets the countdown, and reaching zero
 * sets gamerunctrl.iswin. Start always allows reverse parking, which also hides the direction
 * arrow.
 */
using UnityEngine;

public class ParkZone : MonoBehaviour {

	public Transform arrowTransform;
	public Transform ship;
	public float keeptime = 3;
	public float nowtime = 0;
	public float distance = 0;
	public Vector3 inverseDistance = Vector3.zero;

	public Vector2 maxXOffset = new Vector2(-0.3f , 0.3f);
	public Vector2 maxYOffset = new Vector2(-0.3f , 0.3f);
	public Vector2 maxZOffset = new Vector2(-0.3f , 0.3f);
	public float maxAngleOffset = 20;
	public float mangle = 0;

	public bool allowInverseDiretion = false;

	static ParkZone parkZoneInstance = null;
	public static ParkZone GetInstance()
	{
		return parkZoneInstance;
	}

	void Awake()
	{
		parkZoneInstance = this;
	}

	void Start () {
		nowtime = keeptime;

		ship = DW_BoatController.GetSingle().gameObject.transform;
		allowInverseDiretion = true;
		if(allowInverseDiretion)
		{
			arrowTransform.localScale = Vector3.zero;
		}
	}

	void Update () {

        if (Main.GetSingle().gamerunctrl.isLose)
        {
            return;
        }

		// For example, a zone at 350° and a ship at 5° differ by 345, which is within
		// maxAngleOffset of 360, so the angle is accepted.
		mangle = Mathf.Abs( transform.eulerAngles.y - ship.eulerAngles.y );
		if(CheckInAngle(mangle))
		{
			inverseDistance = transform.InverseTransformPoint( ship.position );

			if(CheckInPosition(inverseDistance))
			{
				nowtime -= Time.deltaTime;

				if(nowtime <= 0)
				{
					Main.GetSingle().gamerunctrl.iswin = true;
				}
			}
			else
			{
				nowtime = keeptime;
			}
		}
		else
		{
			nowtime = keeptime;
		}
	}

	public bool CheckInAngle(float offsetAngle)
	{
		offsetAngle = Mathf.Repeat(offsetAngle, 360);
		if(offsetAngle <= maxAngleOffset || offsetAngle >= 360 - maxAngleOffset )
		{
			return true;
		}
		if(allowInverseDiretion)
		{
			// With reverse allowed, facing the opposite way within the same margin also counts; a
			// margin of 20 accepts 160..200.
			if(offsetAngle >= 180 - maxAngleOffset && offsetAngle <= 180 + maxAngleOffset)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each limit is a (min, max) pair of local-space offsets from the zone's origin, and the ship
	/// must be inside all three.
	/// </summary>
	public bool CheckInPosition(Vector3 offsetVector)
	{
		bool isInPlace = true;
		if(inverseDistance.x < maxXOffset.x || inverseDistance.x > maxXOffset.y)
		{
			isInPlace = false;
		}
		else if(inverseDistance.y < maxYOffset.x || inverseDistance.y > maxYOffset.y)
		{
			isInPlace = false;
		}
		else if(inverseDistance.z < maxZOffset.x || inverseDistance.z > maxZOffset.y)
		{
			isInPlace = false;
		}
		
		return isInPlace;
	}
}
