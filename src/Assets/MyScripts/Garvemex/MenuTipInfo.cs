/*
 * Shows a text tip by setting the label and playing its UITween show animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTipInfo : MonoBehaviour {

	public Text infoTextMesh;
	public UITween infoTween;

	void Start () {
	
	}

	public void ShowTip(string text)
	{
		infoTextMesh.text = text;
		infoTween.Show();

	}

}
