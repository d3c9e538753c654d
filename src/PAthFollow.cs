using UnityEngine;

/// <summary>
/// Sits on the menu bus; busRot, on its tyres, turns them only while pauseTyre is off.
/// </summary>
public class PAthFollow : MonoBehaviour {
	public bool pauseTyre;
}
