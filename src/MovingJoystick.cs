/*
 * Plain holder for a named joystick's axis and current value.
 */
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
	public Vector2 joystickValue  = Vector2.zero;
}
