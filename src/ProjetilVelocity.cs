/*
 * When the object starts, sets its Rigidbody velocity to the object's forward direction times spd.
 */
using UnityEngine;

[System.Serializable]
public class ProjetilVelocity : MonoBehaviour{
	public float spd = 0;
	
	void Start () {
		Throw();
	}

	void Update () {
	
	}
	
	public void Throw(){
		this.GetComponent<Rigidbody>().velocity = this.transform.forward * spd;
	}

}
