/*
 * Plays spray particles and a sound when the parent body drops to the lower water height, then
 * stops them after sprayTime. Two heights form a hysteresis: spraying re-arms only after the body
 * climbs back above the upper height. The body is also kept from sinking more than maxOffset below
 * the lower height.
 */
using UnityEngine;
using System.Collections.Generic;
public class BoatJumSprayWater : MonoBehaviour
{

    public bool needToSpray;
    /// <summary>
    /// x is the spray-trigger height and floor reference; y is the height the body must reach to
    /// re-arm.
    /// </summary>
    public Vector2 waterSprayPosition;
    public float maxOffset = 0.1f;
    public List<ParticleSystem> waterSpray;
    public Transform targetBody;
    public Vector3 targetPosition;
    public float sprayTime;
    /// <summary>
    /// Spray countdown: positive while spraying; -1 after it has ended.
    /// </summary>
    public float sprayimeLeftTime;
    public Rigidbody targetRigidbody;
    public Vector3 targetVelocity;
    void Start()
    {
        // The parent must carry a Rigidbody; it is the body that is watched and clamped.
        targetBody = transform.parent;
        targetRigidbody = targetBody.GetComponent<Rigidbody>();
    }
    void Update()
    {

        if (needToSpray)
        {
            if (targetBody.position.y <= waterSprayPosition.x)
            {
                BeginSpray();
                needToSpray = false;
            }
        }
        else
        {
            if (targetBody.position.y >= waterSprayPosition.y)
            {
                needToSpray = true;
            }
        }

        // Floor clamp. With x = 0 and maxOffset 0.1, a body at -0.3 is moved to -0.1 and its
        // vertical velocity is zeroed so it does not keep sinking.
        if (targetBody.position.y < waterSprayPosition.x - maxOffset)
        {
            targetPosition = targetBody.position;
            targetPosition.y = waterSprayPosition.x - maxOffset;
            targetBody.position = targetPosition;
            targetVelocity = targetBody.GetComponent<Rigidbody>().velocity;
            targetVelocity.y = 0;
            targetBody.GetComponent<Rigidbody>().velocity = targetVelocity;
        }

        if (sprayimeLeftTime > 0)
        {
            sprayimeLeftTime -= Time.deltaTime;
            if (sprayimeLeftTime <= 0)
            {
                // Setting -1 stops the countdown, so EndSpray runs once per spray. A sprayTime of
                // 0 or less never counts down, so the particles are not stopped automatically.
                sprayimeLeftTime = -1;
                EndSpray();
            }
        }
    }

    [ContextMenu("BeginSpray")]
    public void BeginSpray()
    {
        for (int i = 0; i < waterSpray.Count; i++)
        {
            // Only stopped systems are started, so a retrigger does not restart systems already
            // playing.
            if (!waterSpray[i].isPlaying)
            {
                waterSpray[i].Play();
            }
        }
        sprayimeLeftTime = sprayTime;
        Main.GetSingle().PlaySound(AudioKeyName.waterSpray);

    }

    [ContextMenu("EndSpray")]
    public void EndSpray()
    {
        for (int i = 0; i < waterSpray.Count; i++)
        {
            if (waterSpray[i].isPlaying)
            {
                waterSpray[i].Stop();
            }
        }
    }
}
