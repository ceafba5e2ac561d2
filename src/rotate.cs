using UnityEngine;

[System.Serializable]
public class rotate : MonoBehaviour {

	public Vector3 rot;
	
	// Update is called once per frame
	void Update () {
		// Rotates by rot each frame with no deltaTime, so the turn speed depends on frame rate.
		transform.Rotate(rot);
	}
	
}
