/*
 * Controls the fire truck's level flow. Start sets up controls and the per-level water objects.
 * OnTriggerStay on a "passpick" trigger parks the truck after 2.5 s of continuous presence and
 * switches to the level's on-foot or rig controls. UI callbacks switch between first and third
 * person, toggle spraying and the siren. Spraying is shared with manager.ins.startTimerWater,
 * which drains the petrol bar. Level ranges select the behaviour: 1 to 6 use the on-foot fighter,
 * 7 to 11 the object under patricleWater[5], and 12 to 17 patricleWater[7], [8] and [9].
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class truckController : MonoBehaviour {
	//Tutorials
	public GameObject[] Tutorials, TP_C;
	public GameObject onlyJoySTK;
	public Text lookText, moveText;

	//Truck
	public GameObject carControls,sirenLine,enableJoy,thirdPersonDummy;
	public Transform PosOfFighter;
	public AudioSource music;
	float reset_Timer;
	/// <summary>
	/// enteredInPark is set on every stay step; ParkNow is set once it has held for 2.5 s.
	/// </summary>
	bool enteredInPark,ParkNow;
	Animator anim;
	//fighter
	public GameObject thrdPerson,thrdPersonCam;
	public GameObject[] thrdPerson_Controls;
	//fighter inside truck
	public GameObject FirstPerson,camera;
	public GameObject[] FirstPerson_controls;
	//Firecontrol
	public GameObject[] patricleWater,lighten;
	/// <summary>
	/// True while spraying; puttingWAter flips it and showThird clears it.
	/// </summary>
	bool putwater;

	//Tutorial Coroutine
	IEnumerator tuto()
	{
		// tuto_Counter steps from 1 to 2 in level 1, 2 to 3 in level 7 and 3 to 4 in level 12.
		// Each tutorial runs only when the counter matches, so each one shows once, in order.
		if (Utils.ins.Current_Lvl == 1 ) {
			if (Utils.ins.tuto_Counter == 1) {
				lookText.text = "Touch on the right side to look here and there.";
				Tutorials [0].SetActive (true);
				Tutorials[1].SetActive (true);
				yield return new WaitForSeconds (7);
				moveText.text = "Use this Joystick to move here and there.";
				Tutorials [1].SetActive (false);
				Tutorials [2].SetActive (true);

				yield return new WaitForSeconds (5);
				Tutorials [0].SetActive (false);
				Utils.ins.tuto_Counter = 2;
			}

		} else if (Utils.ins.Current_Lvl == 7 ) {
			if (Utils.ins.tuto_Counter == 2) {
				lookText.text = "Touch in this area to rotate Pipe.";
				Tutorials [0].SetActive (true);
				Tutorials[1].SetActive (true);
				yield return new WaitForSeconds (7);
				Tutorials [0].SetActive (false);
				Utils.ins.tuto_Counter = 3;
			}

		}else if (Utils.ins.Current_Lvl == 12 ) {
			if (Utils.ins.tuto_Counter == 3) {
				lookText.text = "Touch in this area to rotate Ladder.";
				Tutorials [0].SetActive (true);
				Tutorials[1].SetActive (true);
				yield return new WaitForSeconds (7);
				moveText.text = "Horizontal movement of joystick for Ladder size.";
				Tutorials [1].SetActive (false);
				Tutorials [2].SetActive (true);
				Utils.ins.tuto_Counter = 4;
				yield return new WaitForSeconds (5);
				Tutorials [0].SetActive (false);
			}

		}
		// Runs at the end of every path, including when no tutorial matched, and persists
		// Utils.ins.
		Utils.SerializeObject (Utils.ins);

	}



	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		anim.SetBool ("lighton", true);
		sirenLine.SetActive ( false);
		// Only indices 0 to 6 are turned off here; index 7 and above keep their scene state unless
		// enabled below.
		for (int u = 0; u < 7; u++) {
			patricleWater [u].SetActive (false);
		}
		carControls.SetActive (true);
		FirstPerson_controls [0].SetActive (false);
		FirstPerson_controls [1].SetActive (false);
		thrdPerson_Controls [0].SetActive (false);
		thrdPerson_Controls [2].SetActive (false);

		thrdPerson.SetActive (false);
		thrdPersonCam.SetActive (false);
		FirstPerson.SetActive (false);
		thirdPersonDummy.SetActive (true);
		music = GetComponent<AudioSource> ();
		// Levels 7 to 11 show rig 5 but keep its mouse look off until the truck parks.
		if (Utils.ins.Current_Lvl > 6 && Utils.ins.Current_Lvl < 12) {
			patricleWater [5].SetActive (true);
			patricleWater [5].transform.GetChild (0).transform.GetComponent<SimpleSmoothMouseLook> ().enabled = false;
		}
		if (Utils.ins.Current_Lvl >= 12 && Utils.ins.Current_Lvl < 18) {
			patricleWater [0].SetActive (true);
			patricleWater [7].SetActive (true);
		}

		enableJoy.SetActive (false);
		// Every 6 s, starting after 2 s, the joystick is hidden once the truck's speed exceeds 5.
		InvokeRepeating ("joyrola", 2, 6);
		Invoke ("joyrolas", 0.8f);


	}

	// Update is called once per frame
	void Update () {
		if (enteredInPark) {
			reset_Timer += Time.deltaTime;
			if (reset_Timer > 2.5f) {
				ParkNow = true;
				reset_Timer = 0;
				enteredInPark = false;
			}
		}
	}
	void joyrolas()
	{
		enableJoy.SetActive (false);
		// Collected while still active, because tag lookups cannot find inactive objects.
		// OnTriggerStay later re-enables them from this array.
		TP_C = GameObject.FindGameObjectsWithTag ("standhere");
		foreach (GameObject g in TP_C) {
			g.SetActive (false);
		}
	}
	void joyrola()
	{
		if (GetComponent<RCCCarControllerV2> ().speed > 5) {
			enableJoy.SetActive (false);
		}
	}

	void OnTriggerStay(Collider col)
	{
		// Called on each physics step inside the trigger. Example: enter at t = 0; Update sets
		// ParkNow at about 2.5 s, and the next stay step parks the truck once and clears both
		// flags.
		if (col.gameObject.tag == "passpick") {
			enteredInPark = true;
			if (ParkNow) {
				GetComponent<RCCCarControllerV2> ().speed = 0;
				// Freezes position only; rotation stays free.
				gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
				if (Utils.ins.Current_Lvl <= 6) {
					foreach (GameObject g in TP_C) {
						g.SetActive (true);
					}
					thrdPerson.SetActive (true);
					thrdPersonCam.SetActive (true);
					thrdPerson.transform.position = PosOfFighter.position;
					thrdPerson.transform.eulerAngles = new Vector3 (0, PosOfFighter.eulerAngles.y, 0);
					if (Utils.ins.Current_Lvl == 1 || Utils.ins.Current_Lvl == 5 || Utils.ins.Current_Lvl == 6) {
						patricleWater [0].SetActive (true);
					}
					if (Utils.ins.Current_Lvl == 2 || Utils.ins.Current_Lvl == 4 || Utils.ins.Current_Lvl == 3) {
						patricleWater [2].SetActive (true);
						patricleWater [4].SetActive (true);
					}
					StartCoroutine (tuto ());
					thirdPersonDummy.SetActive (false);
					enableJoy.SetActive (true);
					thrdPerson_Controls [2].SetActive (true);
				}
				if ( Utils.ins.Current_Lvl > 6 && Utils.ins.Current_Lvl < 12) {
					FirstPerson_controls [1].SetActive (true);
					camera.GetComponent<RCCCarCamera> ().playerCar = patricleWater [5].transform.GetChild (0).transform;
					patricleWater [5].transform.GetChild (0).transform.GetComponent<SimpleSmoothMouseLook> ().enabled = true;
					enableJoy.SetActive (true);
					onlyJoySTK.SetActive (false);
					thrdPerson_Controls [2].SetActive (false);
				}
				if (Utils.ins.Current_Lvl >= 12 && Utils.ins.Current_Lvl < 18) {
					StartCoroutine (tuto ());
					patricleWater [9].SetActive (true);
					camera.GetComponent<RCCCameraOrbit> ().enabled = false;
					camera.GetComponent<RCCCarCamera> ().playerCar = patricleWater [9].transform;
					camera.GetComponent<RCCCarCamera> ().distance = 7;
					enableJoy.SetActive (true);

					patricleWater [7].GetComponent<SimpleSmoothMouseLook> ().enabled = true;
					patricleWater [8].GetComponent<SimpleSmoothMouseLook> ().enabled = true;

					thrdPerson_Controls [2].SetActive (false);
				}
					// Hides the trigger's parent so that parking cannot trigger again.
					col.gameObject.transform.parent.gameObject.SetActive (false);
				
				
				carControls.SetActive (false);
				reset_Timer = 0;
				// SirenSilent toggles, so this stops a playing siren but starts one that was off.
				SirenSilent ();
				enteredInPark = false;
				ParkNow = false;	
			}
		}
	}//End of Trigger func

	/// <summary>
	/// Level 12 completes after 1.5 s. Levels 13 to 17 enable first-person control 0 and turn off
	/// mouse look on rigs 7 and 8.
	/// </summary>
	public void LadderManCalling()
	{
		if ( Utils.ins.Current_Lvl == 12 ) {
			StartCoroutine (lvlComp (1.5f));		} 
		if ( Utils.ins.Current_Lvl > 12 && Utils.ins.Current_Lvl < 18 ) {
			FirstPerson_controls [0].SetActive (true);
			patricleWater [7].GetComponent<SimpleSmoothMouseLook> ().enabled = false;
			patricleWater [8].GetComponent<SimpleSmoothMouseLook> ().enabled = false;
		}


	
	}//End of LadderFuncc

	void OnTriggerExit(Collider col)
	{
		// Leaving before 2.5 s cancels the pending park, so the truck has to stay inside for a
		// full 2.5 s again.
		if (col.gameObject.tag == "passpick" && reset_Timer < 2.5f) {
			ParkNow = false;
			reset_Timer = 0;
			enteredInPark = false;

		}
	}//End of Trigger func

	public void puttingWAter()
	{
		// The first call starts spraying and the next stops it, because putwater flips at the end
		// of each call.
		if (!putwater) {
			manager.ins.startTimerWater = true;
			if (Utils.ins.Current_Lvl == 1 || Utils.ins.Current_Lvl == 5 || Utils.ins.Current_Lvl == 6) {
				patricleWater [1].SetActive (true);
			}
			if (Utils.ins.Current_Lvl == 2 || Utils.ins.Current_Lvl == 4 || Utils.ins.Current_Lvl == 3) {
				patricleWater [3].SetActive (true);
			}
			if ( Utils.ins.Current_Lvl > 6 && Utils.ins.Current_Lvl < 12) {
				patricleWater [6].SetActive (true);
			
			}
			if ( Utils.ins.Current_Lvl > 12 && Utils.ins.Current_Lvl < 18) {
				// Levels 13 to 17 reuse index 1, and level 12 has no spray branch here.
				patricleWater [1].SetActive (true);
			
			}


		}
		else
		{
			
			// Stopping turns off indices 3, 1 and 6 whatever the level.
			manager.ins.startTimerWater = false;
			patricleWater [3].SetActive (false);
			patricleWater [1].SetActive (false);
			patricleWater [6].SetActive (false);
		}
		putwater = !putwater;
	}

	//Level Completed 
	IEnumerator lvlComp(float t)
	{
		yield return new WaitForSeconds (t);

		// Unlike manager's lvlComp, this only records the clear and loads scene 3; no coins or
		// time bonus are added.
		Utils.ins.isCurrLevelCleared = true;
		Application.LoadLevel (3);
	}
	//End of lvlComp


	//Level Failed 
	IEnumerator lvlFail(float t)
	{
		yield return new WaitForSeconds (t);
		Utils.ins.isCurrLevelCleared = false;
		Application.LoadLevel (3);
	}
	//MUSICSiren
	public void SirenSilent()
	{
		// If the siren is playing, it stops, sirenLine shows and the lights go off; otherwise it
		// plays and the lights come on.
		if (music.isPlaying) {
			sirenLine.SetActive ( true);
			anim.SetBool ("lighton", false);
			lighten [0].SetActive (false);
			lighten [1].SetActive (false);
			music.Stop ();
		} else if (!music.isPlaying) {
			lighten [0].SetActive (true);
			lighten [1].SetActive (true);
			sirenLine.SetActive ( false);
			anim.SetBool ("lighton", true);
			music.Play ();

		}
	}//End of SirenSilent

	public void showFirst()
	{
		// Levels 13 to 17: first person is parented to rig 8 and placed 1.2 units above rig 9,
		// which is then hidden.
		if ( Utils.ins.Current_Lvl > 12 && Utils.ins.Current_Lvl < 18 ) {
			FirstPerson.transform.parent = patricleWater [8].transform;
			FirstPerson.transform.position = new Vector3(patricleWater [9].transform.position.x,patricleWater [9].transform.position.y+1.2f,patricleWater [9].transform.position.z);
			FirstPerson.transform.GetChild (0).transform.eulerAngles = patricleWater [9].transform.eulerAngles;
			FirstPerson.SetActive (true);
			patricleWater [9].SetActive (false);
			FirstPerson_controls [0].SetActive (false);
			FirstPerson_controls [1].SetActive (true);
			thrdPerson_Controls [0].SetActive (true);
			thrdPerson_Controls [2].SetActive (false);
			enableJoy.SetActive (false);
		}
		// Below level 12, first person takes the third-person fighter's position and yaw, and the
		// fighter is hidden.
		if (Utils.ins.Current_Lvl < 12) {
			FirstPerson.transform.position = thrdPerson.transform.position;
			FirstPerson.transform.GetChild (0).transform.eulerAngles = thrdPerson.transform.eulerAngles;
			FirstPerson.SetActive (true);
			thrdPerson.SetActive (false);
			thrdPersonCam.SetActive (false);
			FirstPerson_controls [0].SetActive (false);
			FirstPerson_controls [1].SetActive (true);
			thrdPerson_Controls [0].SetActive (true);
			thrdPerson_Controls [2].SetActive (false);
			enableJoy.SetActive (false);
		}
	}//End

	/// <summary>
	/// Clears both putwater and the manager's water timer, so spraying stops and the next
	/// puttingWAter call starts it again.
	/// </summary>
	public void showThird()
	{
		if ( Utils.ins.Current_Lvl > 12 && Utils.ins.Current_Lvl < 18 ) {
			patricleWater [1].SetActive (false);
			FirstPerson.SetActive (false);
			patricleWater [9].SetActive (true);
			patricleWater [7].GetComponent<SimpleSmoothMouseLook> ().enabled =true;
			patricleWater [8].GetComponent<SimpleSmoothMouseLook> ().enabled =true;
			manager.ins.startTimerWater = false;
			putwater = false;
			FirstPerson_controls [0].SetActive (true);
			FirstPerson_controls [1].SetActive (false);
			thrdPerson_Controls [0].SetActive (false);
			thrdPerson_Controls [2].SetActive (false);
			enableJoy.SetActive (true);
		}
		if (Utils.ins.Current_Lvl < 12) {
			print("haaaaaaazzzzzzzaaaaaaaaaaaaaaaaa");
			FirstPerson.SetActive (false);
			thrdPerson.SetActive (true);
			thrdPersonCam.SetActive (true);
			patricleWater [3].SetActive (false);
			patricleWater [1].SetActive (false);
			manager.ins.startTimerWater = false;
			putwater = false;
			FirstPerson_controls [0].SetActive (true);
			FirstPerson_controls [1].SetActive (false);
			thrdPerson_Controls [0].SetActive (false);
			thrdPerson_Controls [2].SetActive (true);
			enableJoy.SetActive (true);
		}
	}//End
}//End of class
