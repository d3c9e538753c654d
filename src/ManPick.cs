using UnityEngine;

/// <summary>
/// The man waiting in level 3: the firefighter picks him up by reaching him.
/// </summary>
public class ManPick : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "Player") {
			manager.ins.isMAnPicked = true;
			gameObject.SetActive (false);
		}
	}
}
