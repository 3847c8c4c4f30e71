using UnityEngine;

// A menu's remove-ads items: shown until remove-ads is bought, then hidden. It follows ZallalinSDKManager's state.
public class RemoveAdUImenuAdjustMent : MonoBehaviour
{
    public GameObject[] removeAdsItems;

    void Start()
    {
        // Registers in Start, so the manager can set this menu's items to the current remove-ads
        // state.
        ZallalinSDKManager.GetInstance().AddUIAdjustmenu(this);
    }

    public void SetNormalStateMenu()
    {
        ToggleItems(true);
    }

    public void SetHasRemoveAdsStateMenu()
    {
        ToggleItems(false);
    }

    void ToggleItems(bool active)
    {
        // An empty array does nothing; every entry is switched to the same state.
        for (int i = 0; i < removeAdsItems.Length; i++)
        {
            removeAdsItems[i].SetActive(active);
        }
    }
}
