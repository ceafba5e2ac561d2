/*
 * Keeps the pot on z = 0 and takes one vida per player attack trigger; at zero it launches a
 * prefab upward, spawns an effect and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class MagicPot : MonoBehaviour {
	
	public int vida;
	
	public GameObject[] objctsspawn;
	
	public GameObject effect;
	
	public int rand;
	
	public void Start () {
	// Integer Random.Range excludes its upper bound, so rand is an index of objctsspawn; the drop
	// is fixed at start.
	rand = Random.Range (0, objctsspawn.Length);
	}

	public void Update () {
	    transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	
		if (vida < 0) vida = 0;
		if (vida == 0) destroy();
	}
	
	public void OnTriggerEnter(Collider coli) {  
        if (coli.gameObject.tag == "PlayerAtk") vida--; 
        if (coli.gameObject.tag == "PlayerAtkMax") vida--;
        if (coli.gameObject.tag == "PlayerEspecial") vida--;
	}
	
	public void destroy() {
	GameObject balll = Instantiate(
    objctsspawn[rand], transform.position, transform.rotation);
			balll.gameObject.GetComponent<Rigidbody>().velocity = new Vector3 (0, 7, 0);
			Instantiate(effect, transform.position, transform.rotation);
	Destroy(this.gameObject);
	}
}
