/*
 * Keeps the camera framed on the midpoint of two targets, raising, pulling back and tilting it as
 * they separate, and easing the field of view. Each LateUpdate picks one mode: shake while a shake
 * is active, otherwise pinch zoom with two touches, otherwise rotation from the press and release
 * handlers, otherwise automatic framing. The handlers only set flags, and LateUpdate turns them
 * into orbiting around the midpoint and, after release, a return by the accumulated angle. All of
 * this stops while either character is dead, except in ability demo mode.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MainGameCameraCtrl : MonoBehaviour
{
    private Camera cam;

    public float smoothTime = 0.3f;
    public float zoomLimiter = 50f;
    public float maxZoomIpad = 15;

    private Vector3 velocity = Vector3.zero;
    public List<Transform> targets;
    public bool isReverse;
    public float offsetY;
    public float offsetZ;

    /// <summary>
    /// x is larger than y, so clamps order the bounds with Min and Max, and minMaxZoomSub comes out
    /// negative (55 - 90 = -35).
    /// </summary>
    public Vector2 minMaxZoom = new Vector2(90, 55);
    public Vector2 minMaxFOV = new Vector2(90, 60);
    /// <summary>
    /// With minMaxZoom this maps distance linearly to pitch: 90 gives 40 degrees, 55 gives 30.
    /// </summary>
    public Vector2 minMaxRotate = new Vector2(40, 30);
    public Vector2 minMaxZoomManual = new Vector2(3, -2);
    float minMaxRotateSub;
    float minMaxZoomSub;

    public float speedRotateManual = 30;
    public float speedRotateManualToOriginal = 120;

    float distance;
    Vector3 centerPos;

    private bool leftRotateDown;
    private bool rightRotateDown;
    private bool leftRotateUp;
    private bool rightRotateUp;

    #region camera_shaking
    [HideInInspector]
    public Transform camTransform;
    [HideInInspector]
    public float shakeDuration;
    [HideInInspector]
    public float shakeAmount = 0.7f;
    [HideInInspector]
    public float decreaseFactor = 1f;
    [HideInInspector]
    public bool shaketrue = false;
    private Vector3 originalPos;
    private float originalShakeDuration;
    #endregion camera_shaking

    /// <summary>
    /// Degrees turned while each button was held, and degrees turned back since its release; the
    /// return stops once the second passes the first.
    /// </summary>
    float totalRotateDownLeft;
    float totalRotateDownRight;
    float totalRotateUpLeft;
    float totalRotateUpRight;

    void Awake()
    {
        cam = GetComponent<Camera>();
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }

        // The spans are computed before the narrow-screen change below, so minMaxZoomSub keeps the
        // Inspector span of minMaxZoom.
        minMaxRotateSub = minMaxRotate.y - minMaxRotate.x;
        minMaxZoomSub = minMaxZoom.y - minMaxZoom.x;

        // On a battle screen at 4:3 or narrower (1024x768 gives 1.333), the lower distance bound
        // becomes maxZoomIpad and the camera starts 4 units higher.
        if (SceneName.IsBattleScene && (float)((float)Screen.width / (float)Screen.height) <= 4f / 3f)
        {
            minMaxZoom.y = maxZoomIpad;
            transform.position = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);
        }

    }

    void OnEnable()
    {
        // The shake baseline and default duration are captured on each enable, and pitch starts at
        // minMaxRotate.y.
        originalPos = camTransform.localPosition;
        originalShakeDuration = shakeDuration;
        Vector3 euler = transform.eulerAngles;
        euler.x = minMaxRotate.y;
        transform.eulerAngles = euler;
    }

    void LateUpdate()
    {
        if (!GameController.Instance.isDemoAbility)
        {
            // Returns before both shaking and framing, so the camera stays where it is.
            if (GameController.Instance.player.Character.IsDied || GameController.Instance.enemy.Character.IsDied)
            {
                return;
            }
        }

        if (shaketrue)
        {
            if (shakeDuration > 0)
            {
                // Both branches lerp toward a random point within shakeAmount of originalPos,
                // covering only Time.deltaTime * 3 of the way each frame.
                if (originalPos.x > camTransform.localPosition.x)
                {
                    camTransform.localPosition = Vector3.Lerp(camTransform.localPosition, originalPos + Random.insideUnitSphere * shakeAmount, Time.deltaTime * 3);
                }
                else
                {
                    camTransform.localPosition = Vector3.Lerp(camTransform.localPosition, originalPos - Random.insideUnitSphere * shakeAmount, Time.deltaTime * 3);
                }
                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                // Restores the duration captured in OnEnable, so a duration passed to Shakecamera
                // lasts only one shake.
                shakeDuration = originalShakeDuration;
                camTransform.localPosition = originalPos;
                shaketrue = false;
            }
        }
        else
        {
            // Needs at least two targets, and only the first two count here; AutoCamera reads this
            // shared midpoint.
            centerPos = new Vector3(
                (targets[0].transform.position.x + targets[1].transform.position.x) / 2f,
                (targets[0].transform.position.y + targets[1].transform.position.y) / 2f,
                (targets[0].transform.position.z + targets[1].transform.position.z) / 2f);

            // Fingers moving apart make the difference negative and bring the camera closer:
            // spacing growing from 200 to 240 pixels gives -40, halved to -20, then clamped to -2
            // in AutoCamera.
            if (Input.touchCount == 2)
            {
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

                float difference = prevMagnitude - currentMagnitude;
                AutoCamera(difference * 0.5f);
            }
            else
            {
                // With manualControl set, both button branches are skipped and AutoCamera runs,
                // resetting yaw unless isReverse is set.
                if ((leftRotateDown || rightRotateDown) && !GameController.Instance.player.manualControl)
                {
                    if (leftRotateDown)
                    {
                        // Holding both buttons cancels the turns, but both totals still grow.
                        transform.RotateAround(centerPos, Vector3.up, speedRotateManual * Time.deltaTime);
                        totalRotateDownLeft += speedRotateManual * Time.deltaTime;
                    }
                    if (rightRotateDown)
                    {
                        transform.RotateAround(centerPos, Vector3.up, -speedRotateManual * Time.deltaTime);
                        totalRotateDownRight += speedRotateManual * Time.deltaTime;
                    }
                }
                else
                if ((leftRotateUp || rightRotateUp) && !GameController.Instance.player.manualControl)
                {
                    // Returns at speedRotateManualToOriginal: 1.5 s held at 30 gives 45 degrees,
                    // undone at 120 in about 0.375 s.
                    if (leftRotateUp && totalRotateUpLeft <= totalRotateDownLeft)
                    {                           
                        transform.RotateAround(centerPos, Vector3.up, -speedRotateManualToOriginal * Time.deltaTime);
                        totalRotateUpLeft += speedRotateManualToOriginal * Time.deltaTime;
                    }
                    else
                    {
                        // Also reached when leftRotateUp is already false, so the idle side's
                        // totals are zeroed every frame this branch runs.
                        leftRotateUp = false;
                        totalRotateDownLeft = 0;
                        totalRotateUpLeft = 0;
                    }
                    if (rightRotateUp && totalRotateUpRight <= totalRotateDownRight)
                    {                            
                        transform.RotateAround(centerPos, Vector3.up, speedRotateManualToOriginal * Time.deltaTime);
                        totalRotateUpRight += speedRotateManualToOriginal * Time.deltaTime;
                    }
                    else
                    {
                        rightRotateUp = false;
                        totalRotateDownRight = 0;
                        totalRotateUpRight = 0;
                    }
                }
                else
                {
                    // With no input, yaw is set back to 0 here when not isReverse, so any leftover
                    // manual rotation snaps away.
                    AutoCamera();
                }
            }
        }
    }

    void AutoCamera(float zoom = 0)
    {
        // With the defaults, a gap of 100 clamps to 90 and a gap of 40 clamps to 55.
        distance = Vector3.Distance(targets[0].transform.position, targets[1].transform.position);
        distance = Mathf.Clamp(distance, Mathf.Min(minMaxZoom.x, minMaxZoom.y), Mathf.Max(minMaxZoom.x, minMaxZoom.y));
        if (!isReverse)
        {
            // If the camera is nearer to either target than to the midpoint, distance grows by
            // that gap.
            var a = Vector3.Distance(targets[0].transform.position, transform.position);
            var b = Vector3.Distance(targets[1].transform.position, transform.position);
            var near = a > b ? b : a;
            var midDistance = Vector3.Distance(centerPos, transform.position);
            if (near < midDistance)
            {
                distance += (midDistance - near);
            }
        }

        if (zoom != 0)
        {
            // Pinch input is limited per frame to the range from 3 down to -2; the bounds are
            // ordered before clamping.
            zoom = Mathf.Clamp(zoom, Mathf.Min(minMaxZoomManual.x, minMaxZoomManual.y), Mathf.Max(minMaxZoomManual.x, minMaxZoomManual.y));
            distance += zoom;
        }

        Vector3 euler = transform.eulerAngles;
        // p is 0 at minMaxZoom.x and 1 at minMaxZoom.y; distance 72.5 gives p 0.5 and pitch 35,
        // and values pushed beyond either end are caught by the pitch clamp.
        float p = (distance - minMaxZoom.x) / minMaxZoomSub;
        euler.x = Mathf.Clamp(p * minMaxRotateSub + minMaxRotate.x, Mathf.Min(minMaxRotate.x, minMaxRotate.y), Mathf.Max(minMaxRotate.x, minMaxRotate.y));
        // In reverse mode, yaw and roll keep their current values.
        if (!isReverse)
        {
            euler.y = 0;
            euler.z = 0;
        }
        transform.eulerAngles = euler;

        Vector3 destination;
        // Normal mode places the camera behind the midpoint along -z, reverse mode in front along
        // +z; both rise by distance plus offsetY.
        if (!isReverse)
        {
            destination = new Vector3(centerPos.x, centerPos.y + distance + offsetY, centerPos.z + (-1 * (distance + offsetZ)));
        }
        else
        {
            destination = new Vector3(centerPos.x, centerPos.y + distance + offsetY, centerPos.z + distance + offsetZ);
        }
        // velocity carries over between frames for SmoothDamp, which takes about smoothTime
        // seconds to arrive.
        transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, smoothTime);

        // change FOV
        float newFOV = Mathf.Lerp(minMaxZoom.x, minMaxZoom.y, GetGreatestDistance() / zoomLimiter);
        // newFOV lerps between the minMaxZoom values by the targets' x extent over zoomLimiter: 25
        // gives 72.5, and 50 or more gives 55. Each frame the FOV moves smoothTime of the way
        // there and stays within 60 to 90.
        cam.fieldOfView = Mathf.Clamp(Mathf.Lerp(cam.fieldOfView, newFOV, smoothTime), minMaxFOV.x, minMaxFOV.y);
    }

    /// <summary>
    /// Centre of the box around all targets; an empty list gives (1000, 0, 1000), and a single
    /// target gives its own position.
    /// </summary>
    Vector3 GetCenterPoint(List<Transform> targets)
    {
        if (targets.Count == 0)
        {
            return new Vector3(1000, 0, 1000);
        }
        else if (targets.Count == 1)
        {
            return targets[0].position;
        }

        var bounds = new Bounds(targets[0].position, Vector3.zero);
        for (int i = 0; i < targets.Count; i++)
        {
            bounds.Encapsulate(targets[i].position);
        }
        return bounds.center;
    }

    /// <summary>
    /// Width along x of the box around every target; at least one target is needed, since
    /// targets[0] seeds the box.
    /// </summary>
    float GetGreatestDistance()
    {
        var bounds = new Bounds(targets[0].position, Vector3.zero);
        for (int i = 0; i < targets.Count; i++)
        {
            bounds.Encapsulate(targets[i].position);
        }
        return bounds.size.x;
    }

    /// <summary>
    /// Uses the current shakeDuration, shakeAmount and baseline.
    /// </summary>
    public void Shakecamera()
    {
        shaketrue = true;
    }

    /// <summary>
    /// Takes the current local position as the new baseline before shaking.
    /// </summary>
    public void Shakecamera(float _shakeDuration, float _shakeAmount)
    {
        originalPos = camTransform.localPosition;
        shaketrue = true;
        shakeDuration = _shakeDuration;
        shakeAmount = _shakeAmount;
    }

    /// <summary>
    /// Press and release handlers only set the flags that LateUpdate reads.
    /// </summary>
    public void OnPointDownRotateLeft()
    {
        leftRotateDown = true;
    }

    public void OnPointDownRotateRight()
    {
        rightRotateDown = true;
    }

    /// <summary>
    /// Releasing one side clears the other side's return, and LateUpdate then zeroes that side's
    /// totals, dropping any angle it had not turned back.
    /// </summary>
    public void OnPointUpRotateLeft()
    {
        leftRotateDown = false;
        leftRotateUp = true;
        rightRotateUp = false;
    }

    public void OnPointUpRotateRight()
    {
        rightRotateDown = false;
        rightRotateUp = true;
        leftRotateUp = false;
    }
}
