/*
 * Decides, once per component, whether to show a special-offer store item. Init loads a
 * per-offer-type counter from PlayerPrefs, increments and saves it. When the count is a multiple
 * of showInterval, it instantiates the offer prefab fitted over this object. The placeholder image
 * is hidden either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOffer : MonoBehaviour
{
	public int currentShouCount;
	public SpecialOfferType offerType;
	public int showInterval=5;
	public GameObject specialOfferStoreItemPrefab;
	public StoreItem specialOfferStoreItem;
	public Image loaderImageFrame;
	public bool initFlag;
	void Start()
	{
		Init();
	}

	public void Init(){
		if (!initFlag) {
			LoadShowCount();
			IncreseShowCount();
			CheckIfShowSpecialOffer();
			initFlag=true;
		}
	}
	
	[ContextMenu("CheckIfShowSpecialOffer")]
	public void CheckIfShowSpecialOffer(){
		// With showInterval 5 the offer appears on counts 5, 10, 15 and so on; an interval of 0
		// makes the integer modulo throw.
		if(currentShouCount%showInterval==0){
			ShowSpecialOffer();
		}
		else{
			HideLoaderFrame();
			return;
		}
	}

	[ContextMenu("ShowSpecialOffer")]
	public void ShowSpecialOffer(){
		specialOfferStoreItem=GameObject.Instantiate(specialOfferStoreItemPrefab).GetComponent<StoreItem>();
		RectTransform itemRectTrans=specialOfferStoreItem.gameObject.GetComponent<RectTransform>();
		RectTransform parentRectTrans=gameObject.GetComponent<RectTransform>();
		CopyRectTransformValues(ref itemRectTrans,ref parentRectTrans);
		HideLoaderFrame();
	}

	[ContextMenu("HideLoaderFrame")]
	public void HideLoaderFrame(){
		if(loaderImageFrame==null){
			loaderImageFrame=gameObject.GetComponent<Image>();
		}
		if(loaderImageFrame!=null){
			// Only alpha is set to 0; the Image component itself stays enabled.
			loaderImageFrame.color=new Color(loaderImageFrame.color.r,loaderImageFrame.color.g,loaderImageFrame.color.b,0);
		}
	}

	private void CopyRectTransformValues(ref RectTransform targetRectTransform, ref RectTransform sourceRectTransform)
	{
		// Reparenting first makes the copied size, anchors and offsets apply under this object.
		// The last three lines then reset local position, rotation and scale.
		targetRectTransform.parent=sourceRectTransform;
		targetRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sourceRectTransform.rect.width);
		targetRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sourceRectTransform.rect.height);
		targetRectTransform.anchoredPosition = sourceRectTransform.anchoredPosition;
		targetRectTransform.anchorMax = sourceRectTransform.anchorMax;
		targetRectTransform.anchorMin = sourceRectTransform.anchorMin;
		targetRectTransform.offsetMax = sourceRectTransform.offsetMax;
		targetRectTransform.offsetMin = sourceRectTransform.offsetMin;
		targetRectTransform.pivot = sourceRectTransform.pivot;
		targetRectTransform.localPosition=Vector3.zero;
		targetRectTransform.localRotation=Quaternion.identity;
		targetRectTransform.localScale=Vector3.one;
	}
	
	void Update()
	{
	}
	
	[ContextMenu("SaveShowCount")]
	public void SaveShowCount(){
		// The key is the offer type's name followed by "SpecialOffer", so each offer type keeps
		// its own counter.
		PlayerPrefs.SetInt(offerType.ToString()+typeof(SpecialOffer).ToString(),currentShouCount);
	}
	
	[ContextMenu("LoadShowCount")]
	public int LoadShowCount(){
		// When nothing is saved yet, the current field value is returned as the default.
		return PlayerPrefs.GetInt(offerType.ToString()+typeof(SpecialOffer).ToString(),currentShouCount);
	}
	
	[ContextMenu("IncreseShowCount")]
	public void IncreseShowCount(){
		currentShouCount=LoadShowCount();
		currentShouCount++;
		SaveShowCount();
	}
}
