/*
 * Shows speed as a fill bar and a rotating needle. SetSpeed truncates the value, divides it by
 * maxSpeed and stores a target fraction. maxSpeed is taken at Start from the boat's top velocity
 * plus a margin, or from the level settings. Update moves the shown fraction toward the target at
 * fillSpeed when rising and backSpeed when falling.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedInfo : MonoBehaviour {
	public bool useShipMaxSpeed;
	public Image fillSlot;
	public float maxSpeedAddition=5;
	public float currentSpeed;
	public float fillSpeed;
	public float speedUnit=100;
	public float maxSpeed=15;
	public float currentFillCount;
	public float backSpeed=1;
	public float targetFillAmount;
	public float percentDarkUnit=1000;

	public RectTransform pointer;
	public Vector2 pointerRotationLimit;
	public Vector3 currentRotation;

	// Use this for initialization
	void Start () {
		SetFillAmount(0);
		if(useShipMaxSpeed){
			maxSpeed=DW_BoatController.GetSingle().maxRigidbodyVelocity+maxSpeedAddition;
		}
		else{
			maxSpeed=LevelTimeManager.GetInstance().speedMaxValue;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (targetFillAmount != currentFillCount) {
			if (targetFillAmount > currentFillCount) {
				currentFillCount = Mathf.MoveTowards (currentFillCount, targetFillAmount, fillSpeed * Time.deltaTime);
			} else {
				currentFillCount = Mathf.MoveTowards (currentFillCount, targetFillAmount, backSpeed * Time.deltaTime);
			}
			SetFillAmount(currentFillCount);
		}
	}

	public void SetFillAmount(float currentPercent){
		if (fillSlot != null) {
			fillSlot.fillAmount=currentPercent;
		}
		if (pointer != null) {
			// Mathf.Lerp clamps the fraction to 0–1, so speeds above maxSpeed pin the needle at
			// the y limit.
			currentRotation.z=Mathf.Lerp(pointerRotationLimit.x,pointerRotationLimit.y,currentPercent);
			pointer.localRotation=Quaternion.Euler(currentRotation);
		}
	}

	public void SetSpeed(float speedValue){
		currentSpeed=GetCloseFloat(speedValue,speedUnit);
		SetPercent(currentSpeed/maxSpeed);
	}

	private void SetPercent(float percent){
		targetFillAmount = GetCloseFloat(percent,percentDarkUnit);
	}

	public float GetCloseFloat(float value, float unit){
		// Truncates toward zero to a multiple of 1/unit: 7.4567 with unit 100 gives 7.45, and 7.45
		// / 15 = 0.49667 with unit 1000 gives 0.496.
		return (int)(value * unit) / unit;
	}
}
