using UnityEngine;
using UnityEngine.UI;

// Enables a button in the normal state and greys it out in the other.
public class RemoveAdEnableControl : MonoBehaviour
{
    public Button button;
    public Image buttonImage;
    public Color enableColor = Color.white;
    public Color disableColor = Color.gray;

    public void SetNormalStateMenu()
    {
        button.enabled = true;
        buttonImage.color = enableColor;
    }

    public void SetHasRemoveAdsStateMenu()
    {
        button.enabled = false;
        buttonImage.color = disableColor;
    }
}
