/*
 * Destroys any object whose collider enters this object's trigger volume.
 */
using UnityEngine;
[System.Serializable]
public class lavahit : MonoBehaviour {

    public void OnTriggerEnter (Collider coli) {
       if( coli.gameObject)
        Destroy (coli.gameObject);

    }
    
   
}
