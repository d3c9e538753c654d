/*
 * Keeps this object facing the next waypoint of the current level's route, switching routes by
 * Utils.ins.Current_Lvl. Each LateUpdate first sets the reach radius from carspeed and measures
 * the distance to the waypoint at waypointIndex. A waypoint still beyond that radius becomes the
 * target. Once inside the radius, the index steps forward. Finally the object is turned toward
 * whatever target was last chosen. The same waypointIndex is shared by all seventeen level arrays.
 */
using UnityEngine;

public class ArrowturnbyTurn : MonoBehaviour {

	/// <summary>
	/// Assigned in Start. LateUpdate reads carspeed through this field, so if several instances
	/// exist, they all use the carspeed of the last one started.
	/// </summary>
	public static ArrowturnbyTurn ins;
	public GameObject  target;
	float currdistance;
	public Transform[] Lvl1;
	public Transform[] Lvl2;
	public Transform[] Lvl3;
	public Transform[] Lvl4;
	public Transform[] Lvl5;
	public Transform[] Lvl6;
	public Transform[] Lvl7;
	public Transform[] Lvl8;
	public Transform[] Lvl9;
	public Transform[] Lvl10;
	public Transform[] Lvl11;
	public Transform[] Lvl12;
	public Transform[] Lvl13;
	public Transform[] Lvl14;
	public Transform[] Lvl15;
	public Transform[] Lvl16;
	public Transform[] Lvl17;

	/// <summary>
	/// Carries over between frames. It moves forward by at most one per frame and never goes back.
	/// </summary>
	int waypointIndex=0;

	public float carspeed;
	/// <summary>
	/// Maximum turn per second, in radians, passed to RotateTowards.
	/// </summary>
	float speed=15f;
	/// <summary>
	/// Distance at which the current waypoint counts as reached.
	/// </summary>
	float reqdistance=75f;
	// Use this for initialization
	void Start () {

		ins = this;

	}

	// Called once per frame, after Update
	void LateUpdate () {
		// A speed of exactly 70 matches neither branch and leaves the previous radius in place.
		if (ins.carspeed > 70) {
			reqdistance = 100f;
		} else if (ins.carspeed < 70) {
			reqdistance = 75f;
		}

		// Every level branch below repeats this same logic with its own array. A level outside 1
		// to 17 skips waypoint handling, and the object keeps turning toward the old target.
		if (Utils.ins.Current_Lvl == 1) {
			currdistance = Vector3.Distance (Lvl1 [waypointIndex].transform.position, transform.position);

			// Example with a radius of 75: a waypoint 120 away becomes the target, while one 50
			// away only advances the index. The target then stays on the reached waypoint until a
			// later frame finds the next one beyond the radius. A distance exactly equal to the
			// radius does nothing.
			if (currdistance > reqdistance) {
				target = Lvl1 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				// Stopping at the last index keeps the next frame's lookup in bounds. When the
				// final waypoint is within range, target stays whatever was set last.
				if (waypointIndex < Lvl1.Length - 1) {
					waypointIndex++;
				}
			}

		}

		else if (Utils.ins.Current_Lvl == 2) {
			currdistance = Vector3.Distance (Lvl2 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl2 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl2.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 3) {
			currdistance = Vector3.Distance (Lvl3 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl3 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl3.Length - 1) {
					waypointIndex++;
				}
			}

		}

		else if (Utils.ins.Current_Lvl == 4) {
			currdistance = Vector3.Distance (Lvl4 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl4 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl4.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 5) {
			currdistance = Vector3.Distance (Lvl5 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl5 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl5.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 6) {
			currdistance = Vector3.Distance (Lvl6 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl6 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl6.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 7) {
			currdistance = Vector3.Distance (Lvl7 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl7 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl7.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 8) {
			currdistance = Vector3.Distance (Lvl8 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl8 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl8.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 9) {
			currdistance = Vector3.Distance (Lvl9 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl9 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl9.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 10) {
			currdistance = Vector3.Distance (Lvl10 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl10 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl10.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 11) {
			currdistance = Vector3.Distance (Lvl11 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl11 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl11.Length - 1) {
					waypointIndex++;
				}
			}

		}

		else if (Utils.ins.Current_Lvl == 12) {
			currdistance = Vector3.Distance (Lvl12 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl12 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl12.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 13) {
			currdistance = Vector3.Distance (Lvl13 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl13 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl13.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 14) {
			currdistance = Vector3.Distance (Lvl14 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl14 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl14.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 15) {
			currdistance = Vector3.Distance (Lvl15 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl15 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl15.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 16) {
			currdistance = Vector3.Distance (Lvl16 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl16 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl16.Length - 1) {
					waypointIndex++;
				}
			}

		}
		else if (Utils.ins.Current_Lvl == 17) {
			currdistance = Vector3.Distance (Lvl17 [waypointIndex].transform.position, transform.position);

			if (currdistance > reqdistance) {
				target = Lvl17 [waypointIndex].gameObject;
			} else if (currdistance < reqdistance) {
				if (waypointIndex < Lvl17.Length - 1) {
					waypointIndex++;
				}
			}

		}

		// Target stays null until some waypoint has been found beyond the radius, and until then
		// the object does not turn.
		if (target != null) {
		// The limited RotateTowards step comes first. LookAt on the next line then sets the final
		// facing fully toward the target point.
		transform.forward= Vector3.RotateTowards(transform.forward , target.transform.position-transform.position, speed* Time.deltaTime,0);
			transform.LookAt (target.transform.position);
					}
	}
}
