using UnityEngine;

[System.Serializable]
public class HitEffect : MonoBehaviour {
	
	public GameObject effect;

	public void OnTriggerEnter(Collider coli) {
        // Spawns an effect on every enemy contact, with no limit.
        if (coli.gameObject.tag == "Enemy") { //Colocar a tag do jogador parar spaw hit effect
    // Colocou especificamente a tag da hitbox para spwanar o effeito
    	Instantiate(effect, transform.position, transform.rotation);
      // Spawna o hit effect constantemente
    }
	}
}
