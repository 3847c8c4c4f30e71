/*
 * Tilts a steering transform toward the boat's throttle input (motodir) times maxOffset, smoothing
 * it each frame. It passes the raw input to an optional Animator float parameter.
 */
using UnityEngine;

public class BoatMotoRockerAnimation : MonoBehaviour {


    public DW_BoatController targetBoat;
    public Animator targetAnimator;
    public Transform steerAngleTransform;
    public Vector3 currentAngle;
    public Vector3 targetAngle;
    public Vector3 maxOffset;
    public string turnParameterKey = "Moto";
    public float lerpSpeed = 50;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        targetAngle = targetBoat.motodir * maxOffset;
        // Lerp clamps its factor to 1: at lerpSpeed 50 and 0.02 s frames, the angle reaches the
        // target immediately.
        currentAngle = Vector3.Lerp(currentAngle, targetAngle, lerpSpeed * Time.deltaTime);
        steerAngleTransform.localRotation = Quaternion.Euler(currentAngle);
        if (targetAnimator != null)
        {
            targetAnimator.SetFloat(turnParameterKey, targetBoat.motodir);
        }
	}
}
