/*
 * Makes this object follow any Enemy-tagged collider it enters by reparenting.
 */
using UnityEngine;

[System.Serializable]
public class Impacteffect : MonoBehaviour {
	public void OnTriggerEnter(Collider coli) {  
        
       if (coli.gameObject.tag == "Enemy") {
    	transform.parent = coli.transform;
    }
      
	}	
}
