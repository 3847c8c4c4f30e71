/*
 * Shows a "+N S" popup and adds N seconds to the running game's time; Awake registers the
 * last-woken instance for GetInstance.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeIncrease : MonoBehaviour {
	public Text textItem;

	public string textHead="+";
	public string textTrail="S";
	
	private static TimeIncrease _Instance=null;
	
	// Use this for initialization
	void Start () {
	
	}

	public static TimeIncrease GetInstance(){
		return _Instance;
	}
	
	public void Awake(){
		_Instance=this;
	}
	
	public void Show(float increaseValue=0){
		// The cast truncates, so 2.9 shows and grants 2.
		SetIncreaseValueText((int)increaseValue);
		UITween.ShowTween("TimeIncrease");
	}

	public void SetIncreaseValueText(int targetValue){
        textItem.text = textHead+targetValue.ToString()+textTrail;
        // Setting the text also adds the time, so calling this method directly grants seconds too.
        GameRunCtrl.GetSingle().gameTime += targetValue;
	}
}
