using UnityEngine;

public class BoatSteerAnimation : MonoBehaviour {


    public DW_BoatController targetBoat;
    public Animator targetAnimator;
    private Transform targetAnimatorTransform;
    private Vector3 targetAnimatorTransformLocalPosition;
    public Transform steerAngleTransform;
    public Vector3 currentAngle;
    public Vector3 targetAngle;
    public Vector3 maxOffset;
    public string turnParameterKey="Dir";
    public float lerpSpeed = 50;
	// Use this for initialization
	void Start () {
        if(targetAnimator!=null)
        {
            targetAnimatorTransform = targetAnimator.transform;
            // Keeps the animator's starting local position so Update can undo any offset the
            // animation applies to it.
            targetAnimatorTransformLocalPosition = targetAnimatorTransform.localPosition;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Each axis of maxOffset is scaled by ctrldir. With lerpSpeed 50, frames of 0.02 s or
        // longer snap to target.
        targetAngle = targetBoat.ctrldir * maxOffset;
        currentAngle = Vector3.Lerp(currentAngle, targetAngle, lerpSpeed * Time.deltaTime);
        steerAngleTransform.localRotation = Quaternion.Euler(currentAngle);
        if (targetAnimator != null)
        {
            targetAnimator.SetFloat(turnParameterKey, targetBoat.ctrldir);
            targetAnimatorTransform.localPosition = targetAnimatorTransformLocalPosition;
        }
	}
}
