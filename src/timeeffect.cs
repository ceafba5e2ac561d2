/*
 * Shows objects one after another. For each obj[i] it waits timer[i] seconds, activates the object
 * for appertime[i] seconds, then deactivates it before moving on, so timer and appertime need at
 * least obj's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class timeeffect : MonoBehaviour {

	public GameObject[] obj;
	public float[] timer;
	public float[] appertime;


	public virtual void Start () {


		StartCoroutine (effect ());
	}



	public IEnumerator effect()
	{
		for(int i =0;i < obj.Length; i++)
		{
			yield return new WaitForSeconds (timer [i]);
            obj[i].active = true;
            yield return new WaitForSeconds (appertime [i]);
            obj[i].active = false;
		}

	}
}
