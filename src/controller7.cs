/*
 * Drives a side-scrolling character on a Rigidbody from cross-platform input each frame. It
 * handles ground and ramp detection by a downward ray, running, jumping, a double-tap dash, flight
 * that drains Ki, ki blasts, a three-step melee combo, a special shot and stepwise SSJform
 * changes. Update gates nearly everything on controll, which is cleared while charging Ki, in
 * stance mode and during hit coroutines, and set back when those end. Coroutines carry the timed
 * parts and share Ki, dash, combo, nocombo and the charge fields with Update. Start must run first
 * to set animation layers and cache the layer istan restores.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class controller7 : MonoBehaviour {
	//movimento personagem
	public int vida;
	public float Ki;
	public int SSJform;
	public float[] barsofki;
	public float transformCharge;
	public float kichargespeed;
	public float kimax;
	public GameObject[] auras;
	public GameObject rotki;
	public bool controll;
	public int speed;
	public int jumpforce;
	public int rotspeed;
	public float dir;
	public int dir1;
	public float dirUp; 
	public int lastdir;
	//raycast 
	public GameObject Downray;
	public float raysize;
	public bool grounded;
	public bool naRampa;
	public float doubletaptimer;
	public float doubletCooldown;
	public int dashforce;
	public bool dash;
	public GameObject auradash;
	//voar 
	public bool voando;
	public float voandolowki;
	//atk movimentação
	public float atktimer;
	public float atkcooldown;
	public float kiblastCharge;
	public float kiblastChargeMax;
	public GameObject kiblastObj;
	public GameObject kiblastMaxObj;
	public GameObject chargeKiBlast;
	public GameObject EspecialObj;
	public GameObject especialui;
	public GameObject[] atkObj;
	public int combo;
	public float combotime;
	public float combotimec;
	public bool nocombo;
	public float[] comboexectim;
	public bool istance;
	public GameObject target; 
	public Vector3 vel;
	public int layer1;


	public void Start () {
		// Cached so istan can put the object back on its own layer when the dodge ends.
		layer1 = gameObject.layer;
		auradash.active = false;
		// Clips on higher layers take precedence over lower ones, so attack clips and Dash_008
		// (layer 8) play over the idle and run clips.
		GetComponent<Animation>()["Dash_001"].layer = 1;
		GetComponent<Animation>()["Dash"].layer = 2;
		GetComponent<Animation>()["Dash_004"].layer = 3;
		GetComponent<Animation>()["Dash_005"].layer = 3;
		GetComponent<Animation>()["Dash_007"].layer = 4;
		GetComponent<Animation>()["Dash_008"].layer = 8;
		GetComponent<Animation>()["Dash_009"].layer = 4;
		GetComponent<Animation>()["Dash_010"].layer = 5;
		GetComponent<Animation>()["Dash_011"].layer = 6;
		// Without this, Update would skip all movement and attack handling until Ki is released or
		// a hit coroutine finishes.
		controll = true;
	}
	
	// Update is called once per frame
	public void Update () {
		// Stance is entered once per press and clears controll, so movement stops until the
		// horizontal axis starts istan, which sets controll back.
		if (CrossPlatformInputManager.GetButtonDown("Istance"))
		{
			if (!istance)
			{
				controll = false;
				istance = true;
			}
			
		}

		float hz = CrossPlatformInputManager.GetAxis("Horizontal");
		if (hz != 0 && istance)
		{
			// istance is cleared at once, so holding the axis in stance mode starts one istan
			// (one dodge, 30 Ki).
			istance = false;
			StartCoroutine(istan());
		}

		if (controll)
		{
			if (naRampa)
			{
				// While naRampa holds, 2 more is taken off vertical velocity every frame, on top
				// of gravity.
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = GetComponent<Rigidbody>().velocity.y - 2;
				GetComponent<Rigidbody>().velocity = velocity;

			}
			GetComponent<Animation>()["Dash_007"].speed = 2;
			// This check only runs while controll is true, so a hit taken during Hit's 0.3 s
			// lockout is acted on once control returns.
			if (vida <= 0)
			{
				vida = 0;
				Destroy (gameObject);
			}
			if (Ki < 0)
			{
				Ki = 0;
			}
			// Ki at exactly 0 ends flight and lifts any position freeze flight set, leaving only
			// rotation frozen.
			if (Ki == 0)
			{
				voando = false;
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			}
			//vel speed
			vel = GetComponent<Rigidbody>().velocity;
			
			// lado 
			if (dir > 0)
			{
				// dir still holds last frame's axis here, because it is read from input further
				// down, so dir1 and the facing scale lag input by one frame.
				dir1 = 1;
			}
			if (dir < 0)
			{
				dir1 = -1;
			}
			if (dir == 0)
			{
				dir1 = 0;
			}
			if (dir1 > 0)
			{
				transform.localScale = new Vector3( 1,1,1);
			}
			if (dir1 < 0)
			{
				transform.localScale = new Vector3( -1,1,1);
			}
			
			//raycast 
			RaycastHit hit = new RaycastHit();
			// A "Ground" hit ends flight; a hit on anything else clears grounded and naRampa; a
			// miss clears grounded.
			if (Physics.Raycast(Downray.transform.position,Downray.transform.forward,out hit, raysize))
			{
				
				if (hit.collider.tag == "Ground")
				{
					grounded = true;
					voando = false;
					naRampa = false;
				}
				else
				{
					grounded = false;
					naRampa = false;
				}
				
			}
			else{Debug.Log("saiu");
				grounded = false;}
			// Same ray cast again; a miss here also clears grounded, and a hit on "Rampa" sets
			// grounded and naRampa after the first cast cleared them.
			if (Physics.Raycast(Downray.transform.position,Downray.transform.forward,out hit, raysize))
			{
				
				if (hit.collider.tag == "Rampa")
				{
					grounded = true;
					voando = false;
					naRampa = true;
				}
				
			}
			else{Debug.Log("saiu");
				naRampa = false;
				grounded = false;}
			Debug.DrawRay (Downray.transform.position, Downray.transform.forward*raysize, Color.red);
			//chao
			if (grounded)
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			}
			//lastdir
			if (dir1 == -1)
			{
				// lastdir keeps the last nonzero facing, so dashes and the istan dodge go that way
				// even when standing still.
				lastdir = dir1;
			}
			if (dir1 == 1)
			{
				lastdir = dir1;
			}
			
			

			//play de movimento basico
			dir = CrossPlatformInputManager.GetAxis("Horizontal");
			if (dir != 0)
			{
				GetComponent<Animation>().CrossFade("Dash");
			}
			//move do personagem
			if (!dash)
			{
				// Only the sign of the axis is used, so any nonzero input gives full speed;
				// vertical velocity is kept so jumps and gravity carry through.
				GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1,GetComponent<Rigidbody>().velocity.y ,0); 
			}
			//idle
			if (GetComponent<Rigidbody>().velocity == Vector3.zero ){GetComponent<Animation>().CrossFade("Dash_001");}
			//dash;
			if (CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 0 && !voando)
			{
				// A second Jump press while the timer from the first is still above 0 starts Dash,
				// and this runs before the grounded jump below resets the timer. Example:
				// doubletCooldown 0.3, second press 0.2 s later, timer about 0.1, so the dash
				// starts.
				StartCoroutine(Dash());
				GetComponent<Animation>().CrossFade("Dash_004");
			}
			if (CrossPlatformInputManager.GetButtonDown("Jump") && grounded)
			{
				// Every grounded jump opens the double-tap window and launches at jumpforce while
				// keeping run speed.
				doubletaptimer = doubletCooldown;
				GetComponent<Rigidbody>().velocity = new Vector3((float)speed*dir1,jumpforce,0);
				GetComponent<Animation>().CrossFade("Dash_002");
			}
			//falilin
			if (!grounded)
			if ( GetComponent<Rigidbody>().velocity.y < 0 && !dash)
			{
				// Falling speed grows 5% per frame: -10 becomes -10.5, then -11.025, until the cap
				// below holds it at -13.
				GetComponent<Animation>().CrossFade("Dash_003");
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = GetComponent<Rigidbody>().velocity.y * 1.05f;
				GetComponent<Rigidbody>().velocity = velocity;
			}
			if (GetComponent<Rigidbody>().velocity.y < -13)
			{
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = -13;
				GetComponent<Rigidbody>().velocity = velocity;
			}
			//diminuir tick do double tap
			if (doubletaptimer > 0)
			{
				doubletaptimer -= Time.deltaTime;
			}
			if (doubletaptimer <= 0)
			{
				// dash is cleared when the window runs out, so a dash lasts only for what is left
				// of doubletaptimer after Dash's 0.1 s wait.
				doubletaptimer = 0;
				dash = false;
			}
			if (dash)
			{
				// The vertical part is zero, so the dash moves flat.
				GetComponent<Rigidbody>().velocity = new Vector3((float)dashforce*lastdir,0,0);
				auradash.active = true;
			}
			if (!dash)
			{
				auradash.active = false;
			}
			//voar

			dirUp = CrossPlatformInputManager.GetAxis("Vertical");
			// Flight needs up input while airborne with Ki left. It then drains voandolowki Ki per
			// second until Ki reaches 0 or the ground ray ends it.
			if (dirUp > 0 && !grounded && !voando && Ki > 0)
			{
				voando = true;
			}
			if (voando)
			{
				Ki -= Time.deltaTime * voandolowki;
				if (GetComponent<Rigidbody>().velocity.y > 0)
				{
					GetComponent<Animation>().CrossFade("Dash_006");
				}
				// In flight a dash needs more than 30 Ki; on foot any Ki above 0 is enough.
				if (CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 30)
				{
					StartCoroutine(Dash());
					GetComponent<Animation>().CrossFade("Dash_004");
				}
				
				if (CrossPlatformInputManager.GetButtonDown("Jump"))
				{
					doubletaptimer = doubletCooldown;
				}
				
				//voling
				if (dirUp == 0 )
				{
					// With no vertical input the Y position is frozen so the character hovers; any
					// vertical input releases it.
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
				else
				{GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;}
				if (!dash)
				{
					GetComponent<Rigidbody>().velocity = new Vector3((float)speed * dir1,speed * dirUp,0);
				}
			}
			//fixa o lookrotation dele para ficar estatico no eixo x, para não tomar uma rasteira em primeira pessoa
			if (CrossPlatformInputManager.GetAxis("Horizontal") != 0)
			{
				// Facing is taken from velocity minus up, then the x and z quaternion parts are
				// zeroed so only the y and w parts remain.
				transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
				Quaternion rotx = transform.rotation;
				rotx.x = 0;
				transform.rotation = rotx;
				Quaternion rotz = transform.rotation;
				rotz.z = 0;
				transform.rotation = rotz;
			}
			
			//Atk kiblast carregado
			if (CrossPlatformInputManager.GetButtonDown("Magic") && atktimer == 0  && Ki > 0)
			{
				// A press starts Kiblast and the atkcooldown, and holding adds charge each frame,
				// showing chargeKiBlast past 0.2 s.
				GetComponent<Animation>().Stop("Dash_001");
				GetComponent<Animation>().Stop("Dash");
				GetComponent<Animation>().CrossFade("Dash_005");
				atktimer = atkcooldown;
				StartCoroutine(Kiblast());

			}
			if (CrossPlatformInputManager.GetButton("Magic")  && Ki > 0)
			{
				GetComponent<Animation>().Stop("Dash_001");
				GetComponent<Animation>().Stop("Dash");
				GetComponent<Animation>().CrossFade("Dash_005");
				kiblastCharge += Time.deltaTime;
				if (kiblastCharge > 0.2f)
				{
					chargeKiBlast.active = true;
				}
			}
			if (kiblastCharge > kiblastChargeMax)
			{
				kiblastCharge = kiblastChargeMax;
			}
			if (CrossPlatformInputManager.GetButtonUp("Magic"))
			{
				if (Ki > 0 )
				{
					GetComponent<Animation>().CrossFade("Dash_005");
					if (kiblastCharge > 0.3f && kiblastCharge < kiblastChargeMax)
					{StartCoroutine(Kiblast());}

				}
				// Equality with the clamped max selects KiblastMax, and this happens whatever Ki
				// is.
				if (kiblastCharge == kiblastChargeMax)
				{
					StartCoroutine(KiblastMax());
					chargeKiBlast.active = false;
				}
				kiblastCharge = 0;
				chargeKiBlast.active = false;
			}
			//cooldown das atks
			if (atktimer > 0)
			{
				atktimer -= Time.deltaTime;
			}
			if (atktimer < 0)
			{
				atktimer = 0;
			}
			//Atk kintsugi 
			if (CrossPlatformInputManager.GetButtonDown("Attack"))
			{
				// Each accepted press raises combo. Step 1 needs combotime at 0. Steps 2 and 3
				// need less than 0.5 s left in the window atk opens. Example: combotimec 1 means
				// the next press must fall between 0.5 s and 1 s after the last. nocombo blocks
				// presses while a step's comboexectim runs.
				if (!nocombo)
				{
					combo ++;
					if (combotime == 0)
					{
						if (combo == 1)
						{
							GetComponent<Animation>().Play("Dash_009");
							StartCoroutine(atk());
						}
						
					}
					if (combotime > 0 && combotime < 0.5f)
					{
						if (combo == 2)
						{
							GetComponent<Animation>().Play("Dash_010");
							StartCoroutine(atk());
						}
						
					}
					if (combotime > 0 && combotime < 0.5f)
					{
						if (combo == 3)
						{
							GetComponent<Animation>().Play("Dash_011");
							StartCoroutine(atk());
							// atk has already read combo == 3 before this reset, because a
							// coroutine runs synchronously up to its first yield.
							combo = 0; 
						}
						
					}
							
				}
			}
			//cooldown combo
			if (combotime > 0)
			{
				combotime -= Time.deltaTime;
			}
			// When the window expires the chain starts over, and presses that matched no step
			// still counted.
			if (combotime < 0)
			{
				combotime = 0;
				combo = 0;
			}
			//reset counter
			if (combo > 3)
			{
				combo = 0;
			}
			
			//especial do player
			if (CrossPlatformInputManager.GetButtonDown("Especial") && atktimer == 0 && Ki > 30)
			{
				// The shot needs more than 30 Ki and no attack cooldown. Holding Especial also
				// builds transformCharge up to 2 s, and a hold that reaches 0.3 s by Especial's
				// check skips the shot.
				GetComponent<Animation>().Play("Dash_005");
				atktimer = atkcooldown;
				StartCoroutine(Especial());
			}
				
			if (CrossPlatformInputManager.GetButton("Especial"))
			{
				transformCharge += Time.deltaTime;
			}
			if (transformCharge > 2)
			{
				transformCharge = 2;
			}
			if (CrossPlatformInputManager.GetButtonUp("Especial") && transformCharge == 2)
			{
				Debug.Log ("adadad");
				// Only a full 2 s hold counts. The next form needs Ki above 300 from form 0, above
				// 400 from form 1, or at least 500 from form 2. TransformSSJ spends no Ki.
				if (Ki > 300 && SSJform == 0)
				{
					StartCoroutine(TransformSSJ());
				}
				else if (Ki > 400 && SSJform == 1)
				{
					StartCoroutine(TransformSSJ());
				}
				else if (Ki >= 500 && SSJform == 2)
				{
					StartCoroutine(TransformSSJ());
				}
				transformCharge = 0;
			}
			if (SSJform == 0)
			{
				// auras 1 to 3 mark forms 1 to 3, and index 0 is the charging aura, shown only in
				// form 0.
				auras [1].active = false;
				auras [2].active = false;
				auras [3].active = false;
			}
			if (SSJform == 1)
			{
				auras [1].active = true;
				auras [2].active = false;
				auras [3].active = false;
			}
			if (SSJform == 2)
			{
				auras [1].active = false;
				auras [2].active = true;
				auras [3].active = false;
			}
			if (SSJform == 3)
			{
				auras [1].active = false;
				auras [2].active = false;
				auras [3].active = true;
			}
			if (CrossPlatformInputManager.GetButtonUp("Especial"))
			{
				transformCharge = 0;
			}
		}
		//carregar ki
		if (CrossPlatformInputManager.GetButton("Ki"))
		{
			// Charging runs outside the controll gate and clears controll, so holding Ki freezes
			// other input. Example: kichargespeed 60 fills 0 to 300 in 5 s, then 300 to 400 at 20
			// per second.
			controll = false;
			// Ki charges at full speed below 300, a third from 300 to 400 and a quarter from 400.
			if (Ki < 300)
			{Ki += Time.deltaTime * kichargespeed;}
			if (Ki >= 300 && Ki < 400)
			{Ki += Time.deltaTime * kichargespeed/3;}
			if (Ki >= 400)
			{Ki += Time.deltaTime * kichargespeed/4;}
			GetComponent<Animation>().Play("Dash_012");
			GetComponent<Animation>().Stop("Dash_001");
			if (SSJform == 0)
			{
				auras[0].active = true;
			}
		}
		else
		{
			auras[0].active = false;
		}
		if (CrossPlatformInputManager.GetButtonUp("Ki"))
		{
			controll = true;
		}
		if (Ki > kimax)
		{
			Ki = kimax;
		}
		if (Ki < 0)
		{
			Ki = 0;
		}
	}
	public void OnTriggerEnter(Collider coli)
	{
		// Triggers are ignored while controll is false, which includes charging Ki, stance and the
		// hit lockouts.
		if (controll)
		{
			if (coli.gameObject.tag == "EnemyAtk")
			{
				StartCoroutine(Hit());
			}
			if (coli.gameObject.tag == "EnemyAtkMax")
			{
				StartCoroutine(Hitm());
			}
		}
	}
	//courotines
	public IEnumerator Dash()
	{
		// Ki is paid at once, and the dash begins 0.1 s later.
		Ki -= 30;
		yield return new WaitForSeconds(0.1f);
		dash = true;
	}
	public IEnumerator atk()
	{
		// Restarts the combo window. combo indexes both atkObj and comboexectim, so each needs
		// entries up to index 3; index 0 is never read here.
		combotime = combotimec;
		if (combo == 1)
		{
			Instantiate(atkObj[combo],transform.position,transform.rotation);
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[1]);
			nocombo = false;
		}
		if (combo == 2)
		{
			Instantiate(atkObj[combo],transform.position,transform.rotation);
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[2]);
			nocombo = false;
		}
		if (combo == 3)
		{
			Instantiate(atkObj[combo],transform.position,transform.rotation);
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[3]);
			nocombo = false;
		}
	}
	public IEnumerator Kiblast()
	{
		yield return new WaitForSeconds(0.3f);
		// A tap fires after 0.3 s only if the charge is still below 0.3; a held button that passes
		// 0.3 suppresses this shot, keeps its charge, and the release path fires instead.
		if (kiblastCharge < 0.3f)
		{
			Ki -= 10;
			Instantiate(kiblastObj,target.transform.position,target.transform.rotation);
			kiblastCharge = 0;
		}
	}
	public IEnumerator KiblastMax()
	{
		// Ki is paid before the 0.3 s wait, and the shot then spawns at target.
		Ki -= 10;
		yield return new WaitForSeconds(0.3f);
		Instantiate(kiblastMaxObj,target.transform.position,target.transform.rotation);
	}
	public IEnumerator Especial()
	{
		yield return new WaitForSeconds(0.3f);
		// The shot fires only if the button was not held through the wait, and the UI shows for
		// 0.5 s.
		if (transformCharge < 0.3f)
		{
			especialui.active = true;
			Ki -= 30;
			Instantiate(EspecialObj,target.transform.position,target.transform.rotation);
			yield return new WaitForSeconds(0.5f);
			especialui.active = false;
		}
	}
	public IEnumerator TransformSSJ()
	{
		// The form rises at once, and rotki shows for 1 s.
		SSJform ++;
		rotki.active = true;
		yield return new WaitForSeconds(1);
		rotki.active = false;				 
	}

	public IEnumerator Hit()
	{
		// A plain hit costs one vida and locks control for 0.3 s.
		controll = false;
		vida--;
		yield return new WaitForSeconds(0.3f);
		controll = true;
	}
	public IEnumerator Hitm()
	{
		// A max hit plays Dash_008 at double speed and locks control for 1 s.
		GetComponent<Animation>().Play("Dash_008");
		GetComponent<Animation>()["Dash_008"].speed = 2;
		controll = false;
		vida--;
		yield return new WaitForSeconds(1);
		controll = true;
	}

	public IEnumerator istan()
	{
		// Costs 30 Ki and launches at 100 units per second toward lastdir on layer 15 for 0.2 s.
		// controll stays false from stance until the end, so Update does not overwrite this
		// velocity.
		Ki -= 30;
		gameObject.layer = 15;
		GetComponent<Rigidbody>().velocity = new Vector3((float)100*lastdir,0,0);
		GetComponent<invisibilidadecontrol>().invisi();
		yield return new WaitForSeconds(0.2f);
		gameObject.layer = layer1;
		GetComponent<invisibilidadecontrol>().invisii();
		controll = true;
		istance = false;
	}
}
