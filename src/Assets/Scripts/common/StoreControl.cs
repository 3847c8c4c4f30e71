/*
 * Runs the coin store panel and a static entry point into it. ShowStore records the current scene
 * and then shows a shared instance in place or loads the store scene. The choice depends on
 * whether gameplay is running and on the two stay-in-place flags. Hide mirrors that choice, hiding
 * the panel or loading back a level or the previous scene. The editor commands GetItems and
 * FillItemInfo wire up the item children and copy ids, coin amounts and prices into them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StoreControl : MonoBehaviour
{
    public bool enableGameCoinButtonFlag;
    public Button gameCoinButton;

    public List<Sprite> itemsBgs;
    public GameObject itemsParent;
    public StoreItem[] items;
    public string[] itemsIds;
    public int[] coinCounts;
    public Text[] coinCountTexts;
    public float[] prices;
    public ImageNumberFont[] priceTexts;

    public string preGameScene = string.Empty;
    public bool stateInCurrentWhenComeFromUIMenu;
    public bool stateInCurrentWhenComeFromUILevel;

    /// <summary>
    /// Static so the scene name survives the load into the store scene, where Start copies it to
    /// the instance.
    /// </summary>
    public static string preStaticGameScene;
    private static StoreControl _instance;

    private static StoreControl GetInstance()
    {
        if (_instance == null)
        {
            // Loaded from Resources at "Prefab/StoreControl" and kept inactive until Show.
            _instance = ((GameObject)Instantiate(Resources.Load("Prefab/" + typeof(StoreControl).ToString()))).GetComponent<StoreControl>();

            _instance.gameObject.SetActive(false);
        }
        return _instance;
    }

    void Reset()
    {
        gameObject.name = typeof(StoreControl).ToString();
    }

    void Awake()
    {
        // Whichever instance wakes last becomes the shared one.
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        gameCoinButton.enabled = enableGameCoinButtonFlag;
        preGameScene = preStaticGameScene;
    }

    // Update is called once per frame
    void Update()
    {
    }

    [ContextMenu("FillItemInfo")]
    public void FillItemInfo()
    {
        // The arrays are parallel by index; each must be at least as long as items or the loop
        // throws.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].targetNumber = coinCounts[i];
            items[i].goodId = itemsIds[i];
            coinCountTexts[i].text = coinCounts[i].ToString();
            priceTexts[i].SetText("$" + prices[i]);
        }
    }

    [ContextMenu("GetItems")]
    public void GetItems()
    {
        // Sprites are sorted by name, so the nth item gets the nth background in name order; there
        // must be at least as many sprites as items.
        itemsBgs.Sort(delegate(Sprite a, Sprite b) { return string.Compare(a.name, b.name); });
        items = itemsParent.GetComponentsInChildren<StoreItem>();
        coinCountTexts = new Text[items.Length];
        priceTexts = new ImageNumberFont[items.Length];

        for (int i = 0; i < items.Length; i++)
        {
            items[i].name = typeof(StoreItem).ToString() + (i + 1);
            items[i].GetComponent<Image>().sprite = itemsBgs[i];
            // Each item needs children named "CoinText" and "PriceText" carrying these components.
            coinCountTexts[i] = items[i].transform.FindChild("CoinText").gameObject.GetComponent<Text>();
            priceTexts[i] = items[i].transform.FindChild("PriceText").gameObject.GetComponent<ImageNumberFont>();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        UITween.HideTween("AddCoin");
        GetInstance().preGameScene = preStaticGameScene;
    }

    public void Hide()
    {
        // A level scene here is one whose name contains LevelHead and is not the level-select
        // scene.
        if (!string.IsNullOrEmpty(preGameScene) && preGameScene.Contains(SceneNameKey.LevelHead) && preGameScene != SceneNameKey.levelselect)
        {
            if (stateInCurrentWhenComeFromUILevel)
            {
                SetHideStore();
            }
            else
            {
                Loading.LoadLevel();
            }
        }
        else
        {
            if (stateInCurrentWhenComeFromUIMenu)
            {
                SetHideStore();
            }
            else
            {
                // Without a recorded scene, closing falls back to the cover scene.
                if (string.IsNullOrEmpty(preGameScene))
                {
                    preGameScene = SceneNameKey.cover;
                }
                Loading.LoadScene(preGameScene, LoadingType.Normal, null, 0, false);
            }
        }
    }

    private void SetHideStore()
    {
        gameObject.SetActive(false);
        UITween.ShowTween("AddCoin");
        GameCoins.ShowAllAddCoinButton();
    }

    public static void ShowStore(Button evt = null)
    {
        preStaticGameScene = Application.loadedLevelName;
        // A GameRunCtrl singleton marks gameplay as running, so the level flag applies; otherwise
        // the menu flag decides.
        if (GameRunCtrl.GetSingle() != null)
        {
            if (GetInstance().stateInCurrentWhenComeFromUILevel)
            {
                GetInstance().Show();
            }
            else
            {
                Loading.LoadScene(SceneNameKey.storeScene, LoadingType.Normal, null, 0.5f, true);
            }
        }
        else
        {
            if (GetInstance().stateInCurrentWhenComeFromUIMenu)
            {
                GetInstance().Show();
            }
            else
            {
                Loading.LoadScene(SceneNameKey.storeScene, LoadingType.Normal, null, 0, false);
            }
        }
    }
}
