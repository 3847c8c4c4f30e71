/*
 * Spins a propeller transform at a speed that eases toward a target taken from the boat's movement
 * speed while throttle is applied, or from its Rigidbody speed otherwise. Nothing spins while
 * braking. FixedUpdate handles the case where TimeManager.scale is non-zero. Update handles the
 * zero case using unscaled time, with a fixed idle spin during the first get-ready phase.
 */
using UnityEngine;

public class AirscrewControl : MonoBehaviour {

    public DW_BoatController boatControl;
    public float airscrewSpeed;
    public float targetAirscrewSpeed;
    public float moveTowardSpeed = 50;
    public Transform root;
    public Vector3 direction;
    public float normalSpeed2 = 50;
    /// <summary>
    /// Latches false the first time get-ready is seen to be over and never returns to true.
    /// </summary>
    public bool inFirstGetReader = true;

    // Use this for initialization
    void Start () {
	
	}

    void Update(){
   
        if(TimeManager.scale.FloatEquleZero()  && !boatControl.onBrakeState){

        if(!boatControl.motodir.FloatEquleZero())
        {
            targetAirscrewSpeed = boatControl.MovementSpeed * 50;
        }else{
            if(!GameRunCtrl.GetSingle().getReady.inGetReady){
                inFirstGetReader = false;
            }
            if(!inFirstGetReader){
                // Coasting target scales speed by 2500: a Rigidbody speed of 2 gives 5000, applied
                // as degrees per second by Rotate.
                targetAirscrewSpeed = (boatControl.GetComponent<Rigidbody>().velocity.magnitude) *50*50;
            }else{
                 targetAirscrewSpeed = normalSpeed2 * 50;
            }
        }
        root.Rotate(direction * airscrewSpeed* Time.unscaledDeltaTime );
        // Acceleration is moveTowardSpeed*50 per second; the default 50 allows 2500 degrees per
        // second per second.
        airscrewSpeed = Mathf.MoveTowards(airscrewSpeed,targetAirscrewSpeed ,moveTowardSpeed* 50* Time.unscaledDeltaTime);
        }
    }
    void FixedUpdate() {
        if (!TimeManager.scale.FloatEquleZero() && !boatControl.onBrakeState) {

            if (!boatControl.motodir.FloatEquleZero()) 
            {
                targetAirscrewSpeed = boatControl.MovementSpeed * 50;
            } 
            else 
            {
                targetAirscrewSpeed = (boatControl.GetComponent<Rigidbody>().velocity.magnitude) * 50 * 50;
            }
            airscrewSpeed = Mathf.MoveTowards(airscrewSpeed, targetAirscrewSpeed, moveTowardSpeed * 50 * Time.deltaTime);
            root.Rotate(direction * airscrewSpeed * Time.deltaTime);
        }
    }


}
