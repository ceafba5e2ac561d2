/*
 * Reflects player projectiles. Anything tagged PlayerAtk that enters the trigger has the y
 * component of its rotation negated, is sent along its new forward axis at 25 units/s, and is
 * retagged EnemyAtk, which controller8 treats as a hit.
 */
using UnityEngine;
using System;

[Serializable]
public class defence : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		
	}

	public virtual void OnTriggerEnter(Collider coli){


		if (coli.gameObject.tag == "PlayerAtk") {

			Quaternion rotation = coli.transform.rotation;
			rotation.y = - coli.transform.rotation.y;
			coli.transform.rotation = rotation;

			coli.GetComponent<Rigidbody> ().velocity = coli.transform.forward * 25;
			coli.gameObject.tag = "EnemyAtk";

		}
	}
}
