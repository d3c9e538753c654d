using UnityEngine;

public class thirdController : MonoBehaviour {
	public GameObject JoyStick;
	private Animator anim;
	private Vector2 JoyValue;
	// Use this for initialization
	void Start () {
		
		anim = GetComponent<Animator> ();
		// The character is placed at the "taxiseat" object, which has to be present when Start
		// runs.
		gameObject.transform.position = GameObject.FindGameObjectWithTag ("taxiseat").transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		JoyValue=JoyStick.GetComponent<EasyJoystick> (). JoystickAxis ;
		// The run parameter is the joystick deflection, from 0 when idle to about 1 when pushed
		// fully.
		anim.SetFloat ("run",Mathf.Abs (JoyValue.magnitude));
	}
}//End of class
