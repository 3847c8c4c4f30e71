/*
 * Displays the player's coin count and an optional add-coin button. Each instance registers itself
 * in a shared static list on Start and removes itself on destroy. Static helpers walk that list so
 * a single call refreshes the count, or shows or hides the button, on every live display. Clicking
 * add-coin hides this display's button and opens the store.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameCoins : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances. The loops skip entries that compare equal to null, as destroyed
    /// Unity objects do.
    /// </summary>
    public static List<GameCoins> gameCoinList = new List<GameCoins>();
    public Button addCoinButtonComponent;
    public GameObject addCoinButtonItem;
    public ImageNumberFont coinCountText;
    public Text coinText;

    public static void ShowAllAddCoinButton()
    {
        for (int i = 0; i < gameCoinList.Count; i++)
        {
            if (gameCoinList[i] != null)
            {
                gameCoinList[i].ShowAddCoinButton();
            }
        }
    }

    public static void HideAllAddCoinButton()
    {
        for (int i = 0; i < gameCoinList.Count; i++)
        {
            if (gameCoinList[i] != null)
            {
                gameCoinList[i].HideAddCoinButton();
            }
        }
    }

    public static void FreshCoinCount()
    {
        for (int i = 0; i < gameCoinList.Count; i++)
        {
            if (gameCoinList[i] != null)
            {
                gameCoinList[i].FreshText();
            }
        }
    }

    [ContextMenu("FreshText")]
    public void FreshText()
    {
        int value = Main.GetSingle().coin;
        // The shown value is capped at maxCoin: with coin 120 and maxCoin 99, both texts read 99.
        // The stored coin is left unchanged.
        if (value>Main.GetSingle().maxCoin)
        {
            value = Main.GetSingle().maxCoin;
        }
        // Either text target may be missing; whichever ones are assigned are updated.
        if (coinCountText != null)
        {
            coinCountText.SetText(value.ToString());
        }

        if (coinText != null)
        {
            coinText.text = value.ToString();
        }
    }

    void Start()
    {
        gameCoinList.Add(this);
        // Refreshes every registered display, this new one included, rather than only itself.
        FreshCoinCount();

        // With no button object assigned, the Button component is disabled so it cannot be
        // clicked. addCoinButtonComponent must be assigned in that case.
        if (addCoinButtonItem == null)
        {
            addCoinButtonComponent.enabled = false;
        }


    }

    void Update()
    {

    }

    public void OnDestroy()
    {
        // Removal keeps the static list from holding destroyed displays across scene changes.
        if (gameCoinList.Contains(this))
        {
            gameCoinList.Remove(this);
        }
    }

    [ContextMenu("ShowAddCoinButton")]
    public void ShowAddCoinButton()
    {
        if (addCoinButtonItem != null)
        {
            addCoinButtonItem.SetActive(true);
        }
    }

    [ContextMenu("HideAddCoinButton")]

    public void HideAddCoinButton()
    {
        if (addCoinButtonItem != null)
        {
            addCoinButtonItem.SetActive(false);
        }
    }

    public void OnAddCoin(Button evt)
    {
        HideAddCoinButton();
        // Hides the button before the store opens.
        StoreControl.ShowStore(null);
    }
}
