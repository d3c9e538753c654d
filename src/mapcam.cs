/*
 * Drives a minimap object. With iscam off, it follows target in x and z each LateUpdate, keeps its
 * own height and copies only the target's yaw. With iscam on, it sizes the orthographic camera by
 * the distance from target to the first "passpick" object it finds.
 */
using UnityEngine;

public class mapcam : MonoBehaviour {
	public GameObject target;
	GameObject targetStop;
	public bool iscam;
	Camera cam;
	bool stop;
	void Start () {
		if(iscam)
		{
			cam=GetComponent<Camera>();
			// The first check runs 2 seconds after Start.
			Invoke("chckDistance",2);
		}
	}
	void chckDistance()
	{
		targetStop=GameObject.FindGameObjectWithTag("passpick");
		if(targetStop)
		{
			print ("sssssssssssssssssssssssssssssssssssc        "+	Vector3.Distance(targetStop.transform.position,target.transform.position));
			// Distance bands: above 600 sets size 510, and above 500 sets 450, both without
			// recentering. For example, 450 falls in the above-400 band, so the camera recenters
			// on target with size 400. A distance of 50 or less changes nothing.
			if(Vector3.Distance(targetStop.transform.position,target.transform.position)>600)
			{
				cam.orthographicSize=510;
			}
			else if(Vector3.Distance(targetStop.transform.position,target.transform.position)>500)
			{
				cam.orthographicSize=450;
			}
			else if(Vector3.Distance(targetStop.transform.position,target.transform.position)>400)
			{
				transform.position=new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z);
				cam.orthographicSize=400;
			}
			else if(Vector3.Distance(targetStop.transform.position,target.transform.position)>300)
			{
				transform.position=new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z);
				cam.orthographicSize=350;
			}
			else if(Vector3.Distance(targetStop.transform.position,target.transform.position)>50)
			{
				transform.position=new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z);
				cam.orthographicSize=300;
			}
		}
		else
		{
			targetStop=GameObject.FindGameObjectWithTag("passpick");
			// Retries every 4 seconds until a "passpick" object exists. Once one is found, the
			// check does not run again.
			Invoke("chckDistance",4);
		}
	}

	// Update is called once per frame
	void LateUpdate () {
		if(!iscam)
		{
			transform.position=new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z);
			transform.eulerAngles=new Vector3(0,target.transform.eulerAngles.y,0);
		}
	}
}//End of class
