using UnityEngine;

public class taxiRotMainmenu : MonoBehaviour {
	public Vector3 angle;
	public float speed=50;

	// Update is called once per frame
	void Update () {
		
		// The rotation is angle multiplied by speed, in degrees per second; for example, angle
		// (0,1,0) at 50 turns 50° each second.
		transform.Rotate (speed * angle * Time.deltaTime);
	}//End of update
}//End of class
