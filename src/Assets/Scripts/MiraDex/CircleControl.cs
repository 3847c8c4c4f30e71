/*
 * Handles one hoop on the track. A non-trigger collider on the player layer entering it is tested
 * against a square door around the hoop's centre. A hit counts as a cross; in level mode a near
 * pass counts as a miss; either one is reported to GameRunCtrl with a sound. The list of colliders
 * inside lets the hoop hide only when the last one leaves, and the flags stop a second report
 * until ResetCircleValue clears them. In free mode the hoop appears through its tween at start,
 * and only hoops that were crossed are hidden.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
public class CircleControl : MonoBehaviour {
    /// <summary>
    /// 穿过触发层
    /// </summary>
    public bool hasCrossTrigger = false;

    /// <summary>
    /// 经过方框不穿过
    /// </summary>
    public bool missTriggerFlag = false;

    /// <summary>
    /// 隐藏标记
    /// </summary>
    public bool inHideFlag = false;

    public Vector3 inversePosition;
    public string targetPlayerLayer = "Yatch";

    /// <summary>
    /// 船是否专属触发圈子
    /// </summary>
    public List<Collider> triggerInList = new List<Collider>();
    /// <summary>
    /// 穿透范围
    /// </summary>
    public float doorRange = 0.275f;
    public float rotationDegree = 360f;
    public float rotationTweenTime = 0.25f;
    public UITween circleTween;
    public Transform archTransform;
    public BoxCollider triggerCollider;
    public Vector3 normalColliderSize;
    public Vector3 freeModeColliderSize;
    public AudioSource crossSound;
    public AudioSource missSound;

    private void Awake()
    {
        // Clearing the flags here means a hoop from a prefab always starts ready to count.
        ResetCircleValue();
    }
    public void Start()
    {
        if (GameRunCtrl.GetSingle().inFreeMode)
        {
            // Hiding with zero time and then showing makes the hoop play its show tween from the
            // hidden state.
            HideCircle(0f);
            ShowCircle();
        }
    }

    /// <summary>
    /// 穿过后
    /// </summary>
    public void SetHasCrossTrigger()
    {
        RotationArch();
        hasCrossTrigger = true;
        missTriggerFlag = false;
        crossSound.loop = false;
        crossSound.mute = !Main.GetSingle().isSoundOn;
        crossSound.Play();
    }

    /// <summary>
    /// 经过但未穿过
    /// </summary>
    public void SetMissTrigger()
    {
        hasCrossTrigger = false;
        missTriggerFlag = true;
        missSound.loop = false;
        missSound.mute = !Main.GetSingle().isSoundOn;
        missSound.Play();
    }



    private void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (TriggerCondition(other))
        {
            if(!triggerInList.Contains(other))
            {
                triggerInList.Add(other);
            }
            // Only the first qualifying entry is judged.
            if (!hasCrossTrigger && !missTriggerFlag) {
                
                // The boat root is moved into hoop space, and both local x and y must be within
                // doorRange. With 0.275, a point at (0.1, -0.2) crosses, while (0.4, 0) misses in
                // level mode. In free mode a near pass sets no flag, so a later pass can still
                // count.
                inversePosition = transform.InverseTransformPoint(other.transform.root.position);
                if (Mathf.Abs(inversePosition.x) <= doorRange && Mathf.Abs(inversePosition.y) <= doorRange) {
                    SetHasCrossTrigger();
                    GameRunCtrl.GetSingle().CircleOnTriggerEnter(this);
                }
                else if (Main.GetSingle().nowlevel < Main.GetSingle().freemodeLevelIndex)
                {
                    SetMissTrigger();
                    GameRunCtrl.GetSingle().CircleOnTriggerEnter(this);
                }

            }
        }
    }

    private bool TriggerCondition(Collider other)
    {
        // Only solid colliders on the named player layer count, so trigger volumes on the boat are
        // ignored.
        return !other.isTrigger && other.gameObject.layer == LayerMask.NameToLayer( targetPlayerLayer);
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void ResetCircleValue()
    {
        hasCrossTrigger = false;
        missTriggerFlag = false;
        inHideFlag = false;
        triggerInList.Clear();
    }

    /// <summary>
    /// 离开
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerExit(Collider other)
    {
        if (TriggerCondition(other) && triggerInList.Contains(other)) {
            triggerInList.Remove(other);
            // The hoop hides only after every tracked collider has left and it is not already
            // hidden. In levels below the free-mode index it always hides; from that index on it
            // hides only if crossed.
            if (triggerInList.Count == 0 && !inHideFlag)
            {
                //如果游戏模式为关卡，必须使圈子隐藏
                //如果自由模式，则穿越过的那个圈子才隐藏

                if ((Main.GetSingle().nowlevel < Main.GetSingle().freemodeLevelIndex) || (Main.GetSingle().nowlevel >= Main.GetSingle().freemodeLevelIndex && hasCrossTrigger))
                {
                    HideCircle();
                }
            }
        }
    }

    /// <summary>
    /// 隐藏圆环
    /// </summary>
    [ContextMenu("HideCircle")]
    public void HideCircle()
    {
        HideCircle(circleTween.hideTime);
    }

    /// <summary>
    /// 隐藏圆环
    /// </summary>
    public void HideCircle(float tweenTime)
    {
        // The tween's hide time is swapped for this call and then restored, so the setting keeps
        // its value afterwards.
        float tHideTime = circleTween.hideTime;
        circleTween.hideTime = tweenTime;
        circleTween.Hide();
        circleTween.hideTime = tHideTime;
        inHideFlag = true;
    }

    /// <summary>
    /// 显示圆环
    /// </summary>
    [ContextMenu("ShowCircle")]
    public void ShowCircle()
    {
        circleTween.Show();
    }


    public void RotationArch()
    {
        // FastBeyond360 lets a full 360 degree spin run as a turn instead of collapsing to no
        // movement.
        archTransform.DORotate(archTransform.rotation.eulerAngles + Vector3.up * rotationDegree, rotationTweenTime, RotateMode.FastBeyond360);
    }

    [ContextMenu("SetNormalCollider")]
    public void SetNormalCollider()
    {
        triggerCollider.size = normalColliderSize;
    }

    [ContextMenu("SetFreeModeCollider")]
    public void SetFreeModeCollider()
    {
        triggerCollider.size = freeModeColliderSize;
    }

    private void OnDrawGizmos()
    {
        DrawGizmo();
    }

    private void OnDrawGizmosSelected()
    {
        DrawGizmo(true);
    }

    private void DrawGizmo(bool isSelect = false)
    {
    }
}
