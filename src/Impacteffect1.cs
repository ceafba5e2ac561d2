/*
 * Same reparenting on trigger entry, but onto Player-tagged colliders.
 */
using UnityEngine;

[System.Serializable]
public class Impacteffect1 : MonoBehaviour {
	public void OnTriggerEnter(Collider coli) {  
        
       if (coli.gameObject.tag == "Player") {
    	transform.parent = coli.transform;
    }
      
	}	
}
