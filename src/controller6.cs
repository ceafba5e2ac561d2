/*
 * Drives a Unity player character from cross-platform input: running, jumping, a double-tap Jump
 * dash, Ki-fuelled flight, a three-hit melee combo, tap or charged Ki blasts, a special attack,
 * staged SSJform changes, and vida loss from enemy trigger hits. Update runs movement and attacks
 * only while controll is true, but the Ki-charge block and the final Ki clamp run every frame, and
 * holding Ki clears controll itself. Timed effects run as coroutines that share fields with
 * Update, such as Ki, dash, nocombo, combotime, kiblastCharge and transformCharge, while Update
 * counts the timers down.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class controller6 : MonoBehaviour
{
	public int vida;

	public float Ki;
	public int SSJform;
	public float [] barsofki; 
	public float transformCharge;

	public float kichargespeed;
	public float kimax;
	/// <summary>
	/// Index 0 shows while Ki is charged in SSJform 0, and indexes 1 to 3 match SSJform 1 to 3, so
	/// at least four entries are needed.
	/// </summary>
	public GameObject[] auras;
	public GameObject rotki;

	public bool controll;
	//Horizontal Movement
	public int speed;

	//Vertical Movement
	public int jumpforce;

	//Rotation
	public int rotspeed;

	// Direction & Clip
	public float dir;
	public int dir1;
	public float dirUp;
	/// <summary>
	/// Keeps the last nonzero dir1, so a dash started while standing still still has a direction.
	/// </summary>
	public int lastdir;
	public GameObject Downray;
	public float raysize;
	public bool grounded;
	public bool naRampa;

	//Dash
	public float doubletaptimer;
	/// <summary>
	/// Length in seconds of the window after a Jump press in which a second press dashes; the dash
	/// also ends when this window runs out.
	/// </summary>
	public float doubletCooldown;
	public int dashforce;
	public bool dash;
	public GameObject auradash;

	//Voar
	public bool voando;
	public float voandolowki;
	//ATK
	public float atktimer;
	public float atkcooldown;
	public float kiblastCharge;
	public float kiblastChargeMax;
	public GameObject kiblastObj;	
	public GameObject kiblastMaxObj;
	public GameObject chargeKiBlast;
    public GameObject EspecialObj;
	public GameObject especialui;
	//Combo
	public GameObject [] atkObj;
	public int combo;
	public float combotime;
	public float combotimec;
	public bool nocombo;
	public float [] comboexectim;

	public GameObject target;

	public Vector3 vel;
	/// <summary>
	/// Higher Animation layers override lower ones when clips blend, so Dash_008 (layer 8) wins
	/// over every other clip set here.
	/// </summary>
	public void  Start (){
		auradash.active = false;
		GetComponent<Animation>()["Dash_001"].layer = 1;
		GetComponent<Animation>()["Dash"].layer = 2;
		GetComponent<Animation>()["Dash_004"].layer = 3;
		GetComponent<Animation>()["Dash_005"].layer = 3;
		GetComponent<Animation>()["Dash_007"].layer = 4;
		GetComponent<Animation>()["Dash_008"].layer = 8;
		GetComponent<Animation>()["Dash_009"].layer = 4;
		GetComponent<Animation>()["Dash_010"].layer = 5;
		GetComponent<Animation>()["Dash_011"].layer = 6;

		controll = true;
	}

	public void Update (){

		if (controll) {

			RaycastHit hit;


			// On a ramp, y velocity drops by 2 more each frame to hold the body down against the
			// slope.
			if (naRampa) {
				Vector3 v = GetComponent<Rigidbody> ().velocity;
				v.y = GetComponent<Rigidbody> ().velocity.y - 2f;
				GetComponent<Rigidbody> ().velocity = v;
			}



			GetComponent<Animation> ()["Dash_007"].speed = 2f;

			// Each enemy hit takes one vida, and the object is destroyed on the first controlled
			// frame where vida is 0 or less.
			if (vida <= 0) {
				vida = 0;
				Destroy (gameObject);
			}
			if (!(Ki >= 0)) {
				Ki = 0;
			} 




			if (Ki == 0) {

				voando = false;
				GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
			}


			vel = GetComponent<Rigidbody> ().velocity;
			// dir still holds the Horizontal value read further down in the previous frame, so
			// dir1 and facing lag input by one frame.
			if (!(dir <= 0))
				dir1 = 1;
			if (!(dir >= 0))
				dir1 = -1;
			if (dir == 0)
				dir1 = 0;
			if (dir1 > 0)
				transform.localScale = new Vector3 (1f, 1f, 1f);
			if (dir1 < 0)
				transform.localScale = new Vector3 (-1f, 1f, 1f);
			hit = new RaycastHit ();
			// Two casts run because the first only sets grounded for "Ground" (and clears it and
			// naRampa on any other hit). The second sets both for "Rampa", and clears both when
			// nothing is hit.
			if (Physics.Raycast (Downray.transform.position, Downray.transform.forward, out hit, raysize)) {

				if (hit.collider.tag == ("Ground")) {
					grounded = true;
					voando = false;
					naRampa = false;
				} else {
					grounded = false;
					naRampa = false;
				}

			} else {
				Debug.Log ("saiu");
				grounded = false;
			}





			if (Physics.Raycast (Downray.transform.position, Downray.transform.forward, out hit, raysize)) {

				if (hit.collider.tag == ("Rampa")) {
					grounded = true;
					voando = false;
					naRampa = true;
				}

			} else {
				Debug.Log ("saiu");
				naRampa = false;
				grounded = false;
			}
			Debug.DrawRay (Downray.transform.position, Downray.transform.forward * raysize, Color.red);
			if (grounded)
				GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;






			if (dir1 == -1)
				lastdir = dir1;
			if (dir1 == 1)
				lastdir = dir1;
			dir = CrossPlatformInputManager.GetAxis ("Horizontal");
			if (dir != 0)
				GetComponent<Animation> ().CrossFade ("Dash");
			// While dashing, the horizontal run velocity is not written, so the dash velocity set
			// later in the frame stands.
			if (!dash)
				GetComponent<Rigidbody> ().velocity = new Vector3 (speed * dir1, GetComponent<Rigidbody> ().velocity.y, 0);
			if (GetComponent<Rigidbody> ().velocity == Vector3.zero)
				GetComponent<Animation> ().CrossFade ("Dash_001");
			// This check runs before the grounded jump below sets doubletaptimer, so the first
			// press only starts the window and a second press inside it dashes for 30 Ki.
			if (CrossPlatformInputManager.GetButtonDown ("Jump") && !(doubletaptimer <= 0) && !(Ki <= 0) && !voando) {
				StartCoroutine (Dash ());
				GetComponent<Animation> ().CrossFade ("Dash_004");
			}
			if (CrossPlatformInputManager.GetButtonDown ("Jump") && grounded) {
				doubletaptimer = doubletCooldown;
				GetComponent<Rigidbody> ().velocity = (new Vector3 (speed * dir1, jumpforce, 0));
				GetComponent<Animation> ().CrossFade ("Dash_002");
			}
			// Falling speed grows 5% per frame while airborne and not dashing, e.g. -10 becomes
			// -10.5, up to the -13 cap just below.
			if (!grounded)
				if (!(GetComponent<Rigidbody> ().velocity.y >= 0))
					if (!dash) {
						GetComponent<Animation> ().CrossFade ("Dash_003");
						Vector3 v = GetComponent<Rigidbody> ().velocity;
						v.y = GetComponent<Rigidbody> ().velocity.y * 1.05f;
						GetComponent<Rigidbody> ().velocity = v;

					}



			if (!(GetComponent<Rigidbody> ().velocity.y >= -13)) {
				Vector3 v = GetComponent<Rigidbody> ().velocity;
				v.y = -13;
				GetComponent<Rigidbody> ().velocity = v;
			}
			if (!(doubletaptimer <= 0))
				doubletaptimer -= Time.deltaTime;
			// When the window reaches zero the dash stops, so a dash lasts for whatever remains of
			// doubletaptimer once its 0.1 s delay ends.
			if (!(doubletaptimer > 0)) {
				doubletaptimer = 0;
				dash = false;
			}
			if (dash) {
				GetComponent<Rigidbody> ().velocity = new Vector3 (dashforce * lastdir, (0), 0);
				auradash.active = true;
			}
			if (!dash)
				auradash.active = false;
			dirUp = CrossPlatformInputManager.GetAxis ("Vertical");
			// Up input in the air with Ki left starts flight, which drains Ki at voandolowki per
			// second until Ki hits 0, ending flight above.
			if (!(dirUp <= 0) && !grounded && !voando && !(Ki <= 0))
				voando = true;
			if (voando) {
				Ki-=Time.deltaTime*voandolowki;
				if (!(GetComponent<Rigidbody> ().velocity.y <= 0))
					GetComponent<Animation> ().CrossFade ("Dash_006");
				if (CrossPlatformInputManager.GetButtonDown ("Jump") && !(doubletaptimer <= 0) && !(Ki <= 30)) {
					StartCoroutine (Dash ());
					GetComponent<Animation> ().CrossFade ("Dash_004");
				}
				if (CrossPlatformInputManager.GetButtonDown ("Jump"))
					doubletaptimer = doubletCooldown;
				// With no vertical input, Y and Z positions freeze so the character hovers;
				// landing resets constraints to FreezeRotation only.
				if (dirUp == 0)
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
				else
					GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;

				if (!dash)
					GetComponent<Rigidbody> ().velocity = new Vector3 (speed * dir1, speed * dirUp, 0);

			}

			if (CrossPlatformInputManager.GetAxis ("Horizontal") != (0)) {
				// Faces along velocity minus up, then zeroes the x and z quaternion components,
				// leaving only y and w.
				transform.rotation = Quaternion.LookRotation (GetComponent<Rigidbody> ().velocity - transform.up);

				Quaternion rot = transform.rotation;
				rot.x = 0;
				transform.rotation = rot;

				Quaternion rot2 = transform.rotation;
				rot2.z = 0;
				transform.rotation = rot2;

			}
			// A press starts a Kiblast that fires after 0.3 s only if kiblastCharge is then below
			// 0.3; a quick tap passes this because release resets the charge to 0.
			if (CrossPlatformInputManager.GetButtonDown ("Magic") && atktimer == 0 && !(Ki <= 0)) {
				GetComponent<Animation> ().Stop ("Dash_001");
				GetComponent<Animation> ().Stop ("Dash");
				GetComponent<Animation> ().CrossFade ("Dash_005");

				atktimer = atkcooldown;

				StartCoroutine (Kiblast ());
			}
			if (CrossPlatformInputManager.GetButton ("Magic") && !(Ki <= 0)) {

				GetComponent<Animation> ().Stop ("Dash_001");
				GetComponent<Animation> ().Stop ("Dash");
				GetComponent<Animation> ().CrossFade ("Dash_005");
				kiblastCharge += Time.deltaTime;
				chargeKiBlast.active = true;
			}
			// The clamp makes the equality test on release exact, e.g. with max 2, holding 3 s
			// leaves the charge at exactly 2 and fires KiblastMax.
			if (!(kiblastCharge <= kiblastChargeMax))
				kiblastCharge = kiblastChargeMax;

			// A release with charge above 0.3 and below max starts another Kiblast; since the
			// charge is zeroed just below, that blast passes its check and fires.
			if (CrossPlatformInputManager.GetButtonUp ("Magic")) {
				if (!(Ki <= 0)) {
					GetComponent<Animation> ().CrossFade ("Dash_005");
					if (!(kiblastCharge <= 0.3f))
					if (!(kiblastCharge >= kiblastChargeMax))
						StartCoroutine (Kiblast ());
				}
				if (kiblastCharge == kiblastChargeMax) {
					StartCoroutine (KiblastMax ());
					chargeKiBlast.active = false;
				}
				kiblastCharge = 0;
			
				chargeKiBlast.active = false;
			}
			if (!(atktimer <= 0))
				atktimer -= Time.deltaTime;
			if (!(atktimer >= 0))
				atktimer = 0;

			// combo counts every press not blocked by nocombo. Hit 1 needs combotime at 0, while
			// hits 2 and 3 need it above 0 and below 0.5. For example, with combotimec 1 the next
			// hit must come 0.5 to 1 s after the last one.
			if (CrossPlatformInputManager.GetButtonDown ("Attack") && !nocombo) {
				combo++;
				if (combotime == 0) if (combo == 1) {
					GetComponent<Animation> ().Play ("Dash_009");
					StartCoroutine (atk ());
				}
				if (!(combotime <= 0)) if (!(combotime >= 0.5f))
					if (combo == 2) {
						GetComponent<Animation> ().Play ("Dash_010");
							
						StartCoroutine (atk ());
					}
			
				if (!(combotime <= 0)) if (!(combotime >= 0.5f))
					if (combo == 3) {
						GetComponent<Animation> ().Play ("Dash_011");
						StartCoroutine (atk ());
						// atk runs up to its first yield inside StartCoroutine, so it spawns
						// atkObj[3] before combo resets here.
						combo = 0;
					}
			}
			if (!(combotime <= 0))
				combotime -= Time.deltaTime;
			if (!(combotime >= 0)) {
				combotime = 0;
				combo = 0;
			}
			if (combo > 3)
				combo = 0;
			// Like Kiblast, Especial fires only if transformCharge is below 0.3 once its 0.3 s
			// delay ends, so a long hold meant to transform does not fire it.
			if (CrossPlatformInputManager.GetButtonDown ("Especial") && atktimer == 0 && !(Ki <= 30)) {
				GetComponent<Animation> ().Play ("Dash_005");
				atktimer = atkcooldown;
				StartCoroutine (Especial ());
			}

			if (CrossPlatformInputManager.GetButton ("Especial")) 
				transformCharge+= Time.deltaTime; 
			if (!(transformCharge <= 2))
				transformCharge = 2;


			if (CrossPlatformInputManager.GetButtonUp ("Especial") && transformCharge == 2) {
			Debug.Log("adadad");
				// The else branches bind to the nearest if, so every stage needs Ki above 300:
				// form 0 moves up, form 1 needs Ki above 400, and form 2 needs at least 500.
				if (!(Ki <= 300))
				if(SSJform==0)
					StartCoroutine(TransformSSJ());


				else if (!(Ki <= 400))
				if(SSJform==1)
					StartCoroutine(TransformSSJ());


				else if (!(Ki < 500))
					if(SSJform==2)
					StartCoroutine(TransformSSJ());


				transformCharge = 0;
						
			}

			if (SSJform == 0) {
				auras [1].active = false;
				auras [2].active = false;
				auras [3].active = false;
			}if (SSJform == 1) {
				auras [1].active = true;
				auras [2].active = false;
				auras [3].active = false;
			}if (SSJform == 2) {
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
			// This block runs outside the controll check. Holding Ki clears controll, which
			// freezes movement and attacks and blocks hit triggers, and releasing Ki restores it.
			if (CrossPlatformInputManager.GetButton ("Ki")) 
		{
			controll = false;
			// Charging slows by stage: full rate below 300, a third from 300 to 400, a quarter
			// from 400. The 300 band uses one branch, then the next, within one frame.
			if (!(Ki >= 300))
				Ki += Time.deltaTime * kichargespeed;

				if (!(Ki<300))if (!(Ki >= 400))
					Ki += Time.deltaTime * kichargespeed / 3;

			// Past 400 the quarter rate adds on top of any third-rate step in the same frame.
			if (!(Ki<400))
			Ki += Time.deltaTime * kichargespeed / 4;
			GetComponent<Animation> ().Play ("Dash_012");
			GetComponent<Animation> ().Stop ("Dash_001");

			if (SSJform == 0)
				auras [0].active = true;
		} else {
			auras [0].active = false;
		}
			if (CrossPlatformInputManager.GetButtonUp ("Ki"))
				controll = true;

		// Flight drain and the costs taken in coroutines can push Ki below 0, so it is clamped to
		// 0 to kimax every frame.
		if (!(Ki <= kimax)) 
			Ki = kimax;
		if (!(Ki >= 0)) {
				Ki = 0;
			} 
	}
	public void OnTriggerEnter (Collider coli) {
		// Hits that land while controll is false, including during a hit stun or while charging
		// Ki, do nothing.
		if (controll) {
			if (coli.gameObject.tag == ("EnemyAtk"))
				StartCoroutine (Hit ());
			if (coli.gameObject.tag == ("EnemyAtkMax"))
				StartCoroutine (Hitm ());
		}

	}

	IEnumerator Dash () {
		// The 30 Ki is taken at once, but dash only turns on after 0.1 s.
		Ki -= 30;
		yield return new WaitForSeconds (0.1f);
		dash = true;
	}

	IEnumerator atk () {
		// Restarting combotime opens the window for the next hit. nocombo then blocks new presses
		// for comboexectim[combo] seconds, so both atkObj and comboexectim need at least four
		// entries.
		combotime = combotimec;
		if (combo == 1) {
			Instantiate (atkObj [combo], transform.position, transform.rotation);
			nocombo = true;
			yield  return new WaitForSeconds (comboexectim [1]);
			nocombo = false; 
		}
		if (combo == 2) {
			Instantiate (atkObj [combo], transform.position, transform.rotation);
			nocombo = true;
			yield  return new WaitForSeconds (comboexectim [2]);
			nocombo = false; 
		}
		if (combo == 3) {
			Instantiate (atkObj [combo], transform.position, transform.rotation);
			nocombo = true;
			yield  return new WaitForSeconds (comboexectim [3]);
			nocombo = false; 
		}
	}

	IEnumerator Kiblast () {

		yield return new WaitForSeconds (0.3f);
		// Blasts spawn at target's position and rotation, not at the character.
		if (!(kiblastCharge >= 0.3f)) {
			Ki -= 10;
		

			Instantiate (kiblastObj, target.transform.position, target.transform.rotation);
			kiblastCharge = 0;
		}
	}

	IEnumerator KiblastMax () {
		Ki -= 10;
		yield return new WaitForSeconds (0.3f);


		Instantiate (kiblastMaxObj, target.transform.position, target.transform.rotation);

	}

	IEnumerator Especial () {

		yield return new WaitForSeconds (0.3f);
		if (!(transformCharge >= 0.3f)) {
			especialui.active = true;
			
			Ki -= 30;
		


			Instantiate (EspecialObj, target.transform.position, target.transform.rotation);
			yield return new WaitForSeconds(0.5f);
			especialui.active = false;
		}
	}

	/// <summary>
	/// Each call moves SSJform up one stage and shows rotki for one second.
	/// </summary>
	IEnumerator TransformSSJ(){
		SSJform++;
		rotki.active = true;

		yield return new WaitForSeconds (1);
		rotki.active = false;

	}

	IEnumerator Hit () {
		// Control returns after 0.3 s here and after 1 s in Hitm, which also plays Dash_008 at
		// double speed.
		controll=false;
		vida--;
		yield return new WaitForSeconds (0.3f);
		controll=true;
	}

	IEnumerator Hitm () {
		GetComponent<Animation> ().Play ("Dash_008");
		GetComponent<Animation> ()["Dash_008"].speed = 2f;
		controll = false;
		vida -= 1;
		yield return new WaitForSeconds (1);
		controll = true;
	}
}
