/*
 * Gives a matching tagged body this object's forward axis times force as its velocity, then
 * destroys this object.
 */
using UnityEngine;
using System;
using UnityStandardAssets.CrossPlatformInput;

[Serializable]
public class punchshit : MonoBehaviour {

	public string tagname;
	public int force;
	// Use this for initialization
	public virtual void Start () {
		
	}

	public virtual void OnTriggerEnter(Collider coli){
		
		if (coli.gameObject.tag == tagname) {

				coli.GetComponent<Rigidbody>().velocity = this.gameObject.transform.forward * force;
			Destroy (this.gameObject);
		}
	}
}
