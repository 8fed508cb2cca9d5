/*
 * Orbits this camera around target and spins it horizontally on its own. A one-finger drag rotates
 * the view and a two-finger pinch zooms it; either one pauses the automatic spin for about delay
 * seconds. Each frame, the yaw x and the pitch y are combined into a rotation, and the camera is
 * placed distance units back from the target along it. Pitch stays between yMinLimit and
 * yMaxLimit, and distance between minDistance and maxDistance. Nothing moves unless both target
 * and a Camera on this object exist.
 */
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour
{
    public Transform target;
    public float distance = 1.5f;
	public float cameraSpeed = 0.5f;
    public float xSpeed = 175f;
    public float ySpeed = 75f;
    public int yMinLimit = 10;
    public int yMaxLimit = 80;
    public float minDistance = .5f;
    public float maxDistance = 1.5f;
    public float pinchSpeed;
    /// <summary>
    /// Finger separation in the previous and current pinch frames. Comparing the two picks the zoom
    /// direction.
    /// </summary>
    float lastDist, curDist;
    public int yStart;
    /// <summary>
    /// Orbit angles in degrees, x as yaw and y as pitch, seeded from the starting rotation in
    /// Start.
    /// </summary>
    float x = 0.0f;
    float y = 0.0f;
    Touch touch;
    bool isManualRotate;
    /// <summary>
    /// Seconds without touch input before the automatic spin starts again.
    /// </summary>
    private float delay = 5f;
    /// <summary>
    /// While manual control is active, startTime is advanced by frame time until it passes endTime.
    /// </summary>
    float startTime, endTime;

    private Transform myTransform;
    private Camera cam;
    private Quaternion rotation;
    private Vector3 vTemp;
    private Vector3 position;

    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;

        cam = GetComponent<Camera>();
    }

    void Update()
    {
        if (target && cam)
        {
            if (!isManualRotate)
            {
				// With the default values, the automatic yaw is 175 * 0.5 = 87.5 degrees per
				// second.
				x += xSpeed * cameraSpeed * Time.deltaTime;
            }
            else
            {
                startTime += Time.deltaTime;
                if (startTime > endTime)
                    isManualRotate = false;
            }

            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    touch = Input.GetTouch(0);
                    // Drag is scaled by the speed and by 0.02, so a 10 pixel horizontal drag with
                    // xSpeed 175 adds 35 degrees of yaw. Vertical drag is subtracted, so dragging
                    // upward lowers the pitch.
                    x += touch.deltaPosition.x * xSpeed * 0.02f;
                    y -= touch.deltaPosition.y * ySpeed * 0.02f;
                    ManualRotate();
                }
            }

            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Touch touchZero = Input.GetTouch(0);
                    Touch touchOne = Input.GetTouch(1);

                    curDist = Vector2.Distance(touchZero.position, touchOne.position);
                    // The zoom direction depends on whether the fingers moved apart; the amount is
                    // the distance between the two touches' frame deltas. Spreading the fingers
                    // increases distance. lastDist starts at 0, so the first pinch frame always
                    // counts as spreading.
                    if (curDist > lastDist)
                    {
                        distance += (Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed / 10);
                    }
                    else
                    {
                        distance -= (Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed / 10);
                    }
                    distance = Mathf.Clamp(distance, minDistance, maxDistance);
                    lastDist = curDist;
                    ManualRotate();
                }
            }

            y = ClampAngle(y, yMinLimit, yMaxLimit);
            rotation = Quaternion.Euler(y, x, 0);
            vTemp.x = 0.0f;
            vTemp.y = 0.0f;
            // The offset points straight back along local -Z and is then rotated, which keeps the
            // camera distance units from the target while facing it.
            vTemp.z = -distance;
            position = rotation * vTemp + target.position;
            myTransform.rotation = rotation;
            myTransform.position = position;
        }
    }

    private void ManualRotate()
    {
        isManualRotate = true;
        startTime = Time.timeSinceLevelLoad;
        endTime = Time.timeSinceLevelLoad + delay;
    }

    /// <summary>
    /// Wraps the angle by at most one turn before clamping; for example 370 becomes 10 and is then
    /// clamped into the pitch limits.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
