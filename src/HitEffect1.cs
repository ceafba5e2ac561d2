using UnityEngine;

[System.Serializable]
public class HitEffect1 : MonoBehaviour {
	
	public GameObject effect;
	
	public bool func;

	public void OnTriggerEnter(Collider coli) {
        // func makes this fire only once per object, on the first player contact.
        if (!func && coli.gameObject.tag == "Player") { //Colocar a tag do jogador parar spaw hit effect
    // Colocou especificamente a tag da hitbox para spwanar o effeito
    	Instantiate(effect, transform.position, transform.rotation);
    	func = true;
    }
	}
}
