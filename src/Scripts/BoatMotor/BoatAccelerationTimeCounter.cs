/*
 * Measures how long the boat takes to accelerate from Start until its Rigidbody speed comes within
 * maxInterval of the boat's maximum velocity. After that it stops counting for good.
 */
using UnityEngine;

public class BoatAccelerationTimeCounter : MonoBehaviour {

    public DW_BoatController targetBoat;
    public float useTime;
    public float maxSpeed;
    public float currentSpeed;
    public bool inCount = true;
    public float maxInterval = 0.5f;
    // Use this for initialization
    public void Reset() {
        targetBoat = gameObject.GetComponent<DW_BoatController>();
    }
    void Start () {
        if(inCount)
        {
            useTime = 0;
            maxSpeed = targetBoat.maxRigidbodyVelocity;
        }
	}

    // Update is called once per frame
    void Update() {
        if (inCount)
        {
            currentSpeed = targetBoat.GetComponent<Rigidbody>().velocity.magnitude;
            // With max 20 and maxInterval 0.5, time accumulates until the speed reaches 19.5. If
            // inCount starts false, nothing is ever measured.
            if (currentSpeed < targetBoat.maxRigidbodyVelocity - maxInterval)
            {
                useTime += Time.deltaTime;
            }
            else
            {
                inCount = false;
            }
        }
    }

    
}
