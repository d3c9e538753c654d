/*
 * Turns a one-finger touch drag into an orbit-style camera rotation. Start seeds the yaw and pitch
 * from the camera's current rotation and, on levels above 11, narrows the pitch range. Update then
 * adds each frame's drag to those angles and clamps the pitch. With a target assigned, it also
 * moves the camera onto an offset point rotated around the target. Without a target, the camera
 * only turns in place.
 */
using UnityEngine;
using UnityEngine.EventSystems;
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Camera/Orbit")]
public class AnotherCamera : MonoBehaviour
{
    public Transform target;

    private float x = 0.0f;
    private float y = 0.0f;

    public float distance = 10f;
    public float xdistance = 10f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        // The orbit starts from the camera's own yaw and pitch, with a pitch above 180 read as
        // looking up.
        x = angles.y;
        y = angles.x > 180f ? angles.x - 360f : angles.x;



        // Levels above 11 limit the pitch to -30..30 degrees instead of the default -20..80.
        if (Utils.ins.Current_Lvl > 11)
        {
        yMinLimit = -30f;
        yMaxLimit = 30f;
        }
    }
    void Update()
    {

        if (target)
        {
            // Touches over UI elements are ignored. Only the first touch is read, and only while
            // it is moving.
            if (!EventSystem.current.IsPointerOverGameObject() && Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Vector2 delta = Input.GetTouch(0).deltaPosition;
                    // Example: a 10-pixel horizontal drag adds 10 * 250 * 0.02 = 50 degrees of
                    // yaw.
                    x += delta.x * xSpeed * 0.02f;
                    y -= delta.y * ySpeed * 0.02f;

                    y = ClampAngle(y, yMinLimit, yMaxLimit);
                    Quaternion rotation = Quaternion.Euler(y, x, 0);
                    // The offset sits xdistance to the side and distance behind in the rotated
                    // frame. The target is therefore centred only when xdistance is 0.
                    Vector3 position = rotation * new Vector3(xdistance, 0.0f, -distance) + target.position;

                    transform.rotation = rotation;
                    transform.position = position;
                }
            }
        }
        
        else
        {
            if (!EventSystem.current.IsPointerOverGameObject() && Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Vector2 delta = Input.GetTouch(0).deltaPosition;

                    x += delta.x * xSpeed * 0.02f;
                    y -= delta.y * ySpeed * 0.02f;

                    y = ClampAngle(y, yMinLimit, yMaxLimit);

                    Quaternion rotation = Quaternion.Euler(y, x, 0);
                    transform.rotation = rotation;
                }
            }
        }
    }

    /// <summary>
    /// Wraps by a single turn only for angles beyond ±360 and then clamps. For example, 370 becomes
    /// 10, which is then clamped to [min, max].
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
