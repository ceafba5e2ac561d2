/*
 * Pushes bodies with a matching tag. On trigger entry the other object's Rigidbody velocity
 * becomes this object's forward axis times force, then this object destroys itself, so each
 * instance pushes once.
 */
using UnityEngine;
using System;
using UnityStandardAssets.CrossPlatformInput;

[Serializable]
public class energyball : MonoBehaviour {

	public string tagname;
	public int force;
	// Use this for initialization
	public virtual void Start () {
		
	}

	public virtual void OnTriggerEnter(Collider coli){
		
		if (coli.gameObject.tag == tagname) {

			coli.GetComponent<Rigidbody>().velocity = Vector3.zero;
			coli.GetComponent<Rigidbody>().velocity = this.gameObject.transform.forward * force;
			Destroy (this.gameObject);
		}
	}
}
