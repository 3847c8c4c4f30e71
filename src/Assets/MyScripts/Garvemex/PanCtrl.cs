/*
 * On-screen steering wheel driven by touch. A touch that begins on this object's collider grabs
 * the wheel. Each frame, the signed angle swept around the wheel's screen centre is added to
 * angle, clamped to ±maxAngle and applied as the wheel's z rotation. On release the wheel returns
 * to 0 at backSpeed degrees per second. SteerAnglePercent maps angle to -1..1 using realMaxAngle,
 * so with the defaults the output reaches its limit halfway through the wheel's travel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanCtrl : MonoBehaviour {

	public float angle = 0;
	private float nowAngle = 0;
	
	private Vector2 panCenter;
	private Vector2 currentPoint;
	private Vector2 lastPoint;

	public Camera UIcamera;
	private bool isTouch = false;
	private int fId;
	private Touch nowTouch;

	public float SteerAnglePercent
	{
		get { return Mathf.Clamp(angle / realMaxAngle, -1 , 1); }
	}

	public Image sprite;
	public RectTransform panRectTransform;
	
	public float maxAngle = 180;
	public float realMaxAngle = 90;
	public float backSpeed = 50;

	int touchIndex = -1;

	void Start () {
		// The wheel centre is projected only once, so later angles assume the wheel stays in the
		// same place on screen.
		Vector3 centerScreenPoint = UIcamera.WorldToScreenPoint( panRectTransform.position);
		panCenter.Set(centerScreenPoint.x, centerScreenPoint.y);
		Debug.Log(panCenter);
        sprite.color = new Color(1, 1, 1, 0.6f);
	}

    void Update()
    {
        bool raycastHit = false;
        Touch tempTouch;

        RaycastHit r_Hit;
        Ray r_Ray;

        if (!isTouch)
        {

            for (int i = 0; i < Input.touchCount; i++)
            {
                tempTouch = Input.GetTouch(i);
                r_Ray = UIcamera.ScreenPointToRay(tempTouch.position);
                // Casts only against this object's own collider, so only touches that land on the
                // wheel can grab it.
                raycastHit = GetComponent<Collider>().Raycast(r_Ray, out r_Hit, 100000000.0f);
                if (raycastHit && tempTouch.phase == TouchPhase.Began)
                {
                    isTouch = true;
                    sprite.color = new Color(1, 1, 1, 1);
                    // The finger id is kept so later frames follow the same finger even if touch
                    // indices change.
                    fId = tempTouch.fingerId;
                    nowTouch = tempTouch;
                    touchIndex = i;
                    // The start point is measured from the wheel centre, and lastPoint is set to
                    // it, so the first frame adds no angle.
                    currentPoint.Set(nowTouch.position.x, nowTouch.position.y);
                    currentPoint = currentPoint - panCenter;
                    lastPoint = currentPoint;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                tempTouch = Input.GetTouch(i);
                // Only the grabbing finger releases the wheel; other fingers ending are ignored.
                if ((tempTouch.phase == TouchPhase.Ended || tempTouch.phase == TouchPhase.Canceled) && tempTouch.fingerId == fId)
                {
                    isTouch = false;
                    sprite.color = new Color(1, 1, 1, 0.6f);
                    break;
                }
            }
        }

        if (isTouch)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == fId)
                {
                    currentPoint = touch.position;
                }
            }

            currentPoint = currentPoint - panCenter;

            int sign = 0;

            // The 2D cross product gives the turn direction. For example, last (1,0) and current
            // (0,1) give 1·1 − 0·0 = 1, so the sign is +1 and 90 is added.
            if (lastPoint.x * currentPoint.y - lastPoint.y * currentPoint.x > 0)
            {
                sign = 1;
            }
            else
            {
                sign = -1;
            }

            // Vector2.Angle is unsigned (0..180), which is why the sign is worked out separately.
            // Summing the per-frame deltas lets angle build up past a half-turn before the clamp.
            nowAngle = sign * Vector2.Angle(currentPoint, lastPoint);


            angle += nowAngle;
            nowAngle = 0;

            lastPoint = currentPoint;



            // With maxAngle at 180, the wheel turns at most half a turn each way.
            if (angle > maxAngle)
            {
                angle = maxAngle;
            }
            if (angle < -maxAngle)
            {
                angle = -maxAngle;
            }


            panRectTransform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
        else
        {

            // MoveTowards stops exactly at 0; at 50 degrees per second, an angle of 90 takes 1.8 s
            // to return.
            angle = Mathf.MoveTowards(angle, 0, backSpeed * Time.deltaTime);
            panRectTransform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
    }
}
