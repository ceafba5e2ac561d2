/*
 * Fires one projectile per spawn point in sequence. Start launches the coroutine, which waits tim
 * seconds on each pass, then clones Kiblast at target[i]'s position and rotation and sets its
 * Rigidbody velocity to that point's forward axis times kiblastvelocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
[Serializable]
public class EnergiBallsLaucher : MonoBehaviour {

    public float kiblastvelocity;
public GameObject Kiblast;
public float tim;
    public GameObject[] target;
    public int max;
    public EnergiBallsLaucher()
    {
        target = new GameObject[3];
    }

    // Use this for initialization
    public virtual void Start () {

        StartCoroutine(Laucher());
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}

	public virtual IEnumerator Laucher() 

	{

		int i = 0;
		// max sets the number of shots and must not exceed target's length. The constructor
		// allocates three slots, so with max 3 each point fires once and the coroutine ends.
		while (i < max) {



			yield return new WaitForSeconds (tim);
			GameObject kb = Instantiate (Kiblast,target[i].transform.position , target[i].transform.rotation);
			kb.GetComponent<Rigidbody> ().velocity = target[i].transform.forward * kiblastvelocity;

			i++;
		}

	}

}
