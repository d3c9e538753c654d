using UnityEngine;

public class busRot : MonoBehaviour {
    float speed = 50f;

	// Update is called once per frame
	void Update () {
        // Spins 50 degrees per frame around local x unless the parent's PAthFollow sets pauseTyre.
        // The parent must carry that component.
        if (!gameObject.transform.parent.gameObject.GetComponent<PAthFollow>().pauseTyre)
            transform.Rotate(speed * -Vector3.right);

	}
}
