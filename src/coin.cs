/*
 * Every frame, forces this object's z to 0, keeping it on the 2D plane.
 */
using UnityEngine;
[System.Serializable]
public class coin : MonoBehaviour {
	public void Start() {}

	public void Update() {
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	}

	public void Main() {}
}
