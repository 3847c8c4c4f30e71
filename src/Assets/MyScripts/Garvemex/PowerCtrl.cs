/*
 * Throttle slider. PowerInputPercent reads the slider value as a fraction of maxValue, and while
 * the slider is not pressed, any value within minInputOffset of zero snaps to exactly 0. OnDown
 * and OnUp also swap the background colour.
 */
using UnityEngine;
using UnityEngine.UI;


public class PowerCtrl : MonoBehaviour {

	public bool inPressFlag = false;

	public Slider powerSlider;
	public Image bgSprite;


	public Color normalColor;
	public Color pressColor;

	public float minInputOffset = 0.05f;


	[SerializeField]
	private float _Percent = 0;
	
	public float PowerInputPercent
	{
		get { 

			_Percent = powerSlider.value / powerSlider.maxValue;  
			return _Percent; 
		}
	}

	void Start()
	{
		OnUp();
	}

	void Update ()
	{

		if(!inPressFlag)
		{
				if( Mathf.Abs( PowerInputPercent ) <= minInputOffset )
				{
                    powerSlider.value = 0;
				}
		}
	}



	public void OnDown()
	{
		inPressFlag = true;
        bgSprite.color = pressColor;
	}

	public void OnUp()
	{
		inPressFlag = false;

        bgSprite.color = normalColor;
	}


	public void OnValueChange()
	{
		_Percent = PowerInputPercent;
	}
}
