/*
 * Drives one boat on the selection screen. Update compares the globally selected boat index with
 * this boat's painter index and passes the show or hide position to LerpToPosition. That method
 * only chooses which wake particle system runs, based on the horizontal gap to the target. Show
 * and Hide move the boat sideways with DOTween, and EndHide parks it kinematic and raised.
 * FreshData turns the boat's speed and handling into fill fractions for UI bars. Start must run
 * before CheckExaust can restore the particle settings it caches.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarSelectItem : PropertyAccessor {
    /// <summary>
    /// 车的皮肤
    /// </summary>
    public BoatPainter boatPainter;

    /// <summary>
    /// 车的控制器
    /// </summary>
    public DW_BoatController targetBoat;

    /// <summary>
    /// 最高速度差
    /// </summary>
    public float maxSpeedOffset;
    /// <summary>
    /// Speed shown for this boat is the controller's rigidbody velocity cap plus a tunable offset.
    /// </summary>
    public float maxSpeed
    {
        get { return maxSpeedOffset + targetBoat.maxRigidbodyVelocity; }

    }

    /// <summary>
    /// 最好操作感差
    /// </summary>
    public float maxHandlingOffset;
    /// <summary>
    /// Handling shown for this boat is the controller's rotation speed plus a tunable offset.
    /// </summary>
    public float maxHandling
    {
        get { return maxHandlingOffset + targetBoat.RotationSpeed; }
    }
    public Vector3 showPosition;
    public Vector3 hidePosition;
    public Vector3 currentPosition;
    public Vector3 currentDistance;
    public Main mainInstance;

    public ParticleSystem waterWaveTrail;
    public ParticleSystem waterWaveBack;

    public float waveMaxDistance = 1f;
    public float moveMaxDistance = 1f;

    public float lerpSpeed = 50f;
    public bool tweeningFlag = true;
    private float trailStartSpeed, trailEmissionRate, backStartSpeed, backEmissionRate;

    void Start()
    {
        mainInstance = Main.GetSingle();
        // These cached values are what CheckExaust restores after it has zeroed the particle
        // settings to stop them.
        trailStartSpeed = waterWaveTrail.startSpeed;
        trailEmissionRate = waterWaveTrail.emissionRate;
        backStartSpeed = waterWaveBack.startSpeed;
        backEmissionRate = waterWaveBack.emissionRate;
    }

    public void Init()
    {
        boatPainter.Init();
    }

    void Update()
    {
        if (mainInstance.nowBoatIndex != boatPainter.boatIndex)
        {
            LerpToPosition(hidePosition);
        }
        else
        {
            LerpToPosition(showPosition);
        }
    }

    /// <summary>
    /// 插值到指定的位置
    /// </summary>
    /// <param name="targetPosition">目标位置</param>
    private void LerpToPosition(Vector3 targetPosition)
    {
        // The z gap is ignored, and only x decides the wake. With waveMaxDistance 1, a gap of x =
        // 2.5 gives direction 1 and the trail plays; x = -0.4 gives direction 0 and both systems
        // stop.
        targetPosition.z = transform.localPosition.z;
        currentDistance = targetPosition - transform.localPosition;
        if (Mathf.Abs(currentDistance.x) > waveMaxDistance)
        {
            CheckExaust(currentDistance.x > 0 ? 1 : -1);
        }
        else
        {
            CheckExaust(0);
        }
    }

    /// <summary>
    /// 泳浪尾气
    /// </summary>
    /// <param name="dir">方向</param>
    public void CheckExaust(int dir)
    {
        // Direction 0 zeroes speed and emission before stopping, so no new particles appear.
        if (dir == 0)
        {
            waterWaveTrail.startSpeed = 0f;
            waterWaveTrail.emissionRate = 0f;
            waterWaveBack.startSpeed = 0f;
            waterWaveBack.emissionRate = 0f;
            waterWaveTrail.Stop();
            waterWaveBack.Stop();
        }
        else if (dir > 0)
        {
            // The systems restart only when stopped, so calling this every frame does not restart
            // a playing effect.
            if (waterWaveTrail.isStopped)
            {
                waterWaveTrail.startSpeed = trailStartSpeed;
                waterWaveTrail.emissionRate = trailEmissionRate;
                waterWaveTrail.Play();
            }
        }
        else
        {
            if (waterWaveBack.isStopped)
            {
                waterWaveBack.startSpeed = backStartSpeed;
                waterWaveBack.emissionRate = backEmissionRate;
                waterWaveBack.Play();
            }
        }
    }


    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="speedFill">速度百分比</param>
    /// <param name="slotMaxSpeed">最大速度</param>
    /// <param name="handingFill">手感百分比</param>
    /// <param name="slotMaxHandling">最大手感</param>
    public void FreshData(ref Image speedFill, float slotMaxSpeed, ref Image handingFill, float slotMaxHandling)
    {
        // The bar fraction is this boat's value over the slot maximum: a speed of 40 against a
        // maximum of 50 fills 0.8.
        speedFill.fillAmount = maxSpeed / slotMaxSpeed;
        handingFill.fillAmount = maxHandling / slotMaxHandling;

    }

    public void Show(int nowIndex, int targetIndex, int direction, float duration, float boatOffset)
    {
        GetComponent<Rigidbody>().isKinematic = false;
        YLocalPosition = 0;
        YVelocity = 0;
        // Killing earlier tweens stops a Hide tween that is still running from fighting this move.
        DOTween.Kill(MyTransform);
        // With zero duration the boat snaps to x = 0. Otherwise it starts boatOffset away on the
        // side opposite the direction and slides in to 0.
        if (duration.FloatEquleZero())
        {
            XLocalPosition = 0;
        }
        else
        {
            if (direction >= 0)
            {
                direction = 1;
                XLocalPosition = -boatOffset;

            }
            else
            {
                direction = -1;
                XLocalPosition = boatOffset;
            }
            MyTransform.DOLocalMoveX(0, duration).OnComplete(EndShow);
        }
    }

    public void EndShow()
    {
    }

    public void Hide(int direction, float duration, float boatOffset)
    {
        DOTween.Kill(MyTransform);
        if (direction >= 0)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }
        // The boat moves out to plus or minus boatOffset, depending only on the sign of the
        // direction.
        MyTransform.DOLocalMoveX(boatOffset * direction, duration).OnComplete(EndHide);
    }

    public void EndHide()
    {
        // This undoes the non-kinematic body and zero height that Show sets.
        GetComponent<Rigidbody>().isKinematic = true;
        YLocalPosition = 1;
    }


}
