/*
 * Switches the SmoothFollow camera to a named win view or lose view once GameRunCtrl reports the
 * outcome, and flashes a black mask the first time. Start first adds extra views to the follower's
 * camera list. Update then polls the game state every frame, and after a loss it slowly orbits the
 * over view once a delay has passed. Awake stores a static instance, so other scripts can call
 * FlashBlackMask through GetInstance, and the hasFlashBlackMasker flag keeps the mask to a single
 * showing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraTurnControl : MonoBehaviour
{
    public string winCameraName;
    public string overCameraName;
    public SmoothFollow cameraFollow;
    public GameRunCtrl gameRunCtrl;
    public List<SmoothFollowData> additionView = new List<SmoothFollowData>();

    public float overViewRotationDelay = 1f;
    public float overViewRotationSpeed = 30f;

    private static CameraTurnControl _instance;
    public static CameraTurnControl GetInstance()
    {
        return _instance;
    }

    public bool hasFlashBlackMasker;
    public void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        gameRunCtrl = GameRunCtrl.GetSingle();

        // A view is added only when the follower returns no camera by that name, so a view already
        // in the list is not added twice.
        for (int i = 0; i < additionView.Count; i++)
        {
            if (cameraFollow.ReturnCamera(additionView[i].name) == null)
            {
                cameraFollow.cameraList.Add(additionView[i]);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Running out of time in free mode counts as a win for the camera. Once the win view is
        // active, the camera is updated each frame.
        if (gameRunCtrl.iswin || (gameRunCtrl.inFreeMode && gameRunCtrl.gameTime <= 0) )
        {
            if (cameraFollow.cameraName != winCameraName) {
                cameraFollow.ChangeCameraByName(winCameraName);
                if (!GetInstance().hasFlashBlackMasker)
                {
                    GetInstance().FlashBlackMask();
                }
            } else {
                cameraFollow.UpdateCamera(false, true);
            }
        }
        if (gameRunCtrl.isLose) {
            if (cameraFollow.cameraName != overCameraName) {
                cameraFollow.ChangeCameraByName(overCameraName);
                FlashBlackMask();
            }
            // Unscaled time keeps the delay and the orbit running whatever the time scale is.
            // After the delay the value is pinned at -1 so it stays expired. Repeat wraps the
            // angle into 0 to 360: with speed 30 and a 0.5 s frame, 350 becomes 365 and wraps to
            // 5.
            overViewRotationDelay -= Time.unscaledDeltaTime;
            if (overViewRotationDelay <= 0f)
            {
                overViewRotationDelay = -1f;
                cameraFollow.angleOffset += overViewRotationSpeed * Time.unscaledDeltaTime;
                cameraFollow.angleOffset = Mathf.Repeat(cameraFollow.angleOffset, 360);
                cameraFollow.UpdateCamera(true, false);

            }

        }
    }

    public void FlashBlackMask()
    {
        if (!hasFlashBlackMasker)
        {
            UITween.ShowTween("BlackMask");
            hasFlashBlackMasker = true;
        }
    }



}
