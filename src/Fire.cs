using UnityEngine;

/// <summary>
/// A fire of a level. The truck's water puts it out: it is hidden and counts once in fire_Count,
/// which manager compares with the fires it counted at the start.
/// </summary>
public class Fire : MonoBehaviour {

	void OnParticleCollision (GameObject other) {
		if (gameObject.activeSelf) {
			Utils.ins.fire_Count++;
			gameObject.SetActive (false);
		}
	}
}
