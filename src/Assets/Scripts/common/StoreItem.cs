/*
 * A purchasable store entry. OnBuyItem logs an analytics event and asks the SDK manager to bill
 * goodId; BuySucceeded grants the reward for itemType.
 */
using UnityEngine;
using System;

public class StoreItem : SDKComponent
{
    public StoreItemType itemType;
    public string goodId;
    public int targetNumber;
	public Action paySuccessCallBack;
	
	public void OnBuyItem(){
		GoogleAnalyticsV4.instance.LogEvent("OnBuyItem",Application.loadedLevelName+" -> "+goodId,itemType.ToString()+" -> "+targetNumber,0);
        SDKManager.Instance().BillItem(this,goodId);

    }
    
    public override void BuySucceeded()
    {
        Debug.Log("BuySucceeded " + goodId);
        // The checks are independent ifs, so CoinAndRemoveAds both removes ads and grants coins.
        if (itemType == StoreItemType.CoinAndRemoveAds)
        {
            ZallalinSDKManager.GetInstance().SetHasBuyRemoveAds();
        }
        if (itemType == StoreItemType.CoinOnly || itemType == StoreItemType.CoinAndRemoveAds)
        {
            Main.GetSingle().GainCoin(targetNumber, true);
        }
        if (itemType == StoreItemType.UnlockCar)
        {
            GarageControl gc = FindObjectOfType<GarageControl>();
            if (gc != null)
            {
                // For this type, targetNumber is passed to the garage rather than used as a coin
                // amount.
                gc.UnlockCurrentBoatSuccessed(targetNumber, true);
            }
            else{
                Debug.Log("Error Store Item in" +Application.loadedLevelName+ " Name "+gameObject.name);
            }
        }
        if (itemType == StoreItemType.SpecialOffer)
        {
            Main.GetSingle().GainCoin(targetNumber, true);
            ZallalinSDKManager.GetInstance().SetHasBuyRemoveAds();
            // After granting coins and ad removal, the offer's object is destroyed, taking it out
            // of the store.
            Destroy(gameObject);
        }
    }
   
}
