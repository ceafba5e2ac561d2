/*
 * Drives a player character each frame from cross-platform input: it moves a Rigidbody in the X–Y
 * plane and handles jumping, double-tap dashing, flying, Ki charging, Ki blasts, a special attack,
 * a three-hit combo and staged transformations. Ki is the shared resource: moves spend it, holding
 * Attack refills it, and being transformed drains it over time while skipping several costs. The
 * controll flag gates most of Update; the hit and dodge coroutines clear it and restore it after a
 * delay, and an Attack-hold charge clears it until release. Health and Ki are pushed to an
 * energybar on the Canvas every frame, and coins are saved to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using System;

[System.Serializable]
public class GoHancontroller1 : MonoBehaviour
{
	public float vida;
	public float maxvida;
	
	public float Ki;
	public float Kichargefunc;
	public int SSJform;
	public float[] barsofki;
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
	public int lastdir;
	
	public GameObject Downray;
	public float raysize;
	public bool grounded;
	public bool naRampa;
	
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
	
	public float kiblastCharge;
	public float kiblastChargeMax;
	public GameObject kiblastObj;
	public GameObject kiblastMaxObj;
	public GameObject chargeKiBlast;
	
	public GameObject EspecialObj;
	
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

	public bool transformado;
	
	public Color cor;
	
	public GameObject[] aurasDash;

	public int coin;

	public GameObject canvas;
	
	/// <summary>
	/// Caches the Canvas, loads saved coins, remembers the starting layer for istan to restore and
	/// hides four dash auras. It also gives each clip an animation layer, so higher-layer clips
	/// such as HitImpact (8) and Mazenko (7) override lower ones while they play.
	/// </summary>
	public void  Start (){
		gameObject.name = "Han";
		
		canvas = GameObject.Find("Canvas");
		
		this.coin = PlayerPrefs.GetInt("Coins");
		// Whatever vida holds at start becomes the cap enforced in Update; for example, starting
		// at 5 means hearts can never raise it above 5.
		maxvida = vida;
		
		layer1 = gameObject.layer;
		
		for(int a=0;a<4;a++)
		auradash[a].active = false;
		
		GetComponent<Animation>()["StopFlying"].layer = 1;
		GetComponent<Animation>()["Flying"].layer = 2;
		GetComponent<Animation>()["Dash"].layer = 3;
		GetComponent<Animation>()["EnergiShoot"].layer = 3;
		GetComponent<Animation>()["Falling"].layer = 4;
		GetComponent<Animation>()["HitImpact"].layer = 8;
		GetComponent<Animation>()["Attack1"].layer = 4;
		GetComponent<Animation>()["Attack2"].layer = 5;
		GetComponent<Animation>()["Attack3"].layer = 6;
		GetComponent<Animation>()["Mazenko"].layer = 7;
		
		controll = true;
	}
	
	public void  Update (){
		
		// Pins the body to z = 0 so physics pushes cannot move it out of the play plane.
		Vector3 pos = transform.position;
		pos.z = 0;
		transform.position = pos;
		
		// Ceiling at y = 28; the hero is brought back down if above it.
		if(transform.position.y >= 28)
		{
			Vector3 minPos = transform.position;
			minPos.y = 28;
			transform.position = minPos;
		}
		
		// The Canvas must carry an energybar component; these copies run even while controll is
		// off.
		canvas.GetComponent<energybar>().energy = Ki;
		canvas.GetComponent<energybar>().life = vida;
		
		// Coins are written every frame as well as on pickup.
		PlayerPrefs.SetInt("Coins", this.coin);

		
		// Stance entry clears controll and starts the istan dodge, which turns it back on after 0.2 s.
		if(CrossPlatformInputManager.GetButtonDown("Istance") && !istance)
		{
			controll = false;
			istance = true;
			StartCoroutine(istan());
		}
		
		
		// Everything in this block runs only while controll is true; the Attack-hold charge, the
		// Ki clamp and the transform drain further down run regardless.
		if(controll == true)
		
		{
			
			// On a ramp, vertical speed loses an extra 2 each frame, which keeps the body pressed
			// onto the slope.
			if(naRampa)
			{
				Vector3 rampVel = GetComponent<Rigidbody>().velocity;
				rampVel.y = GetComponent<Rigidbody>().velocity.y - 2;
				GetComponent<Rigidbody>().velocity = rampVel;
			}
			
			GetComponent<Animation>()["Falling"].speed = 2;
			
			
			// Death is only acted on while controll is on, so a hit that drops vida to 0 takes
			// effect once that hit's lock ends.
			if(vida <= 0)
			{
				vida = 0;
				Destroy(gameObject);
			}
			if(vida >= maxvida)
			{
				vida = maxvida;
			}
			
			
			// A transformation ends only here. The transform drain runs after the Ki clamp, so Ki
			// can finish a frame negative; the next controlled frame then drops back to form 0.
			if(Ki < 0)
			{
				transformado = false;
				SSJform = 0;
				Ki = 0;
			}
			
			
			// At exactly zero Ki, flight stops and the Y freeze used for hovering is released.
			if(Ki == 0)
			{
				voando = false;
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			}
			
			
			vel = GetComponent<Rigidbody>().velocity;
			
			
			// dir still holds the value read from the axis further down in the previous frame, so
			// facing and velocity trail the input by one frame.
			if(dir > 0)
			dir1 = 1;
			
			if(dir < 0)
			dir1 = -1;
			
			if(dir == 0)
			dir1 = 0;
			
			
			// Facing is set by mirroring the X scale; with dir1 at 0 the previous facing is kept.
			if(dir1 > 0)
			transform.localScale = new Vector3(1,1,1);
			
			if(dir1 < 0)
			transform.localScale = new Vector3(-1,1,1);
			
			
			RaycastHit hit;
			// Two casts along the same ray: the first checks "Ground", the second "Rampa". A hit
			// with another tag clears both flags.
			if(Physics.Raycast(Downray.transform.position,Downray.transform.forward,out hit,raysize))
			{
				if(hit.collider.tag == "Ground")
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
			else
			{
				Debug.Log("saiu");
				grounded = false;
				
			}
			
			
			// Only a Rampa hit changes the flags here, so a Ground result from the first cast
			// stands; a miss clears both flags.
			if(Physics.Raycast(Downray.transform.position,Downray.transform.forward,out hit,raysize))
			{
				if(hit.collider.tag == "Rampa")
				{
					grounded = true;
					voando = false;
					
					naRampa = true;
				}
			}
			else
			{
				Debug.Log("saiu");
				naRampa = false;
				grounded = false;
				
			}
			
			
			Debug.DrawRay(Downray.transform.position,Downray.transform.forward * raysize,Color.red);
			
			
			if(grounded)
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			
			
			// lastdir keeps the last non-zero direction, so a dash or the istan dodge still has a
			// heading while the character stands still.
			if(dir1 == -1)
			lastdir = dir1;
			if(dir1 == 1)
			lastdir = dir1;
			
			
			dir = CrossPlatformInputManager.GetAxis("Horizontal");
			
			
			if(dir != 0)
			GetComponent<Animation>().CrossFade("Flying");
			
			
			// Unless dashing, horizontal speed is overwritten every frame; with speed 8 and dir1
			// -1, x becomes -8 and the current vertical speed is kept.
			if(dash == false)
			GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1,GetComponent<Rigidbody>().velocity.y,0);
			if (GetComponent<Rigidbody>().velocity == Vector3.zero)
			GetComponent<Animation>().CrossFade("StopFlying");
			
			
			// This check runs before the grounded jump re-arms the timer, so only a second press
			// made while the timer from an earlier jump is still running counts.
			if(CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 0 && voando == false)
			{
				StartCoroutine(Dash());
				
				GetComponent<Animation>().CrossFade("Dash");
				
			}
			
			
			if(CrossPlatformInputManager.GetButtonDown("Jump") && grounded == true)
			{
				// Arms the double-tap window; with doubletCooldown 0.3, a second press within 0.3
				// s starts a dash if Ki is above 0 and the character is not flying.
				doubletaptimer = doubletCooldown;
				
				GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1,jumpforce,0);
				
				GetComponent<Animation>().CrossFade("Jump");
				
			}
			
			
			// Extra gravity while airborne: vertical speed drops by fallingforce × deltaTime each
			// frame, for example 30 × 0.02 = 0.6.
			if(grounded == false)
			{	
				if(dash == false)
				{
					if(GetComponent<Rigidbody>().velocity.y < 0)
					{	
						GetComponent<Animation>().CrossFade("Falling");
						
					}	
					Vector3 fallVel = GetComponent<Rigidbody>().velocity;
					fallVel.y = GetComponent<Rigidbody>().velocity.y - Time.deltaTime * fallingforce;
					GetComponent<Rigidbody>().velocity = fallVel;
				}
			}
			
			
			// Falling speed is capped at 17 units per second.
			if(GetComponent<Rigidbody>().velocity.y < -17)
			{
				Vector3 maxFallVel = GetComponent<Rigidbody>().velocity;
				maxFallVel.y = -17;
				GetComponent<Rigidbody>().velocity = maxFallVel;
			}
			
			
			if(doubletaptimer > 0)
			doubletaptimer -= Time.deltaTime;
			
			// The dash ends when this window runs out. With cooldown 0.3 and a second press at 0.1
			// s, Dash switches on at about 0.2 s and lasts about 0.1 s.
			if(doubletaptimer <= 0)
			{
				doubletaptimer = 0;
				dash = false;
			}
			
			// During a dash, velocity is fixed at dashforce along lastdir with no vertical part.
			// Only the aura whose index equals SSJform (0–3) is toggled, so auradash needs four
			// entries.
			if(dash == true)
			{
				GetComponent<Rigidbody>().velocity = new Vector3(dashforce * lastdir,0,0);
				
				for(int d = 0;d<4;d++)
				{
					if(d == SSJform)
					auradash[d].active = true;
				}
			}
			if(dash == false)
			{
				for(int d = 0;d<4;d++)
				{
					if(d == SSJform)
					auradash[d].active = false;
				}
			}
			
			dirUp = CrossPlatformInputManager.GetAxis("Vertical");
			
			// Flight starts when up is pressed while airborne with some Ki.
			if(dirUp > 0 && grounded == false && voando == false && Ki > 0)
			{
				voando = true;
			}
			
			
			if(voando == true)
			{
				
				// Untransformed flight costs voandolowki Ki per second.
				if(transformado == false)
				Ki -= Time.deltaTime * voandolowki;
				
				
				if(grounded == false)
				{
					// A dash from flight needs Ki above 30, the amount Dash subtracts.
					if(CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 30)
					{
						StartCoroutine(Dash());
						
						GetComponent<Animation>().CrossFade("Dash");
						
					}
					if(CrossPlatformInputManager.GetButtonDown("Jump"))
					doubletaptimer = doubletCooldown;
					
				}
				
				// With no vertical input the Y position is frozen so the body hovers; any up or
				// down input frees it again.
				if(dirUp == 0)
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				else
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
				
				
				if(dash == false)
				GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1,speed * dirUp,0);
			}
			
			
			if(CrossPlatformInputManager.GetAxis("Horizontal") != 0)
			{
				
				if(dir1 != 0)
				{
					// Faces along the velocity, then zeroes the quaternion's x and z components,
					// keeping its y and w.
					transform.rotation =  Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
					Quaternion rotX = transform.rotation;
					rotX.x = 0;
					transform.rotation = rotX;
					Quaternion rotZ = transform.rotation;
					rotZ.z = 0;
					transform.rotation = rotZ;
				}
				
			}
			
			
			// A tap starts Kiblast, which waits 0.3 s and fires only if the charge is still under
			// 0.3, so holding the button turns the tap into a charged shot instead.
			if(CrossPlatformInputManager.GetButtonDown("Magic") && atktimer == 0 && Ki > 0)
			{
				GetComponent<Animation>().Stop("StopFlying");
				GetComponent<Animation>().Stop("Flying");
				GetComponent<Animation>().CrossFade("EnergiShoot");
				atktimer = atkcooldown;
				StartCoroutine(Kiblast());
			}
			
			
			// Charge grows by one per second held; the charge effect appears after 0.2 s.
			if(CrossPlatformInputManager.GetButton("Magic") && Ki > 0)
			{
				GetComponent<Animation>().Stop("StopFlying");
				GetComponent<Animation>().Stop("Flying");
				GetComponent<Animation>().CrossFade("EnergiShoot");
				kiblastCharge += Time.deltaTime;
				if(kiblastCharge > 0.2f)
				{
					chargeKiBlast.active = true;
				}
				
			}
			
			
			if(kiblastCharge > kiblastChargeMax)
			kiblastCharge = kiblastChargeMax;
			
			// On release the charge picks the shot. With kiblastChargeMax 1.5, releasing at 0.8 s
			// fires Kiblast, while releasing after 2 s finds the charge clamped at 1.5 and fires
			// KiblastMax.
			if(CrossPlatformInputManager.GetButtonUp("Magic"))
			{
				
				if(Ki > 0)
				{
					GetComponent<Animation>().CrossFade("EnergiShoot");
					if(kiblastCharge >0.3f && kiblastCharge < kiblastChargeMax)
					{
						StartCoroutine(Kiblast());
					}
				}
				
				if(kiblastCharge == kiblastChargeMax)
				{
					StartCoroutine(KiblastMax());
					
					chargeKiBlast.active = false;
				}
				
				// The charge is reset before Kiblast resumes, so that coroutine's under-0.3 check
				// passes and it spawns the shot.
				kiblastCharge = 0;
				
				chargeKiBlast.active = false;
			}
			
			
			// Cooldowns count down and are clamped to exactly zero, because the attack checks test
			// for == 0.
			if(atktimer > 0)
			atktimer -= Time.deltaTime;
			
			if(atktimer < 0)
			atktimer = 0;
			
			
			if(Extimer > 0)
			Extimer -= Time.deltaTime;
			
			if(Extimer < 0)
			Extimer = 0;
			
			
			//======COMBO
			
			
			if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("Attack") && !nocombo)
			{
				// nocombo blocks presses while a hit is playing. Attack1 needs an idle window;
				// Attack2 and Attack3 need combotime between 0 and 0.5.
				combo++;
				
				if(!voando)
				{
					Vector3 atkVel = GetComponent<Rigidbody>().velocity;
					atkVel.y = -3;
					GetComponent<Rigidbody>().velocity = atkVel;
				}
				
				
				// Example with combotimec 0.8: the second press plays Attack2 only if it comes 0.3
				// to 0.8 s after the first; an earlier press still raises combo but plays nothing.
				if(combotime == 0 && combo == 1)
				{
					
					GetComponent<Animation>().Play("Attack1");
					
					
					StartCoroutine(atk());
					
				}
				if(combotime > 0  && combotime < 0.5f && combo == 2)
				{
					
					GetComponent<Animation>().Play("Attack2");
					
					
					StartCoroutine(atk());
					
				}
				if(combotime > 0  && combotime < 0.5f && combo == 3)
				{
					
					GetComponent<Animation>().Play("Attack3");
					
					StartCoroutine(atk());
					
					combo = 0;
				}
			}
			
			
			if(combotime > 0)
			{
				combotime -= Time.deltaTime;
			}
			
			// When the window expires, the chain starts over from Attack1.
			if(combotime <= 0)
			{
				combotime = 0;
				combo = 0;
			}
			
			if(combo > 3)
			combo = 0;
			
			
			// Especial waits 0.3 s and acts only if transformCharge is still under 0.3, so holding
			// the button becomes a transformation charge instead.
			if(CrossPlatformInputManager.GetButtonDown("Especial") && Extimer == 0&& Ki > 100)
			{
				
				Extimer = Excooldown;
				StartCoroutine(Especial());
				
			}
			
			
			if(CrossPlatformInputManager.GetButton("Especial"))
			{
				transformCharge += Time.deltaTime;
				
				if(transformCharge > 0.3f)
				{
					GetComponent<Animation>().Play("Charge");
					GetComponent<Animation>().Stop("StopFlying");
					
				}
			}
			
			// Because of this clamp, the check for == 2 on release means the button was held for
			// at least 2 s. Forms 0 and 1 need Ki above 300 and 400 to transform, form 2 needs at
			// least 500, and form 3 has no further step.
			if(transformCharge > 2)
			transformCharge = 2;
			if(CrossPlatformInputManager.GetButtonUp("Especial"))
			{
				if(transformCharge == 2)
				{
					Debug.Log("adadad");
					if(Ki > 300 &&  SSJform == 0)
					StartCoroutine(TransformSSJ());
					
					else if(Ki > 400&&  SSJform == 1)
					StartCoroutine(TransformSSJ());
					
					else if(Ki >= 500 &&  SSJform == 2)
					StartCoroutine(TransformSSJ());
				}
				
				transformCharge = 0;
				
			}
			
			
			// auras[1..3] match forms 1–3 and auras[0] is the charge aura, so the array needs four
			// entries.
			if(SSJform == 0)
			{
				auras[1].active = false;
				auras[2].active = false;
				auras[3].active = false;
			}
			if(SSJform == 1)
			{
				auras[1].active = true;
				auras[2].active = false;
				auras[3].active = false;
			}
			
			if(SSJform == 2)
			{
				auras[1].active = false;
				auras[2].active = true;
				auras[3].active = false;
			}
			
			if(SSJform == 3)
			{
				auras[1].active = false;
				auras[2].active = false;
				auras[3].active = true;
			}
			
			if(CrossPlatformInputManager.GetButtonUp("Especial"))
			transformCharge = 0;
			
			
		}
		
		// This runs outside the controll block, so charging continues after it clears controll.
		// With kichargespeed 60, Ki rises by 60 per second below 300, 20 from 300 to 400 and 15
		// above.
		if(CrossPlatformInputManager.GetButton("Attack") && transformado == false)
		{
			Kichargefunc += Time.deltaTime;
			
			if(Kichargefunc > 0.2f)
			{
				controll = false;
				istance = true;
				
				// Charging slows as Ki grows.
				if(Ki < 300)
				Ki += Time.deltaTime * kichargespeed;
				if(Ki >= 300 && Ki < 400)
				Ki += Time.deltaTime * kichargespeed/3;
				if(Ki >= 400)
				Ki += Time.deltaTime * kichargespeed/4;
				
				
				GetComponent<Animation>().Play("Charge");
				GetComponent<Animation>().Stop("StopFlying");
				
				if(SSJform == 0)
				auras[0].SetActive(true);
			}
			
		}
		else
		
		auras[0].SetActive(false);
		
		// Control is restored only if a charge actually started, so a short tap leaves controll as
		// a hit or dodge set it.
		if(CrossPlatformInputManager.GetButtonUp("Attack"))
		{
			if(Kichargefunc > 0.2f)
			controll = true;
			Kichargefunc = 0;
			istance = false;
			
		}
		
		// This clamp runs before the transform drain, which can leave Ki below zero until the next
		// frame.
		if(Ki > kimax)
		Ki = kimax;
		if(Ki < 0)
		Ki = 0;
		
		
		// Charging is blocked while transformed; for example, form 1 entered at 310 Ki lasts about
		// 310 / 15 ≈ 20 s.
		if(transformado == true)
		{
			if(SSJform == 1)
			Ki -= Time.deltaTime * 15;
			
			if(SSJform == 2)
			Ki -= Time.deltaTime * 12.5f;
			
			if(SSJform == 3)
			Ki -= Time.deltaTime * 10;
		}
		
	}
	
	
	
	/// <summary>
	/// Hits and pickups only register while controll is true, so hit recovery, the stance dodge and
	/// charging also stop further hits.
	/// </summary>
	public void  OnTriggerEnter(Collider coli){
		
		if(controll == true)
		{
			
			if(coli.gameObject.tag == "EnemyAtk")
			{
				StartCoroutine(Hit ());
			}
			if(coli.gameObject.tag == "EnemyAtkMax")
			{
				StartCoroutine(Hitm ());
			}
			if(coli.gameObject.tag == "EnemyAtkSimple")
			{
				StartCoroutine(Hits ());
			}
			if(coli.gameObject.tag == "EnemyAtkSimpleMax")
			{
				StartCoroutine(Hitsm ());
			}
			
			// Instantiated copies of a prefab carry the (Clone) suffix; a heart adds 1 health,
			// later capped at maxvida by Update.
			if(coli.gameObject.name == "Heart(Clone)")
			{
				vida += 1;
				Destroy(coli.gameObject);
			}
			
			if(coli.gameObject.name == "Coin(Clone)")
			{
				this.coin++;
				Destroy(coli.gameObject);

				PlayerPrefs.SetInt("Coins", this.coin);
			}
			
		}
	}
	
	

	/// <summary>
	/// Costs 30 Ki when untransformed and switches the dash on after 0.1 s; Update switches it off
	/// when doubletaptimer reaches zero.
	/// </summary>
	public IEnumerator  Dash (){
		if(!transformado)
		Ki -= 30;
		yield return new WaitForSeconds(0.1f);
		dash = true;
	}
	
	
	
	/// <summary>
	/// Re-arms the combo window, spawns atkObj[combo] at the character and blocks Attack presses
	/// for comboexectim[combo] seconds. Index 0 of both arrays is never read, so each needs at
	/// least four entries.
	/// </summary>
	public IEnumerator  atk (){
		combotime = combotimec;
		
		if(combo == 1)
		{
			
			// The coroutine runs synchronously up to its first yield, so it sees combo before
			// Update resets it to 0 after Attack3.
			Instantiate(atkObj[combo],transform.position,transform.rotation);
			
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[1]);
			nocombo = false;
			
		}
		
		
		if(combo == 2)
		{
			
			Instantiate(atkObj[combo],transform.position,transform.rotation);
			
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[2]);
			nocombo = false;
			
		}
		
		
		if(combo == 3)
		{
			
			Instantiate(atkObj[combo],transform.position,transform.rotation);
			
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[3]);
			nocombo = false;
			
		}
		
	}
	
	/// <summary>
	/// Fires only if the charge is still under 0.3 after 0.3 s, which means a tap or a charge
	/// already reset on release. It costs 20 Ki when untransformed and spawns at target's position.
	/// </summary>
	public IEnumerator  Kiblast (){
		
		yield return new WaitForSeconds(0.3f);
		
		if(kiblastCharge < 0.3f)
		{
			if(!transformado)
			Ki -= 20;
			
			Instantiate(kiblastObj,target.transform.position,target.transform.rotation);
			kiblastCharge = 0;
		}
		
		
	}
	
	/// <summary>
	/// The 30 Ki cost is taken before the 0.3 s delay, then the large shot spawns at target.
	/// </summary>
	public IEnumerator  KiblastMax (){
		if(!transformado)
		Ki -= 30;
		yield return new WaitForSeconds(0.3f);
		
		
		Instantiate(kiblastMaxObj,target.transform.position,target.transform.rotation);
	}
	
	/// <summary>
	/// When not held, plays Mazenko and spends 100 Ki even while transformed, then spawns
	/// EspecialObj at target.
	/// </summary>
	public IEnumerator  Especial (){
		yield return new WaitForSeconds(0.3f);
		
		
		if(transformCharge < 0.3f)
		{
			GetComponent<Animation>().Play("Mazenko");
			yield return new WaitForSeconds(0.3f);
			
			Ki -= 100;
			Instantiate(EspecialObj,target.transform.position,target.transform.rotation);
			
			yield return new WaitForSeconds(0.5f);
		}
		
		
	}
	
	
	
	/// <summary>
	/// Raises SSJform by one and sets transformado, which skips the flight, dash and blast costs
	/// and turns on the per-second drain; rotki shows for 1 s.
	/// </summary>
	public IEnumerator TransformSSJ()
	{
		transformado = true;
		SSJform ++;
		Instantiate(transformedEffect,transform.position,transform.rotation);
		
		rotki.active = true;
		
		yield return new WaitForSeconds(1);
		rotki.active = false;
	}
	
	
	
	/// <summary>
	/// The hit coroutines differ only in damage and lock time. Hit (1) and Hits (0.5) lock for 0.3
	/// s; Hitm (1) and Hitsm (0.5) also play HitImpact at double speed and lock for 1.5 s.
	/// </summary>
	public IEnumerator  Hit (){
		controll = false;
		vida -= 1;
		yield return new WaitForSeconds(0.3f);
		controll = true;
		
		
	}
	public IEnumerator  Hits (){
		controll = false;
		vida -= 0.5f;
		yield return new WaitForSeconds(0.3f);
		controll = true;
		
		
	}
	public IEnumerator  Hitsm (){
		GetComponent<Animation>().Play("HitImpact");
		GetComponent<Animation>()["HitImpact"].speed = 2;
		controll = false;
		vida -= 0.5f;
		yield return new WaitForSeconds(1.5f);
		controll = true;
		
		
	}
	public IEnumerator  Hitm (){
		GetComponent<Animation>().Play("HitImpact");
		GetComponent<Animation>()["HitImpact"].speed = 2;
		controll = false;
		vida -= 1;
		yield return new WaitForSeconds(1.5f);
		controll = true;
		
		
	}
	
	/// <summary>
	/// Spends 30 Ki, moves the object to layer 15, pushes the body at 100 along lastdir and calls
	/// invisi, then after 0.2 s calls invisii and restores the saved layer, control and istance.
	/// </summary>
	public IEnumerator  istan (){
		Ki -= 30;
		gameObject.layer = 15;
		
		GetComponent<Rigidbody>().velocity = new Vector3(100 * lastdir,0,0);
		GetComponent<invisibilidadecontrol>().invisi();
		yield return new WaitForSeconds(0.2f);
		GetComponent<invisibilidadecontrol>().invisii();
		gameObject.layer = layer1;
		controll = true;
		istance = false;
	}
}
