/*
 * Button handlers that forward share, more-games and remove-ads clicks to static methods of
 * ZallalinSDKManager, with no logic of their own.
 */
using UnityEngine;

public class GameLinkMethod : MonoBehaviour
{
    public void OnShareFaceBook()
    {
        ZallalinSDKManager.ShareFaceBook();
    }

    public void OnShareTwitter()
    {
        ZallalinSDKManager.ShareTwitter();
    }

    public void OnMoreGames()
    {
        ZallalinSDKManager.MoreGames();
    }

    public void OnRemoveAds()
    {
        ZallalinSDKManager.OnRemoveAds();
    }
}
