using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
[System.Serializable]
public class RollABall : MonoBehaviour {

	public Vector3 tilt = Vector3.zero;
	public float speed;

	float circ;
	Vector3 previousPosition;

	void Start()
	{
		// For example, a collider with extents.x 0.5 gives a circumference of about 3.14.
		circ = (2.0f * Mathf.PI) * GetComponent<Collider>().bounds.extents.x;
		previousPosition = transform.position;
	}
	
	void Update () {
		// Device acceleration y drives world x with its sign flipped, and acceleration x drives
		// world z.
		tilt.x = -Input.acceleration.y;
		tilt.z = Input.acceleration.x;
		GetComponent<Rigidbody>().AddForce (tilt * speed * Time.deltaTime);
	}
	
	/// <summary>
	/// The ball turns 360 degrees for each circumference travelled, so moving 3.14 with circ 3.14
	/// is one full turn.
	/// </summary>
	void LateUpdate()
	{
		// Find the difference in the position from last frame
		Vector3 tempDeltaMovement = transform.position - previousPosition;
		
		// Swap z with x: movement in depth turns into rotation around x,
		// left/right movement turns into rotation around z.
		tempDeltaMovement = new Vector3 (tempDeltaMovement.z, 0, -tempDeltaMovement.x);
		
		// Rotate sphere in the direction x by the circumference
		transform.Rotate (tempDeltaMovement / circ * 360, Space.World);
		
		// Remember the position for the next frame
		previousPosition = transform.position;

	}
}
