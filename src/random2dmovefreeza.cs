/*
 * Drives an enemy with health vida and rechargeable armour points. Beyond maxdist it roams on a
 * random heading clamped to a box; within maxdist it closes in on the Player-tagged object and
 * starts one of two attacks chosen by atktype. Player trigger hits take armour points or, through
 * Hit, health, and they suspend control for three seconds. The attack coroutines raise attack or
 * attack2, and each new attack waits until both are clear. At zero health it drops an item, adds a
 * kill to PlayerPrefs and destroys itself.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class random2dmovefreeza : MonoBehaviour {
	public bool controll;
	public int vida;
	public Vector3 pos;
	public Vector3 destinationPosition;
	public GameObject player;
	public float dist;
	public float maxdist;
	public float mindist;
	public float mindist2;
	public int moveSpeed;
	public bool ac;
	public float distY;
	public float distX;
	public bool attack;
	public bool attack2;
	public float timtoattack;
	public float timtoattack2;
	public GameObject atk;
	public GameObject atkmax;
	public GameObject atkmax2;
	public GameObject target;
	public Vector3 vel;
	public int inimigosmortos;
	public GameObject[] Itemobj;
	public int rand;
	public bool superarmadura;
	public bool superAreact;
	public int superarmaduraVida;
	public float reativararmadura;
	public float reativararmaduracooldown;
	public int atktype;
	public float maxX=6.1F;
	public float minX=-6.1F;
	public float maxY=4.2F;
	public float minY=-4.2F;
	public float tChange;
	public float randomX;
	public float randomY;
	public bool change;
	public bool chacerStyle;
	public GameObject frontray;
	public float raysize;
	public GameObject lrobj;
	public void Start() {
		// Only the direction is used once normalized; y from 1 to 25 makes the first heading lean
		// upward.
		randomX = Random.Range(-48f, 48f);
		randomY = Random.Range(1f, 25f);
		// Putting the dash, attack and burst clips on layers 1, 2 and 3 lets a higher-layer clip
		// override a lower one that is playing.
		GetComponent<Animation>()["Dash_001"].layer = 1;
		GetComponent<Animation>()["Dash_005"].layer = 2;
		GetComponent<Animation>()["Dash_008"].layer = 3;
		player = GameObject.FindGameObjectWithTag("Player");
		// The drop is chosen once at spawn, so it stays fixed for this enemy's life.
		rand = Random.Range(0, Itemobj.Length);
	}

	public void Update() {
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		// The kill total is reread every frame, so the increment at death adds to the stored
		// value.
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
		if (vida <= 0) {
			vida = 0;
			Instantiate(Itemobj[rand], target.transform.position, target.transform.rotation);
			inimigosmortos++;
			PlayerPrefs.SetInt("inimigosmortos", inimigosmortos);
			Destroy(gameObject);
		}
		// The superAreact guard loads the recharge timer only once per break, even though points
		// stay at 0 on later frames.
		if (superarmaduraVida <= 0) {
			if (!superAreact)
				reativararmadura = reativararmaduracooldown;
			superAreact = true;
			superarmaduraVida = 0;
		}
		if (superarmaduraVida == 0)
			superarmadura = false;
		if (superarmaduraVida > 0)
			superarmadura = true;
		// The timer counts down only while positive.
		if (!(reativararmadura <= 0))
			reativararmadura -= Time.deltaTime;
		// Once the timer passes below zero, the armour returns with 3 points, and a close-range
		// burst fires when the player is within twice mindist and no attack runs.
		if (!(reativararmadura >= 0)) {
			reativararmadura = 0;
			superarmaduraVida = 3;
			superAreact = false;
			if (!(dist >= (mindist * 2)) && !attack && !attack2)
				StartCoroutine(ataqueimpacto2());
		}
		if (player)
			destinationPosition = player.transform.position;
		pos = transform.position;
		if (player)
			dist = Vector2.Distance(pos, player.transform.position);
		distY = Mathf.Abs(destinationPosition.y - transform.position.y);
		distX = Mathf.Abs(destinationPosition.x - transform.position.x);
		vel = GetComponent<Rigidbody>().velocity;
		if (!(dist <= maxdist))
			chacerStyle = true;
		else
			chacerStyle = false;
		if (chacerStyle && controll) {
			// Normalizing makes the speed moveSpeed for any draw; e.g. (3,4,0) with moveSpeed 10
			// gives velocity (6,8,0).
			GetComponent<Rigidbody>().velocity = new Vector3(randomX, randomY, 0).normalized * moveSpeed;
			GetComponent<Animation>().CrossFade("Dash_001");
			transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
			// Zeroing the quaternion's x and z leaves only y and w, a turn about the vertical
			// axis, so the model faces left or right.
			Quaternion rot = transform.rotation;
			rot.x = 0;
			transform.rotation = rot;
			rot = transform.rotation;
			rot.z = 0;
			transform.rotation = rot;
			// At a side edge a new heading is drawn with x pointing inward; change then blocks a
			// top, bottom or ground flip for a second so the enemy does not jitter on the border.
			if ((transform.position.x >= maxX) || !(transform.position.x > minX)) {
				// At x = 6.2 with maxX 6.1, randomX becomes -|draw|, so the new heading points
				// left, back into the box.
				randomX = Mathf.Abs(Random.Range(-48f, 48f)) * (transform.position.x >= maxX ? -1 : 1);
				randomY = Random.Range(1f, 25f);
				if (!change) {
					change = true;
					StartCoroutine(chan());
				}
			}
			if ((transform.position.y >= maxY) || !(transform.position.y > minY))
				if (!change) {
					// The draw is made non-negative and flipped at the top edge; e.g. at the top,
					// -10 becomes 10 and then -10, heading down.
					randomY = Mathf.Abs(Random.Range(-25f, 25f));
					if (transform.position.y >= maxY)
						randomY = -randomY;
					change = true;
					StartCoroutine(chan());
				}
			Vector3 clamped = transform.position;
			// Clamping after any heading change keeps the enemy inside the box while roaming.
			clamped.x = Mathf.Clamp(transform.position.x, minX, maxX);
			transform.position = clamped;
			clamped = transform.position;
			clamped.y = Mathf.Clamp(transform.position.y, minY, maxY);
			transform.position = clamped;
		}
		if (!chacerStyle && controll) {
			if (!(dist <= maxdist))
				GetComponent<Rigidbody>().velocity = Vector3.zero;
			// It homes only while mindist < dist < maxdist and 0 < distY < maxdist; e.g. with
			// mindist 2 and maxdist 8, it homes at dist 5, but at dist 1.5 its velocity is left
			// unchanged.
			if (!(distY <= 0) && !(distY >= maxdist) && !(dist <= mindist) && !(dist >= maxdist)) {
				GetComponent<Animation>().CrossFade("Dash_001");
				GetComponent<Animation>()["Dash_001"].speed = 2;
				GetComponent<Rigidbody>().velocity = (new Vector3(destinationPosition.x, destinationPosition.y, destinationPosition.z) - transform.position).normalized * moveSpeed;
				GetComponent<Animation>().CrossFade("Dash_001");
				// Turning only when the horizontal gap exceeds 1 avoids spinning while the enemy
				// passes nearly above or below the player.
				if (!(distX <= 1)) {
					transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
					Quaternion rot = transform.rotation;
					rot.x = 0;
					transform.rotation = rot;
					rot = transform.rotation;
					rot.z = 0;
					transform.rotation = rot;
				}
			}
			// The type 1 attack needs a horizontal gap under mindist2 and a vertical gap of at
			// most 2; vertical speed is cut so the enemy stays level.
			if ((atktype == 1) && !(distX >= mindist2) && !(distY > 2)) {
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = 0;
				GetComponent<Rigidbody>().velocity = velocity;
				if (attack && !attack2) {
					GetComponent<Animation>().Stop("Dash_001");
					GetComponent<Rigidbody>().velocity = Vector3.zero;
				}
				if (!attack && !attack2)
					StartCoroutine(ataque());
			}
			// Type 2 tests the full 2D distance instead of the horizontal gap alone.
			if ((atktype == 2) && !(dist >= mindist2)) {
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = 0;
				GetComponent<Rigidbody>().velocity = velocity;
				if (attack2 && !attack) {
					GetComponent<Animation>().Stop("Dash_001");
					GetComponent<Rigidbody>().velocity = Vector3.zero;
				}
				if (!attack2 && !attack)
					StartCoroutine(ataqueimpacto());
			}
		}
	}

	public IEnumerator chan() {
		yield return new WaitForSeconds(1.0F);
		// Releases the one-second latch shared by edge and ground bounces.
		change = false;
	}

	public void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "Ground") {
			// randomY is always 1 to 25, so the new heading leaves the ground upward; x is
			// mirrored only when the latch is free.
			randomX = Random.Range(-48f, 48f);
			randomY = Random.Range(1f, 25f);
			if (!change) {
				randomX = -randomX;
				change = true;
				StartCoroutine(chan());
			}
		}
	}

	public void OnTriggerEnter(Collider coli) {
		if (coli.gameObject.tag == "PlayerAtk") {
			// With armour up, a normal hit costs one armour point and the enemy keeps control.
			if (!superarmadura) {
				controll = false;
				StartCoroutine(Hit());
			}
			if (superarmadura)
				superarmaduraVida--;
		}
		// These hits ignore armour; two Hit coroutines take 2 health.
		if (coli.gameObject.tag == "PlayerAtkMax") {
			controll = false;
			StartCoroutine(Hit());
			StartCoroutine(Hit());
		}
		if (coli.gameObject.tag == "PlayerEspecial") {
			if (!superarmadura) {
				controll = false;
				StartCoroutine(Hit());
				StartCoroutine(Hit());
				StartCoroutine(Hit());
			}
			if (superarmadura)
				superarmaduraVida -= 3;
		}
	}

	public IEnumerator ataque() {
		GetComponent<Animation>().CrossFade("Dash_005");
		// Range(1, 3) on ints returns 1 or 2, picking the type of the next attack.
		atktype = Random.Range(1, 3);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		attack = true;
		yield return new WaitForSeconds(0.5F);
		Instantiate(atk, target.transform.position, target.transform.rotation);
		yield return new WaitForSeconds(timtoattack);
		attack = false;
	}

	public IEnumerator ataqueimpacto() {
		atktype = Random.Range(1, 3);
		GetComponent<Animation>().CrossFade("Dash_005");
		attack2 = true;
		yield return new WaitForSeconds(0.5F);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		Instantiate(atkmax, target.transform.position, target.transform.rotation);
		yield return new WaitForSeconds(timtoattack2);
		attack2 = false;
	}

	public IEnumerator ataqueimpacto2() {
		GetComponent<Animation>()["Dash_008"].speed = 2;
		GetComponent<Animation>().CrossFade("Dash_008");
		attack2 = true;
		yield return new WaitForSeconds(0.5F);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Spawns at the enemy's own position but with target's rotation.
		Instantiate(atkmax2, transform.position, target.transform.rotation);
		yield return new WaitForSeconds(timtoattack2);
		attack2 = false;
	}

	public IEnumerator Hit() {
		// Health drops at once. Each Hit restores control three seconds after it started, so an
		// earlier pending Hit can give control back before a later hit's three seconds have
		// passed.
		vida--;
		yield return new WaitForSeconds(3.0F);
		controll = true;
	}

	public IEnumerator HitEspecial() {
		// Takes three health at once and gives control back after only one second.
		vida -= 3;
		yield return new WaitForSeconds(1.0F);
		controll = true;
	}

	public void OnDestroy() {}

	public void Main() {}
}
