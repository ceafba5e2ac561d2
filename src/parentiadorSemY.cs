using UnityEngine;

[System.Serializable]
public class ParentiadorSemY : MonoBehaviour {
	public Transform target;
	public bool rot1 = false;
	public bool rot11 = false;
	public bool rot111 = false;
	
	void Start () {
		// An object tagged Player must exist when this starts, or reading its transform fails.
		target = GameObject.FindWithTag("Player").transform;
	}
	
	void Update () {
			if (target == null) return;
			// Each axis is copied separately because Transform.position returns a copy that must
			// be written back. The end result is that this object follows the target's x and z
			// every frame and keeps its own y.
			Vector3 newPos1 = this.gameObject.transform.position;
			newPos1.x = target.transform.position.x;
			this.gameObject.transform.position = newPos1;
			
			Vector3 newPos2 = this.gameObject.transform.position;
			newPos2.z = target.transform.position.z;
			this.gameObject.transform.position = newPos2;
			
						
			if (rot1 == true){
				// This copies a raw quaternion component, not an Euler angle. The other components
				// keep this object's own values.
				Quaternion rottest = this.gameObject.transform.rotation;
				rottest.x = target.transform.rotation.x;
				this.gameObject.transform.rotation = rottest;
			}
			
			if (rot11 == true){
				Quaternion rottest = this.gameObject.transform.rotation;
				rottest.y = target.transform.rotation.y;
				this.gameObject.transform.rotation = rottest;
			}
			
			if (rot111 == true){
				Quaternion rottest = this.gameObject.transform.rotation;
				rottest.z = target.transform.rotation.z;
				this.gameObject.transform.rotation = rottest;
			}
			
			
	}

}
