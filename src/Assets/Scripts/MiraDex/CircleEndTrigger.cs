/*
 * Marks the end of the track. The first solid player-layer collider to enter sets
 * racingTrackFinish, which stops any later entry from acting. When a ParkZone instance exists, the
 * boat is only pointed at it. Otherwise the win is scheduled after winDelay, the black mask
 * flashes and a win sound plays. While its camera is enabled, Update keeps it aimed at the ship
 * camera's target. A static instance from Awake is exposed through GetSingle.
 */
using UnityEngine;
using DG.Tweening;

public class CircleEndTrigger : MonoBehaviour {

    private static CircleEndTrigger _instance;

    /// <summary>
    /// 是否完成
    /// </summary>
    public bool racingTrackFinish = false;

    /// <summary>
    /// 目标层级
    /// </summary>
    public string targetPlayerLayer = "Yatch";

    /// <summary>
    /// 胜利延时
    /// </summary>
    public float winDelay = 1f;

    public Camera triggerCamera;

    /// <summary>
    /// 浮标发射器
    /// </summary>
    public BuoyMaker buoyMaker;
    public AudioSource winSound;
    public static CircleEndTrigger GetSingle() {
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
    }

    private void Start() {
        CheckParentBuoyMaker();
    }

    void Update()
    {
        if (triggerCamera.enabled)
        {
            triggerCamera.transform.LookAt(DW_BoatController.GetSingle().shipCamera.target);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!racingTrackFinish && !other.isTrigger && other.gameObject.layer == LayerMask.NameToLayer(targetPlayerLayer))
        {
            racingTrackFinish = true;
            SetRacingTrackFinish();
        }
    }

    public void SetRacingTrackFinish()
    {
        Debug.Log("SetRacingTrackFinish");
        if (ParkZone.GetInstance() != null)
        {
            DW_BoatController.GetSingle().boatLookPark.SetLookTarget(ParkZone.GetInstance().transform);
        }
        
        else
        {
            DW_BoatController.GetSingle().boatLookPark.SetLookTarget(null);
            // When the lose menu is already showing, no win is scheduled.
            if (!GameRunCtrl.GetSingle().lose.menuStateInShowState)
            { 
                // SetWin flips the win flag only after the delay, which gives the mask and sound
                // time before CameraTurnControl reacts to the win.
                DOVirtual.DelayedCall(winDelay, SetWin);
                ToggleTriggerCamera(true);
                PlayWinSound();
            }
        }
    }

    private void PlayWinSound()
    {
        winSound.mute = !Main.GetSingle().isSoundOn;
        winSound.volume = 1f;
        winSound.Play();
    }



    public void CheckParentBuoyMaker()
    {
        if (buoyMaker == null)
        {
            // When no BuoyMaker is assigned, the parent's component is used, so this object is
            // expected to have a parent.
            buoyMaker = transform.parent.gameObject.GetComponent<BuoyMaker>();
        }
    }

    public void ToggleTriggerCamera(bool enable)
    {
        CameraTurnControl.GetInstance().FlashBlackMask();
    }

    public void SetWin() {
        Main.GetSingle().gamerunctrl.iswin = true;
    }
}
