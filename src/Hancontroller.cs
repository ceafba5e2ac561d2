/*
 * Drives a Unity player character. Each frame, Update reads cross-platform input, keeps the body
 * on the z = 0 plane below y = 28, and copies Ki and vida to the energybar component on the Canvas
 * object. It then applies walking, jumping, extra gravity, flight, dash, ki blasts, a three-hit
 * melee combo, a special attack and stepwise transformation. Timed effects run as coroutines that
 * change shared fields (controll, dash, nocombo, istance, transformado, SSJform) after a delay,
 * and Update reads those fields on later frames. While controll is true, OnTriggerEnter starts
 * damage coroutines or collects hearts and coins. Start has to run first, because it stores the
 * canvas, the max life and the original layer that Update and istan use later.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using System;
using Object = System.Object;

[Serializable]
public class Hancontroller : MonoBehaviour {
	/// <summary>
	/// Start copies the inspector value into maxvida, so the starting life is also the cap that
	/// Update enforces.
	/// </summary>
	public float vida;
	public float maxvida;
	public float Ki;
	/// <summary>
	/// Seconds Attack has been held. Once past 0.2 the hold counts as ki charging instead of a tap.
	/// </summary>
	public float Kichargefunc;
	/// <summary>
	/// Current form, 0 to 3. It indexes auras and auradash and sets how fast Ki drains while
	/// transformed.
	/// </summary>
	public int SSJform;
	public float[] barsofki;
	/// <summary>
	/// Seconds Especial has been held, capped at 2. A transformation needs the full 2.
	/// </summary>
	public float transformCharge;
	public float kichargespeed;
	public float kimax;
	public GameObject[] auras;
	public GameObject transformedEffect;
	public GameObject rotki;
	public bool controll;
	public int speed;
	public int jumpforce;
	public int fallingforce;
	public int rotspeed;
	public float dir;
	public int dir1;
	public float dirUp;
	/// <summary>
	/// Last non-zero facing. Dash and istan use it for direction even when the stick is released.
	/// </summary>
	public int lastdir;
	public GameObject Downray;
	public float raysize;
	public bool grounded;
	public bool naRampa;
	/// <summary>
	/// Set by a jump. A second Jump press while it is above zero dashes. Once it counts down to
	/// zero, any dash ends.
	/// </summary>
	public float doubletaptimer;
	public float doubletCooldown;
	public int dashforce;
	public bool dash;
	public GameObject[] auradash;
	public bool voando;
	public float voandolowki;
	public float atktimer;
	public float atkcooldown;
	public float Extimer;
	public float Excooldown;
	/// <summary>
	/// Seconds Magic has been held, capped at kiblastChargeMax. Only a release at exactly the cap
	/// fires the max blast.
	/// </summary>
	public float kiblastCharge;
	public float kiblastChargeMax;
	public GameObject kiblastObj;
	public GameObject kiblastMaxObj;
	public GameObject chargeKiBlast;
	public GameObject EspecialObj;
	public GameObject[] atkObj;
	public int combo;
	/// <summary>
	/// Counts down from combotimec after each hit. Follow-up presses land only while it is between
	/// 0 and 0.5.
	/// </summary>
	public float combotime;
	public float combotimec;
	public bool nocombo;
	public float[] comboexectim;
	public bool istance;
	public GameObject target;
	public Vector3 vel;
	/// <summary>
	/// Original layer, restored by istan after its temporary switch to layer 15.
	/// </summary>
	public int layer1;
	public bool transformado;
	public Color cor;
	public GameObject[] aurasDash;
	public int coin;
	public GameObject canvas;

	
	public void Start () {
		name = "Han";

		canvas = GameObject.Find ("Canvas");
		coin = PlayerPrefs.GetInt ("Coins");

		maxvida = vida;
		layer1 = (gameObject.layer);
		// Assumes auradash holds at least 4 objects, one per form.
		for(int i = 0; i < 4; i++)
			auradash [i].active = false;

		// With Unity legacy Animation, higher layers take blend weight first, so HitImpact (8)
		// overrides every other clip here.
		GetComponent<Animation> () ["StopFlying"].layer = 1;
		GetComponent<Animation> () ["Flying"].layer = 2;
		GetComponent<Animation> () ["Dash"].layer = 3;
		GetComponent<Animation> () ["EnergiShoot"].layer = 3;
		GetComponent<Animation> () ["Falling"].layer = 4;
		GetComponent<Animation> () ["HitImpact"].layer = 8;
		GetComponent<Animation> () ["Attack1"].layer = 4;
		GetComponent<Animation> () ["Attack2"].layer = 5;
		GetComponent<Animation> () ["Attack3"].layer = 6;
		GetComponent<Animation> () ["TornadoFlare"].layer = 7;
		controll = true;
	}
	
	
	public void Update () {
		RaycastHit hit;

		// Flattens the body to the z = 0 plane every frame and caps height at y = 28.
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
		if (transform.position.y >= 28) {
			Vector3 clamped = transform.position;
			clamped.y = 28;
			transform.position = clamped;
		}

		canvas.GetComponent<energybar> ().energy = Ki;
		canvas.GetComponent<energybar> ().life = vida;
		// Writes the coin count to PlayerPrefs on every frame, not only when it changes.
		PlayerPrefs.SetInt ("Coins", coin);

		// The istance flag blocks re-triggering until istan clears it. Clearing controll suspends
		// the whole control block below.
		if (CrossPlatformInputManager.GetButtonDown ("Istance") && !istance) {
			controll = false;
			istance = true;
			StartCoroutine (istan ());
		}	

		if (controll == true) {


			// Pulls the body 2 units/s further down each frame on a ramp.
			if (naRampa) {
				Vector3 rampVelocity = GetComponent<Rigidbody> ().velocity;
				rampVelocity.y = GetComponent<Rigidbody> ().velocity.y - 2;
				GetComponent<Rigidbody> ().velocity = rampVelocity;
			}



			GetComponent<Animation> () ["Falling"].speed = 2;
			if (vida <= 0) {
				vida = 0;
				Destroy (gameObject);
			}
			if (vida > maxvida)
				vida = maxvida;
			// Ki going negative ends any transformation. Transformed drain at the end of Update
			// can push Ki below zero after the clamp.
			if (Ki < 0) {
				transformado = false;
				SSJform = 0;
				Ki = 0;
			}
			if (Ki == 0) {
				voando = false;
				GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
			}
			vel = GetComponent<Rigidbody> ().velocity;
			// dir is only read from input further down, so facing and dir1 follow the previous
			// frame's horizontal axis.
			if (dir > 0)
				dir1 = 1;
			if (dir < 0)
				dir1 = -1;

			if (dir == 0)
				dir1 = 0;
			if (dir1 > 0)
				transform.localScale = new Vector3 (1, 1, 1);
			if (dir1 < 0)
				transform.localScale = new Vector3 (-1, 1, 1);

			hit = new RaycastHit ();
			// This casts the same ray twice, once for each tag. A hit on anything not tagged
			// Ground or Rampa clears grounded and naRampa.
			if (Physics.Raycast (Downray.transform.position, Downray.transform.forward, out hit, raysize)) {
				if (hit.collider.tag == "Ground") {
					grounded = true;
					voando = false;
					naRampa = false;
				} else {
					grounded = false;
					naRampa = false;
				}
			} else {
				Debug.Log("saiu");
				grounded = false;
			}

			// Runs after the Ground cast. On a miss, this branch clears both flags again.
			if (Physics.Raycast (Downray.transform.position, Downray.transform.forward, out hit, raysize)) {
				if (hit.collider.tag == "Rampa") {
					grounded = true;
					voando = false;
					naRampa = true;

				}
			} else {
				Debug.Log("saiu");
				naRampa = false;
				grounded = false;
			}

		

			Debug.DrawRay (Downray.transform.position, Downray.transform.forward * raysize, Color.red);

			// Landing resets constraints, which also clears the Y freeze set for hovering flight.
			if (grounded == true) {
				GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
			}




			if (dir1 == -1)
				lastdir = dir1;

			if (dir1 == 1)
				lastdir = dir1;

			dir = CrossPlatformInputManager.GetAxis ("Horizontal");

			if (dir != 0)
				GetComponent<Animation> ().CrossFade ("Flying");

			// Sets horizontal speed directly and keeps y, unless a dash owns the velocity.
			if(dash == false)
				GetComponent<Rigidbody> ().velocity = new Vector3 (speed * dir1, GetComponent<Rigidbody> ().velocity.y, 0);

			if(GetComponent<Rigidbody>().velocity == Vector3.zero)
				GetComponent<Animation> ().CrossFade ("StopFlying");
			
			// Checked before the grounded jump that sets doubletaptimer, so the same press cannot
			// both jump and dash.
			if (CrossPlatformInputManager.GetButtonDown ("Jump") && doubletaptimer > 0 && Ki > 0 && voando == false) {
				StartCoroutine (Dash ());
				GetComponent<Animation> ().CrossFade ("Dash");
			}

			if (CrossPlatformInputManager.GetButtonDown ("Jump") && grounded == true) {//Jump
				doubletaptimer = doubletCooldown;
				GetComponent<Rigidbody> ().velocity = new Vector3 (speed * dir1, jumpforce, 0);
				GetComponent<Animation> ().CrossFade ("Jump");
			}
			// Extra gravity in the air. With fallingforce 30 at 60 fps, y speed drops by 0.5 per
			// frame.
			if (grounded == false && dash == false) {

				if (!(GetComponent<Rigidbody> ().velocity.y >= 0))
					GetComponent<Animation> ().CrossFade ("Falling");

				Vector3 fallVelocity = GetComponent<Rigidbody> ().velocity;
				fallVelocity.y = GetComponent<Rigidbody> ().velocity.y - Time.deltaTime * fallingforce;
				GetComponent<Rigidbody> ().velocity = fallVelocity;
			}
			// Caps downward speed at 17.
			if (GetComponent<Rigidbody> ().velocity.y < -17) {
				Vector3 limitVelocity = GetComponent<Rigidbody> ().velocity;
				limitVelocity.y = -17;
				GetComponent<Rigidbody> ().velocity = limitVelocity;
			}
			if (doubletaptimer > 0)
				doubletaptimer -= Time.deltaTime;

			// A dash lasts only as long as the double-tap window has left, because the window
			// reaching zero clears dash.
			if (doubletaptimer <= 0) {
				doubletaptimer = 0;
				dash = false;
			}
			// The dash moves purely horizontally. It shows only the dash aura of the current form.
			if (dash == true) {
				GetComponent<Rigidbody> ().velocity = new Vector3 (dashforce * lastdir, 0, 0);
				for (int i = 0; i < 4; i++) {
					if (i == SSJform) {
						auradash [i].active = true;
					}
				}
			}

			if (dash == false) {
				for(int i = 0; i < 4; i++)
					if (i == SSJform) {
						auradash [i].active = false;
					}
			}
			dirUp = CrossPlatformInputManager.GetAxis ("Vertical");

			// Pressing up in the air with any Ki starts flight.
			if (dirUp > 0 && grounded == false && voando == false && Ki > 0)
				voando = true;

			if (voando == true) {
				if(transformado == false)
					Ki -= Time.deltaTime * voandolowki;

				// An air dash needs Ki above 30, which covers the 30 that Dash subtracts.
				if (CrossPlatformInputManager.GetButtonDown ("Jump") && doubletaptimer > 0 && Ki > 30) {
					StartCoroutine (Dash ());
					GetComponent<Animation> ().CrossFade ("Dash");
				}			
				
				if (CrossPlatformInputManager.GetButtonDown ("Jump"))
					doubletaptimer = doubletCooldown;
				// With no vertical input, Y position is frozen so the character hovers.
				if (dirUp == 0) {
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				} else
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;

				if (dash == false)
					GetComponent<Rigidbody> ().velocity = new Vector3 (speed * dir1, speed * dirUp, 0);
			}


			if (CrossPlatformInputManager.GetAxis ("Horizontal") != 0) {


				if (dir1 != 0) {
					// Faces the velocity, then zeroes the quaternion's x and z components, leaving
					// only the y and w parts.
					transform.rotation = Quaternion.LookRotation (GetComponent<Rigidbody> ().velocity - transform.up);
					Quaternion rotationX = transform.rotation;
					rotationX.x = 0;
					transform.rotation = rotationX;
					Quaternion rotationZ = transform.rotation;
					rotationZ.z = 0;
					transform.rotation = rotationZ;
				}

		}

			// A tap starts Kiblast. After 0.3 s that coroutine fires only if kiblastCharge is
			// still under 0.3, so a longer hold skips it.
			if (CrossPlatformInputManager.GetButtonDown ("Magic") && atktimer == 0 && Ki > 0) {
				GetComponent<Animation> ().Stop ("StopFlying");
				GetComponent<Animation> ().Stop ("Flying");
				GetComponent<Animation> ().CrossFade ("EnergiShoot");
				atktimer = atkcooldown;
				StartCoroutine (Kiblast ());
			}
			if (CrossPlatformInputManager.GetButton ("Magic") && Ki > 0) {
				GetComponent<Animation> ().Stop ("StopFlying");
				GetComponent<Animation> ().Stop ("Flying");
				GetComponent<Animation> ().CrossFade ("EnergiShoot");
				kiblastCharge += Time.deltaTime;
				if (kiblastCharge > 0.2f)
					chargeKiBlast.active = true;
			}

			if (kiblastCharge > kiblastChargeMax)
				kiblastCharge = kiblastChargeMax;
			// Trace: release after 0.5 s with a cap above that. Kiblast starts and charge resets
			// to 0, so 0.3 s later its check passes and it fires for 20 Ki. The max-blast branch
			// is not gated on Ki.
			if (CrossPlatformInputManager.GetButtonUp ("Magic")) {
				if(Ki > 0) {
					GetComponent<Animation> ().CrossFade ("EnergiShoot");
					if (kiblastCharge > 0.3f && kiblastCharge < kiblastChargeMax)
						StartCoroutine (Kiblast ());
				}

				if (kiblastCharge == kiblastChargeMax) {
						StartCoroutine (KiblastMax ());
						chargeKiBlast.active = false;
				}
				kiblastCharge = 0;
				chargeKiBlast.active = false;
			}

			if (atktimer > 0)
				atktimer -= Time.deltaTime;
			if (atktimer < 0)
				atktimer = 0;

			if (Extimer > 0)
				Extimer -= Time.deltaTime;
			if (Extimer < 0)
				Extimer = 0;


			//Ataque
			if (CrossPlatformInputManager.GetButtonDown ("Attack") && nocombo == false) {
				combo += 1;
				if (voando == false) {
					Vector3 attackVelocity = GetComponent<Rigidbody> ().velocity;
					attackVelocity.y = -3;
					GetComponent<Rigidbody> ().velocity = attackVelocity;
				}
				if (combotime == 0 && combo == 1) {
					GetComponent<Animation> ().Play ("Attack1");
					StartCoroutine (atk ());
				}
				if (combotime > 0 && combotime < 0.5 && combo == 2) {
					GetComponent<Animation> ().Play ("Attack2");
					StartCoroutine (atk ());
				}
				if (combotime > 0 && combotime < 0.5 && combo == 3) {
					GetComponent<Animation> ().Play ("Attack3");
					StartCoroutine (atk ());
					// atk has already run up to its first yield inside StartCoroutine, so it saw
					// combo 3 before this reset.
					combo = 0;
				}
			}

			if (combotime > 0)
				combotime -= Time.deltaTime;

			// An expired window drops the combo back to the start.
			if (combotime < 0) {
				combotime = 0;
				combo = 0;
			}
			if (combo > 3)
				combo = 0;

			// Especial re-checks transformCharge after 0.3 s, so holding the button toward a
			// transformation cancels the attack.
			if (CrossPlatformInputManager.GetButtonDown ("Especial") && Extimer == 0 && Ki > 100) {
				Extimer = Excooldown;
				StartCoroutine (Especial ());
			}

			if (CrossPlatformInputManager.GetButton ("Especial")) {
				transformCharge += Time.deltaTime;
				if (transformCharge > 0.3f) {
					GetComponent<Animation> ().Play ("Charge");
					GetComponent<Animation> ().Stop ("StopFlying");
				}
			}
			if (transformCharge > 2)
				transformCharge = 2;


			// Form thresholds: Ki above 300 for form 1, above 400 for form 2, at least 500 for
			// form 3, each after a full 2 s hold.
			if (CrossPlatformInputManager.GetButtonUp ("Especial") && transformCharge == 2) {//Transformaçao
				Debug.Log ("adadad");
				if (Ki > 300 && SSJform == 0)
					StartCoroutine (TransformSSJ ());

				else if (Ki > 400 && SSJform == 1)
					StartCoroutine (TransformSSJ ());

				else if (Ki >= 500 && SSJform == 2)
					StartCoroutine (TransformSSJ ());

				transformCharge = 0;
			}

			// auras[0] is not set here. The charging block below drives it.
			if (SSJform == 0) {
				auras [1].active = false;
				auras [2].active = false;
				auras [3].active = false;
			}
			if (SSJform == 1) {
				auras [1].active = true;
				auras [2].active = false;
				auras [3].active = false;
			}
			if (SSJform == 2) {
				auras [1].active = false;
				auras [2].active = true;
				auras [3].active = false;
			}
			if (SSJform == 3) {
				auras [1].active = false;
				auras [2].active = false;
				auras [3].active = true;
			}



			if (CrossPlatformInputManager.GetButtonUp ("Especial"))
				transformCharge = 0;

		} 
			
		// Sits outside the controll block, so charging continues after it has cleared controll.
		// Only the untransformed character can charge.
		if (CrossPlatformInputManager.GetButton ("Attack") && transformado == false) {//Charge
			Kichargefunc += Time.deltaTime;
			if (Kichargefunc > 0.2f) {
				controll = false;
				istance = true;
				// The gain rate steps down as Ki rises: full speed below 300, a third up to 400, a
				// quarter above 400.
				if(Ki < 300)
					Ki += Time.deltaTime * kichargespeed;
				if(Ki >= 300 && Ki < 400)
					Ki += Time.deltaTime * kichargespeed /3;
				if(Ki >= 400 )
					Ki +=  Time.deltaTime * kichargespeed /4;
				GetComponent<Animation> ().Play ("Charge");
				GetComponent<Animation> ().Stop ("StopFlying");
				if(SSJform == 0)
				auras [0].active = true;
			}
		} else {
			auras [0].active = false;
		}

		if (CrossPlatformInputManager.GetButtonUp ("Attack")) {
			// Returns control only if a charge actually began, so a short tap leaves controll as
			// it was.
			if (Kichargefunc > 0.2f)
				controll = true;
			Kichargefunc = 0;
			istance = false;
		}
		
		
		// Clamped before the transformed drain below, so Ki can end the frame slightly negative.
		if (Ki > kimax)
			Ki = kimax;
		if (Ki < 0)
			Ki = 0;

		if (transformado == true) {
			if(SSJform == 1)
				Ki -= Time.deltaTime*15;
			if(SSJform == 2)
				Ki -= Time.deltaTime*12.5f;
			if(SSJform == 3)
				Ki -= Time.deltaTime*10;
		}
	}
	
	public void OnTriggerEnter (Collider coli) {

		// Triggers are ignored while controll is false, so hit stun and the dodge give
		// invulnerability.
		if (controll == true) {

			if (coli.gameObject.tag == "EnemyAtk") {
				StartCoroutine(Hit());
			}
			if (coli.gameObject.tag == "EnemyAtkMax") {
				StartCoroutine(Hitm());
			}
			if (coli.gameObject.tag == "EnemyAtkSimple") {
				StartCoroutine(Hits());
			}
			if (coli.gameObject.tag == "EnemyAtkSimpleMax") {
				StartCoroutine(Hitsm());
			}
			// Pickups are recognised by their instantiated clone names.
			if (coli.gameObject.name == "Heart(Clone)") {
				vida +=1;
				Destroy(coli.gameObject);
			}
			if (coli.gameObject.name == "Coin(Clone)") {
				coin++;
				Destroy(coli.gameObject);
				PlayerPrefs.SetInt("Coins", coin);
			}
		}
	}
	


	public IEnumerator Dash () {
		// Ki is paid at once. The dash flag follows 0.1 s later.
		if (transformado == false)
			Ki -= 30;
		yield return  new WaitForSeconds(0.1f);
		dash = true;
	}
	

	public IEnumerator atk () {
		// Opens the combo window. atkObj and comboexectim are indexed 1 to 3, so each needs at
		// least four entries.
		combotime = combotimec;
			if (combo == 1) {
				Instantiate (atkObj [combo], transform.position, transform.rotation);
				// Blocks further Attack presses until the hit's execution time passes.
				nocombo = true;

				yield return  new WaitForSeconds (comboexectim [1]);
				nocombo = false;
			}	
			if (combo == 2) {
				Instantiate (atkObj [combo], transform.position, transform.rotation);
				nocombo = true;

				yield return  new WaitForSeconds (comboexectim [2]);
				nocombo = false;
			}


			if (combo == 3) {
				Instantiate (atkObj [combo], transform.position, transform.rotation);
				nocombo = true;

				yield return  new WaitForSeconds (comboexectim [3]);
				nocombo = false;
			}

	}
	
	/// <summary>
	/// A hold that started this coroutine is skipped if charge reached 0.3. A reset to 0 by the
	/// release lets it fire.
	/// </summary>
	public IEnumerator Kiblast () {
		yield return  new WaitForSeconds(0.3f);
		if(kiblastCharge < 0.3f) {
			if(transformado == false)
				Ki -= 20;
			Instantiate(kiblastObj, target.transform.position, target.transform.rotation);
			kiblastCharge = 0;
		}
	}
	
	public IEnumerator KiblastMax() {
		// Ki is paid before the 0.3 s delay, and the blast spawns at target afterwards.
		if(transformado == false)
			Ki -= 30;		
		yield return  new WaitForSeconds(0.3f);
		
		Instantiate(kiblastMaxObj, target.transform.position, target.transform.rotation);
	}

	public IEnumerator Especial() {
		yield return  new WaitForSeconds(0.3f);


		if (transformCharge < 0.3f) {
			GetComponent<Animation>() ["TornadoFlare"].speed = 2;
			GetComponent<Animation> ().Play ("TornadoFlare");
			yield return  new WaitForSeconds(0.3f);
			// Subtracts 100 Ki even when transformed, unlike the other attacks.
			Ki -= 100;
			Instantiate (EspecialObj, target.transform.position, target.transform.rotation);
			yield return  new WaitForSeconds(0.5f);

		}
	}
	
	public IEnumerator TransformSSJ() {
		transformado = true;
		// Each call raises the form by one. Update's Ki thresholds keep this to three steps from
		// form 0.
		SSJform += 1;
		Instantiate (transformedEffect, transform.position, transform.rotation);
		// rotki is shown for one second as the transformation effect.
		rotki.active = true;
		yield return new WaitForSeconds(1);
		rotki.active = false;
	}
	
	public IEnumerator Hit() {
		// A light hit costs 1 life and removes control for 0.3 s.
		controll = false;
		vida -= 1;
		yield return new WaitForSeconds(0.3f);
		controll = true;
	}
	/// <summary>
	/// Same stun as Hit for half the damage.
	/// </summary>
	public IEnumerator Hits() {
		controll = false;
		vida -= 0.5f;
		yield return new WaitForSeconds(0.3f);
		controll = true;
	}
	public IEnumerator Hitsm() {
		// Heavy hits play HitImpact at double speed and stun for 1.5 s.
		GetComponent<Animation> ().Play ("HitImpact");
		GetComponent<Animation> () ["HitImpact"].speed = 2;
		controll = false;
		vida -= 0.5f;
		yield return new WaitForSeconds(1.5f);
		controll = true;
	}
	public IEnumerator Hitm() {
		GetComponent<Animation> ().Play ("HitImpact");
		GetComponent<Animation> () ["HitImpact"].speed = 2;
		controll = false;
		vida -= 1;
		yield return new WaitForSeconds(1.5f);
		controll = true;
	}
	
	public IEnumerator istan () {
		// Costs 30 Ki whether or not the character is transformed. Update clamps any negative
		// result.
		Ki -= 30;
		// For 0.2 s the body is on layer 15 and pushed at 100 units/s along lastdir.
		gameObject.layer = 15;
		GetComponent<Rigidbody> ().velocity = new Vector3 ( 100 * lastdir, 0 , 0);
		GetComponent<invisibilidadecontrol> ().invisi ();
		yield return new WaitForSeconds (0.2f);
		gameObject.layer = layer1;
		GetComponent<invisibilidadecontrol>().invisii();
		controll = true;
		istance = false;
	}
	



}
