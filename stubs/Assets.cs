// Stand-ins for the third-party assets that the game's scripts call (not rebuilt): the car
// controller and its cameras, the mouse-look script and the on-screen joystick. They hold the
// members that the scripts read and set; the host moves the car and pushes the stick.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float speed;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance;
}

public class RCCCameraOrbit : MonoBehaviour
{
}

public class SimpleSmoothMouseLook : MonoBehaviour
{
}

public class EasyJoystick : MonoBehaviour
{
    /// <summary>
    /// Where the stick is pushed, each axis from -1 to 1.
    /// </summary>
    public Vector2 JoystickAxis;
}
