/*
 * Moves a rigidbody boat in each physics step from control fields that other code writes. Steering
 * turns the transform, while throttle, brake or drag change only the speed along the boat's
 * forward axis, and the velocity is then rebuilt from that speed. SetSingle registers one boat for
 * GetSingle; nothing here calls it, so GetSingle returns null until some caller does. A collision
 * passes its impact speed to TimeReduce when an instance exists, and sends the boat back the way
 * it came at half speed.
 */
using UnityEngine;

public class DW_BoatController : MonoBehaviour {

    // Steering and throttle, -1 to 1, and the brake, set by GameRunCtrl from the keys and buttons.
    public float ctrldir;
    public float motodir;
    public bool onBrakeState;

    // Top speed (m/s), turning speed (degrees/s) and acceleration (m/s²); the garage shows them as speed and handling.
    public float maxRigidbodyVelocity = 15;
    public float RotationSpeed = 90;
    public float MovementSpeed = 6;
    public float reverseVelocityRatio = 0.3f;
    public float brakeDeceleration = 20;
    public float waterDrag = 3;

    public Transform body;
    public LookPark boatLookPark;

    public SmoothFollow shipCamera;
    public string[] shipCameraNames = { "Camera1", "Camera2", "Camera3" };
    public int currentCameraIndex = 0;

    private static DW_BoatController single;

    public static DW_BoatController GetSingle()
    {
        return single;
    }

    public static void SetSingle(DW_BoatController boat)
    {
        single = boat;
    }

    public void NextShipCamera()
    {
        // Wraps back to the first camera name after the last one, so with three names the index
        // goes from 2 to 0.
        currentCameraIndex = (currentCameraIndex + 1) % shipCameraNames.Length;
        shipCamera.ChangeCameraByName(shipCameraNames[currentCameraIndex]);
    }

    void FixedUpdate()
    {
        Rigidbody boatRigidbody = GetComponent<Rigidbody>();
        // A kinematic body, for example one frozen by other code, gets no steering and no velocity
        // change at all.
        if (boatRigidbody.isKinematic)
        {
            return;
        }

        transform.Rotate(Vector3.up * Mathf.Clamp(ctrldir, -1, 1) * RotationSpeed * Time.deltaTime);

        // Only the forward part of the current velocity is carried on; the brake takes priority
        // over throttle, and coasting falls back to water drag.
        float speed = Vector3.Dot(boatRigidbody.velocity, transform.forward);
        if (onBrakeState)
        {
            speed = Mathf.MoveTowards(speed, 0, brakeDeceleration * Time.deltaTime);
        }
        else if (motodir != 0 && speed < maxRigidbodyVelocity)
        {
            // Throttle adds MovementSpeed per second and is capped at top speed: at 14 m/s, full
            // throttle over a 0.02 s step gives 14.12. Negative throttle lowers the speed in the
            // same way.
            speed = Mathf.Min(speed + Mathf.Clamp(motodir, -1, 1) * MovementSpeed * Time.deltaTime, maxRigidbodyVelocity);
        }
        else
        {
            speed = Mathf.MoveTowards(speed, 0, waterDrag * Time.deltaTime);
        }
        // Reverse speed is limited to a share of top speed: 15 × 0.3 allows at most 4.5 m/s
        // backwards.
        speed = Mathf.Max(speed, -maxRigidbodyVelocity * reverseVelocityRatio);
        // Sideways drift is dropped, but the vertical velocity is kept so that gravity still acts
        // on the boat.
        boatRigidbody.velocity = transform.forward * speed + Vector3.up * boatRigidbody.velocity.y;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (TimeReduce.GetInstance() != null)
        {
            TimeReduce.GetInstance().Show(collision.relativeVelocity.magnitude);
        }
        GetComponent<Rigidbody>().velocity = -GetComponent<Rigidbody>().velocity * 0.5f;
    }
}
