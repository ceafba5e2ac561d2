/*
 * Drives one enemy. Each frame it pins z to 0, chases the Player-tagged object inside a distance
 * band, and attacks when closer than mindist. Movement and attacks only run while controll is
 * true. Player attack triggers clear controll and start Hit coroutines, each of which takes one
 * vida and restores controll after 3 seconds. At zero vida the enemy spawns its drop item at
 * target, adds one to the kill count kept in PlayerPrefs, and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemyfinder2 : MonoBehaviour {

	public  bool controll;
	public  int vida;
	public Vector3 pos;
	public Vector3 destinationPosition;
	public GameObject player;
	public float dist;
	public float maxdist;
	public float mindist;
	public int moveSpeed;
	public bool ac;
	public float distY;
	public float distX;
	public bool attack;
	public float timtoattack;
	public GameObject atk;
	public GameObject atkmax;
	public GameObject target;
	public Vector3 vel;
	public int inimigosmortos;
	public GameObject[] Itemobj;
	public int rand;
	
	void Start (){
		player = GameObject.FindGameObjectWithTag ("Player");
		// Integer Random.Range excludes the upper bound, so each enemy gets a speed from 3 to 6.
		moveSpeed = Random.Range (3, 7);
		// The drop index is fixed once here, so this enemy always drops the same item.
		rand = Random.Range (0, Itemobj.Length);
	}

	void Update (){
		
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
		// This is re-read every frame so the increment on death adds to kills recorded by other
		// enemies.
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
		
		if(vida <= 0){
			vida = 0;
			Instantiate(Itemobj[rand], target.transform.position, target.transform.rotation);
			inimigosmortos = inimigosmortos + 1;
			PlayerPrefs.SetInt("inimigosmortos", inimigosmortos);
			Destroy(gameObject);
		}
		if (player) {
			destinationPosition = player.transform.position;
		}
		
		pos = transform.position;
		if (player)
			dist = Vector2.Distance(pos, player.transform.position);
		
		distY = Mathf.Abs(destinationPosition.y - transform.position.y);
		distX = Mathf.Abs(destinationPosition.x - transform.position.x);
		
		vel = GetComponent<Rigidbody>().velocity;
		if(controll == true){
			if(dist > maxdist)
				GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Chasing happens only inside the band: with mindist 1 and maxdist 10, a player 5 units
		// away is chased, while one 0.5 away is attacked instead.
		if(distY> 0 && distY< maxdist && dist > mindist && dist< maxdist){
			
			//This is the code for the smooth movement
			GetComponent<Animation>().CrossFade("Dash_001");
				
			GetComponent<Animation>()["Dash_001"].speed = 2;
			
			// Normalizing makes the speed independent of distance, so moveSpeed 4 gives 4 units
			// per second whether the player is 2 or 9 units away.
			GetComponent<Rigidbody>().velocity = (new Vector3(destinationPosition.x,
			                                                          destinationPosition.y, destinationPosition.z)- transform.position).normalized * moveSpeed;
			
			GetComponent<Animation>().CrossFade("Dash_001");
			
			 if(distX > 1){
				transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
				Quaternion rotation = transform.rotation;
				// Clearing the x and z quaternion parts, here and below, leaves only turning about
				// the y axis.
				rotation.x = 0;
				transform.rotation = rotation;
				rotation = transform.rotation;
				rotation.z = 0;
				transform.rotation = rotation;
			}
			
		}
		if(dist< mindist ){
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.y = 0;
			GetComponent<Rigidbody>().velocity = velocity;
			// ataque sets attack to true before its first yield, so only one attack coroutine
			// starts per attack window, and Dash_005 plays until it ends.
			if(attack == true){
				GetComponent<Animation>().CrossFade("Dash_005");
			}
			if(attack == false){
				StartCoroutine(ataque());
			}
		}
		
		
		}
		
		
	
	}
	void OnTriggerEnter(Collider coli){
		if (coli.gameObject.tag == "PlayerAtk") {
			controll = false;
			StartCoroutine(Hit());
		}
		// PlayerAtkMax and PlayerEspecial start two and three Hit coroutines, which take 2 and 3
		// vida at once.
		if (coli.gameObject.tag == "PlayerAtkMax") {
			controll = false;
			StartCoroutine(Hit());
			StartCoroutine(Hit());
		}
		if (coli.gameObject.tag == "PlayerEspecial") {
			controll = false;
			StartCoroutine(Hit());
			StartCoroutine(Hit());
			StartCoroutine(Hit());
		}
	}
	IEnumerator ataque(){
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		attack = true;
		yield return new WaitForSeconds(0.5f);
 		Instantiate(atk, target.transform.position, target.transform.rotation);

		yield return new WaitForSeconds(timtoattack);
		attack = false;
	}

	IEnumerator Hit(){

		vida = vida -1;
		yield return new WaitForSeconds(3);
		controll = true;

	}
	IEnumerator HitEspecial(){
		
		vida = vida -3;
		yield return new WaitForSeconds(1);
		controll = true;
		
	}

}
