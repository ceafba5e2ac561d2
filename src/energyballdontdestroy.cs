/*
 * Works like energyball, but self-destruction is optional. With destruir false the object survives
 * its first hit and pushes every matching body that enters its trigger.
 */
using UnityEngine;
using System;
using UnityStandardAssets.CrossPlatformInput;

[Serializable]
public class energyballdontdestroy : MonoBehaviour {

	public string tagname;
	public int force;

	public bool destruir;
	// Use this for initialization
	public virtual void Start () {
		
	}

	public virtual void OnTriggerEnter(Collider coli){
		
		if (coli.gameObject.tag == tagname) {

			coli.GetComponent<Rigidbody>().velocity = Vector3.zero;
			coli.GetComponent<Rigidbody>().velocity = this.gameObject.transform.forward * force;

			if(destruir)
			Destroy (this.gameObject);
		}
	}
}
