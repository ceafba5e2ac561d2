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
			float pos;
			pos = target.transform.position.x;
			Vector3 newPos1 = this.gameObject.transform.position;
			newPos1.x = pos;
			this.gameObject.transform.position = newPos1;
			
			pos = target.transform.position.z;
			Vector3 newPos2 = this.gameObject.transform.position;
			newPos2.z = pos;
			this.gameObject.transform.position = newPos2;
			
						
			if (rot1 == true){
				float rot;
				// This copies a raw quaternion component, not an Euler angle. The other components
				// keep this object's own values.
				rot = target.transform.rotation.x;
				Quaternion rottest = this.gameObject.transform.rotation;
				rottest.x = rot;
				this.gameObject.transform.rotation = rottest;
			}
			
			if (rot11 == true){
				float rot;
				rot = target.transform.rotation.y;
				Quaternion rottest = this.gameObject.transform.rotation;
				rottest.y = rot;
				this.gameObject.transform.rotation = rottest;
			}
			
			if (rot111 == true){
				float rot;
				rot = target.transform.rotation.z;
				Quaternion rottest = this.gameObject.transform.rotation;
				rottest.z = rot;
				this.gameObject.transform.rotation = rottest;
			}
			
			
	}

}
