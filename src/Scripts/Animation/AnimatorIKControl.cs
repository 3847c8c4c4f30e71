/*
 * Drives Animator IK goals from scene transforms. Each IKConfigure entry pairs one goal with a
 * target. Start hides any Renderer on those targets. Every IK pass, each entry either pins its
 * goal to the target's position and rotation or turns that goal off.
 */
using UnityEngine;

[System.Serializable]
public class IKConfigure{
    public bool ikActive;
    public AvatarIKGoal targetIk;
    public Transform targetTransform;
    public float weight = 1f;
}

[RequireComponent(typeof(Animator))]
public class AnimatorIKControl : MonoBehaviour {


    public  Animator animator;
    public IKConfigure[] ikControls;
	// Use this for initialization
	void Start () {
        Renderer ikRenderer;
        for (int i = 0; i < ikControls.Length;i++ )
        {
            ikRenderer = ikControls[i].targetTransform != null ? ikControls[i].targetTransform.GetComponent<Renderer>() : null;
            if(ikRenderer!=null)
            {
                // Targets only mark where a limb should go, so their meshes are hidden at runtime.
                ikRenderer.enabled = false;
            }
        }

	
	}

    /// <summary>
    /// Unity calls this only for Animator layers with IK Pass enabled. Nothing is applied while the
    /// animator field is unassigned, even though RequireComponent guarantees an Animator exists.
    /// </summary>
    void OnAnimatorIK()
    {
        if(animator!=null)
        {
            for (int i = 0; i < ikControls.Length; i++ )
            {
                ApplyIK(ikControls[i]);
            }
            
        }
    }

    public void ApplyIK(IKConfigure configure)
    {
        if(configure.ikActive && configure.targetTransform!=null)
        {
            animator.SetIKPositionWeight(configure.targetIk, configure.weight);
            animator.SetIKRotationWeight(configure.targetIk, configure.weight);
            animator.SetIKPosition(configure.targetIk, configure.targetTransform.position);
            animator.SetIKRotation(configure.targetIk, configure.targetTransform.rotation);
        }
        else
        {
            animator.SetIKPositionWeight(configure.targetIk, 0);
            animator.SetIKRotationWeight(configure.targetIk, 0);
        }
    }
	
}
