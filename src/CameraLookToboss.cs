/*
 * While look is set, moves this camera toward a boss object found by name, at moveSpeed units per
 * second, keeping the camera's depth fixed.
 */
using UnityEngine;
[System.Serializable]
public class CameraLookToboss : MonoBehaviour {
	public Transform boss;
	public bool look;
	public float moveSpeed;
	public void Start() {}

	public void Update() {
		if (boss == null && GameObject.Find("Raditz1"))
			boss = GameObject.Find("Raditz1").transform;
		if (look && boss) {
			transform.position = Vector3.MoveTowards(transform.position, boss.position, moveSpeed * Time.deltaTime);
			// MoveTowards also moves z toward the boss, so z is reset to -10 after every step.
			transform.position = new Vector3(transform.position.x, transform.position.y, -10);
		}
	}

	public void Main() {}
}
