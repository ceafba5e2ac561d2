/*
 * Turns off collisions between the listed layer pairs once, at Start. Physics.IgnoreLayerCollision
 * is a global physics setting, so it applies to every object on those layers.
 */
using UnityEngine;
using System;

[Serializable]
public class ignore : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {

        Physics.IgnoreLayerCollision(9, 9, true);
        Physics.IgnoreLayerCollision(10, 10, true);
        Physics.IgnoreLayerCollision(10, 11, true);
        Physics.IgnoreLayerCollision(11, 11, true);
        // Layer 15 is where controller8.istan puts the player during a dodge.
        Physics.IgnoreLayerCollision(15, 9, true);
        Physics.IgnoreLayerCollision(15, 11, true);
        Physics.IgnoreLayerCollision(13, 9, true);
        Physics.IgnoreLayerCollision(13, 11, true);
        Physics.IgnoreLayerCollision(13, 13, true);
    }
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
