/*
 * Drives a side-view player character in Unity. Each frame, Update reads cross-platform input and
 * moves the Rigidbody in the X-Y plane. It handles jumping, a double-tap dash, Ki-powered flight,
 * ki blasts, a three-hit melee combo, a special attack and staged transformations. Most of this
 * runs only while controll is true; coroutines for hits, the istan move and Ki charging clear
 * controll and later restore it, so it acts as a shared lock on input. Ki is the common resource:
 * actions spend it, holding Attack refills it, transformations drain it and reaching zero reverts
 * the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Gotencontroller : MonoBehaviour {
	/// <summary>
	/// Start copies this into maxvida, so the Inspector value is the ceiling that heart pickups can
	/// refill to.
	/// </summary>
	public float vida;
	public float maxvida;
	public float Ki;
	public float Kichargefunc;
	/// <summary>
	/// Ranges from 0 to 3; it indexes auradash, picks which of auras[1..3] is shown, and
	/// TransformSSJ raises it by one.
	/// </summary>
	public int SSJform;
	public float[] barsofki;
	public float transformCharge;
	public float kichargespeed;
	public float kimax;
	/// <summary>
	/// Element 0 is the charging aura shown in base form; elements 1 to 3 belong to forms 1 to 3.
	/// </summary>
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
	/// <summary>
	/// A jump opens this window in seconds; a second Jump press while it is above zero starts a
	/// dash, and the dash ends when it runs out.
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
	public float kiblastCharge;
	public float kiblastChargeMax;
	public GameObject kiblastObj;
	public GameObject kiblastMaxObj;
	public GameObject chargeKiBlast;
	public GameObject EspecialObj;
	/// <summary>
	/// atk indexes this by combo 1 to 3, so element 0 is never read here; comboexectim is indexed
	/// the same way.
	/// </summary>
	public GameObject[] atkObj;
	public int combo;
	public float combotime;
	public float combotimec;
	public bool nocombo;
	public float[] comboexectim;
	public bool istance;
	/// <summary>
	/// Its position and rotation are copied to each kiblastObj, kiblastMaxObj and EspecialObj
	/// spawned.
	/// </summary>
	public GameObject target;
	public Vector3 vel;
	/// <summary>
	/// Saved in Start so istan can restore it after moving the object to layer 15.
	/// </summary>
	public int layer1;
	public bool transformado;
	public Color cor;
	public GameObject[] aurasDash;
	public int coin;
	public GameObject canvas;

	// Use this for initialization
	virtual public void Start () {
		gameObject.name = "Han";
		
			canvas = GameObject.Find("Canvas");
			coin = PlayerPrefs.GetInt("Coins");
			
			maxvida = vida;
			layer1 = gameObject.layer;
			
			// auradash needs at least four entries, one for each SSJform value from 0 to 3.
			for(int a = 0; a < 4; a++)		
			auradash[a].active = false;
			
			// Higher animation layers override lower ones, so HitImpact (8) beats the attacks (4
			// to 7), which beat the flying poses (1 and 2).
			GetComponent<Animation>()["StopFlying"].layer = 1;
			GetComponent<Animation>()["Flying"].layer = 2;
			GetComponent<Animation>()["Dash"].layer = 3;
			GetComponent<Animation>()["EnergiShoot"].layer = 3;
			GetComponent<Animation>()["Falling"].layer = 4;
			GetComponent<Animation>()["HitImpact"].layer = 8;
			GetComponent<Animation>()["Attack1"].layer = 4;
			GetComponent<Animation>()["Attack2"].layer = 5;
			GetComponent<Animation>()["Attack3"].layer = 6;
			GetComponent<Animation>()["ConsecutiveBlast"].layer = 7;
		controll = true;	
			
			
	
	}
	
	// Update is called once per frame
	virtual public void Update () {
		
			// Play happens in the X-Y plane, so z is forced back to 0 every frame.
			Vector3 pos = transform.position;
			pos.z = 0;
			transform.position = pos;
		
			
			
			// Height is capped at 28. Anything above is brought back down, whatever the colliders do.
			if(transform.position.y >= 28)
				{
					Vector3 floorPos = transform.position;
					floorPos.y = 28;
					transform.position = floorPos;
				}
			
			canvas.GetComponent<energybar>().energy = Ki;
			canvas.GetComponent<energybar>().life = vida;
			
			// The coin count is saved every frame as well as on pickup.
			PlayerPrefs.SetInt("Coins", coin);
			
			// This check runs outside the controll block, but istance stays true during istan and
			// during Ki charging, which blocks a second start.
			if(CrossPlatformInputManager.GetButtonDown("Istance"))
			{
				if(!istance)
				{
					controll = false;
					istance = true;
					StartCoroutine(istan());
				}
			}
	
	
		// Everything down to the Ki charging code runs only while the character has control.
		if(controll)
			{
					// naRampa comes from the previous frame's ray checks, and while it is set each
					// frame takes an extra 2 off the vertical speed.
					if(naRampa)
						{
							Vector3 rampVel = GetComponent<Rigidbody>().velocity;
							rampVel.y -= 2;
							GetComponent<Rigidbody>().velocity = rampVel;
						}
						
						GetComponent<Animation>()["Falling"].speed = 2;
				// Death is checked only under controll, so if vida drops to zero during a stun the
				// object is destroyed once control returns.
				if(vida <= 0)
					{
						vida = 0;
						GameObject.Destroy(gameObject);
					}
					
					if(vida >= maxvida)
					{
						vida = maxvida;
					}
					
					// Ki is clamped at the end of Update, so hitting zero reverts the form here on
					// the next frame; the exact-zero test below ends flight the same way.
					if(Ki <= 0)
					{
						transformado = false;
						SSJform = 0;
					}
					
					if(Ki == 0)
						{
							
							voando = false;
							GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
						}
					
						vel = GetComponent<Rigidbody>().velocity;
					// dir still holds the axis value read further down on the previous frame, so
					// facing and speed follow input one frame late.
					if(dir > 0)	
						dir1 = 1;
					
					if(dir < 0)	
						dir1 = -1;
					
					if(dir == 0)
						dir1 = 0;
					
					if(dir1 > 0)
						{
							transform.localScale = new Vector3(1,1,1);
							
						}
						
					if(dir1 < 0)
						{
							transform.localScale = new Vector3(-1,1,1);
							
						}					
					
					// This cast only handles the Ground tag: a hit on any other collider clears
					// grounded and naRampa, and a miss clears grounded.
					RaycastHit hit = new RaycastHit();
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
					
					
					
					
				         // Same ray as above but testing for ramps. A miss clears both grounded
				         // and naRampa; a hit on a non-ramp leaves naRampa as the check above left it.
				         if (Physics.Raycast(Downray.transform.position,Downray.transform.forward,out hit,raysize))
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
						
					
					
						Debug.DrawRay(Downray.transform.position, Downray.transform.forward * raysize, Color.red);
						
					if(grounded)
					{
						GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
					}
					
					// lastdir keeps the last nonzero facing, so dash and istan have a direction
					// even when standing still.
					if(dir1 == -1)
						lastdir = dir1;
						if(dir1 == 1)
						lastdir = dir1;
						
						dir = CrossPlatformInputManager.GetAxis("Horizontal");
						
						if(dir != 0)
						GetComponent<Animation>().CrossFade("Flying");     						
						
						if(!dash)	
						GetComponent<Rigidbody>().velocity = new Vector3(speed *dir1,GetComponent<Rigidbody>().velocity.y,0);
						
						if(GetComponent<Rigidbody>().velocity == Vector3.zero)
						{
							GetComponent<Animation>().CrossFade("StopFlying");
						}
						
					
					
						
									
						// The grounded jump below opens the window after this check, so the first
						// tap only jumps and a second tap within doubletCooldown seconds dashes.
						if(CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 0 && voando == false)
						{
								StartCoroutine(Dash());
								GetComponent<Animation>().CrossFade("Dash");
								
								
							}
						
						if(CrossPlatformInputManager.GetButtonDown("Jump") && grounded == true)
							{
								
								doubletaptimer = doubletCooldown;
								
								GetComponent<Rigidbody>().velocity = new Vector3(speed*dir1,jumpforce,0);
								
								GetComponent<Animation>().CrossFade("Jump");
							}
						
						if(grounded == false&& dash == false)
					{	
						if(GetComponent<Rigidbody>().velocity.y < 0)
						GetComponent<Animation>().CrossFade("Falling"); 
						
						// With fallingforce 30, this takes 0.5 off the vertical speed in a 1/60 s
						// frame, on top of physics gravity.
						Vector3 fallVel = GetComponent<Rigidbody>().velocity;
						fallVel.y -= Time.deltaTime * fallingforce;
						GetComponent<Rigidbody>().velocity = fallVel;
						}

						if(GetComponent<Rigidbody>().velocity.y < -17)
					{
						Vector3 limitVel = GetComponent<Rigidbody>().velocity;
						limitVel.y = -17;
						GetComponent<Rigidbody>().velocity = limitVel;
					}
						
						
					if(doubletaptimer > 0)
						doubletaptimer -= Time.deltaTime;
						
					// Dash sets its flag 0.1 s after the tap, and this clears it when the window
					// closes, so the dash lasts for whatever time the window has left.
					if(doubletaptimer <= 0)
					{
						doubletaptimer = 0;
						dash = false;
					}
					
					// Only the auradash entry for the current SSJform is switched; the entries for
					// other forms keep their state.
					if(dash)
						{
							GetComponent<Rigidbody>().velocity = new Vector3(dashforce*lastdir,0,0);
							for(int a = 0; a < 4; ++a)
							{
							if(a == SSJform)
							auradash[a].active = true;
							}
						}
						
					if(dash == false)
					{	
						for(int a = 0; a < 4; ++a)
							{
							if(a == SSJform)
							auradash[a].active = false;
							}
					}
					
					
					
					///////////////////////
					// VOOOOOOOOOOOOOOOOOOOOOOO
					
					
					
						dirUp = CrossPlatformInputManager.GetAxis("Vertical");
				
				// Flight starts when the player pushes up in the air with Ki left; it ends when a
				// ray hits Ground or Rampa or Ki reaches exactly 0.
				if(dirUp > 0 && grounded == false && voando == false && Ki > 0)
						voando = true;
				
				if(voando)
						{
							// Transformed forms skip this cost; their drain is applied at the end
							// of Update instead.
							if(!transformado)
							Ki -= Time.deltaTime * voandolowki;
							
							// In flight a dash needs more than 30 Ki, and any Jump press reopens
							// the window, so two quick presses dash.
							if(CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki >30)
						{
								StartCoroutine(Dash());
								GetComponent<Animation>().CrossFade("Dash");
								
								
							}
							
							if(CrossPlatformInputManager.GetButtonDown("Jump"))
							doubletaptimer = doubletCooldown;
							
							// With no vertical input, the Y position is frozen so the character
							// holds its height.
							if(dirUp == 0)
							{
								GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
							}
							
							else
							{
								GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
							}
							
							if(!dash)
							GetComponent<Rigidbody>().velocity = new Vector3(speed*dir1,speed*dirUp,0);
							
							
							
						}
				
						
				
				
					 if(CrossPlatformInputManager.GetAxis("Horizontal") != 0){
						 if(dir1 != 0)
						{
					 // Faces along the velocity; zeroing the x and z quaternion components leaves
					 // only y and w, which is a turn about the vertical axis.
					 transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
             Quaternion rot = transform.rotation;
             rot.x = 0;
             transform.rotation = rot;
             rot = transform.rotation;
             rot.z = 0;
             transform.rotation = rot;
						}
           
       }
					
					// atktimer must be exactly 0; the countdown below clamps it there.
					if((CrossPlatformInputManager.GetButtonDown("Magic")) && atktimer == 0 && Ki > 0)
					{
						GetComponent<Animation>().Stop("StopFlying");
						GetComponent<Animation>().Stop("Flying");
						GetComponent<Animation>().CrossFade("EnergiShoot");
						atktimer = atkcooldown;
						StartCoroutine(Kiblast());
					}
					
					if((CrossPlatformInputManager.GetButton("Magic")) && Ki > 0)
					{
						 GetComponent<Animation>().Stop("StopFlying");
						GetComponent<Animation>().Stop("Flying");
						GetComponent<Animation>().CrossFade("EnergiShoot");
						kiblastCharge += Time.deltaTime;
						
						 if(kiblastCharge> 0.2f)
						{
							
							chargeKiBlast.active = true;
						}
					}
					
					 // The clamp makes the charge land exactly on kiblastChargeMax, which the
					 // equality test on release depends on.
					 if(kiblastCharge > kiblastChargeMax)
						{
							kiblastCharge = kiblastChargeMax;
						}
						
						
					// A 0.1 s tap resets the charge to 0 here, so the Kiblast started by the press
					// finds it under 0.3 and fires; releasing a 0.5 s hold (with max 1) starts a
					// second Kiblast, which then finds the charge reset and fires. A full hold
					// fires KiblastMax.
					if((CrossPlatformInputManager.GetButtonUp("Magic")))
						{
							
							if(Ki > 0)
						{
							GetComponent<Animation>().CrossFade("EnergiShoot");
							if(kiblastCharge > .3f && kiblastCharge < kiblastChargeMax)
							StartCoroutine(Kiblast());
						}
						
						if(kiblastCharge == kiblastChargeMax)
						{
							StartCoroutine(KiblastMax());
							chargeKiBlast.active = false;
						}
							
							kiblastCharge = 0;
							chargeKiBlast.active = false;
						}	
					
					if(atktimer > 0)
						atktimer -= Time.deltaTime;
						
						if(atktimer < 0)
						atktimer = 0;
						
					if(Extimer > 0)
						Extimer -= Time.deltaTime;
						
						if(Extimer < 0)
						Extimer = 0;
						
						// With combotimec 0.8, a follow-up press counts only when it comes 0.3 to
						// 0.8 s after the previous stage, and nocombo blocks presses during that
						// stage's comboexectim.
						if(CrossPlatformInputManager.GetButtonDown("Attack") && nocombo == false)
					{
						combo ++;
						
						if(!voando)
						{
						Vector3 atkVel = GetComponent<Rigidbody>().velocity;
						atkVel.y = -3;
						GetComponent<Rigidbody>().velocity = atkVel;
						}
						
						if(combotime == 0 && combo == 1)
						{
							GetComponent<Animation>().Play("Attack1");
							StartCoroutine(atk());
						}
						
						if(combotime > 0 && combotime < 0.5f && combo == 2)
						{
							GetComponent<Animation>().Play("Attack2");
							StartCoroutine(atk());
						}
						
						if(combotime > 0 && combotime < 0.5f && combo == 3)
						{
							
							// StartCoroutine runs atk up to its first yield at once, so atk reads
							// combo as 3 before the reset on the next line.
							GetComponent<Animation>().Play("Attack3");
							StartCoroutine(atk());
							combo = 0;
						}
					}
					
					if(combotime > 0)
						combotime -= Time.deltaTime;
						
					// When the window expires, the chain starts again from Attack1.
					if(combotime < 0)
						{
							combotime = 0;
							combo = 0;
						}
						
						if(combo > 3)
						combo = 0;
						
						
						
						
						// ESPECIAL-----------------
						if(CrossPlatformInputManager.GetButtonDown("Especial") && Extimer == 0 && Ki > 100)
					{
						Extimer = Excooldown;
						GetComponent<Animation>().CrossFade("EnergiShoot");
						
						// Especial waits 0.3 s and attacks only if transformCharge is still under
						// 0.3, so holding the button for a transformation suppresses it.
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
						
						// Clamping to exactly 2 lets the release check detect a full two-second
						// hold.
						if(transformCharge > 2)
						transformCharge = 2;
						
					if(CrossPlatformInputManager.GetButtonUp("Especial") && transformCharge == 2)
						{
							Debug.Log("adadad");
						// Form 1 needs more than 300 Ki, form 2 more than 400 and form 3 at least
						// 500; at form 3 nothing happens.
						if(Ki > 300 && SSJform == 0)
							StartCoroutine(TransformSSJ());
						
						else if(Ki > 400 && SSJform == 1)
							StartCoroutine(TransformSSJ());
						else if(Ki >= 500 && SSJform == 2)
							
							StartCoroutine(TransformSSJ());
							
						transformCharge = 0;
						}
						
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
	
		// Charging runs outside the controll block because it clears controll itself and has to
		// keep running while it is off.
		if(CrossPlatformInputManager.GetButton("Attack") && !transformado)
	{
		Kichargefunc += Time.deltaTime;
		
			if(Kichargefunc > 0.2F)
			{
				controll = false;
				istance = true;
				
				// Gain slows as Ki rises: with kichargespeed 60, Ki gains 60 per second below 300,
				// 20 between 300 and 400, and 15 from 400 up.
				if(Ki < 300)
				Ki += Time.deltaTime * kichargespeed;
				
					if(Ki >= 300 && Ki < 400)
					Ki += Time.deltaTime * kichargespeed/3;
					
					if(Ki >= 400)
					Ki += Time.deltaTime * kichargespeed/4;
			
				GetComponent<Animation>().Play("Charge");
				GetComponent<Animation>().Stop("StopFlying");
				 if(SSJform == 0)
					{
						auras[0].active = true;
					}
		
			}
			
	}
	
	else
	{
		auras[0].active = false;
	}
		
	
	if(CrossPlatformInputManager.GetButtonUp("Attack"))
	{
	// Control is handed back only if a charge actually started, so a short combo press leaves
	// controll unchanged.
	if(Kichargefunc > 0.2F)
		controll = true;
	Kichargefunc = 0;
		
		istance = false;
	}
	
	if(Ki >= kimax)
					Ki = kimax;
					
			if(Ki <= 0)
					Ki = 0;
					
		// This drain runs after the clamp, so Ki can sit slightly below 0 until the next frame
		// clamps it; forms 1 to 3 lose 15, 12.5 and 10 per second.
		if(transformado)
		{
			if(SSJform == 1)
			Ki -= Time.deltaTime * 15;
			
			if(SSJform == 2)
			Ki -= Time.deltaTime * 12.5f;
			
			if(SSJform == 3)
			Ki -= Time.deltaTime * 10f;
		}
	
	}
	 
	 virtual public void OnTriggerEnter (Collider coli) {
		 // Triggers count only while controll is true, so the stun from one hit also ignores
		 // further attacks and pickups until it ends.
		 if(controll)
		 {
	 if(coli.gameObject.tag == "EnemyAtk")
	 {
		 	 StartCoroutine(Hit());
	 }
	 
	 
	 if(coli.gameObject.tag == "EnemyAtkMax")
	 {
		 StartCoroutine(Hitm());
	 }
	 
	 
	  if(coli.gameObject.tag == "EnemyAtkSimple")
	 {
		 StartCoroutine(Hits());
	 }
	 
	 if(coli.gameObject.tag == "EnemyAtkSimpleMax")
	 {
		 StartCoroutine(Hitsm());
	 }
	 
		 /////////////////
		// ITENS
		
		if(coli.gameObject.name == "Heart(Clone)")
		{
			vida += 1;
			GameObject.Destroy(coli.gameObject);
		}
		
		
		if(coli.gameObject.name == "Coin(Clone)")
		{
			coin += 1;
			GameObject.Destroy(coli.gameObject);
			PlayerPrefs.SetInt("Coins",coin);
		}	
		}
		
	 } 
	 
	 
	 
	 virtual public IEnumerator Dash () {
		 // Ki is paid at once, unless transformed, while the dash flag is set 0.1 s later.
		 if(!transformado)
		Ki -= 30;
		yield return new WaitForSeconds(0.1f);
		dash = true;
	    
	}
	
virtual public IEnumerator atk () {
		// Each stage restarts the chain window, then spawns that stage's hit object and locks
		// Attack presses for its comboexectim.
		combotime = combotimec;
		
		if(combo == 1)
		 {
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
	 
	 
	 
	virtual public IEnumerator Kiblast () {
		
		
		yield return new WaitForSeconds(.3f);
			
			// A charge under 0.3 at this point means a tap or an early release, which fires the
			// basic blast for 20 Ki.
			if(kiblastCharge < .3f)
				{
					if(!transformado)
					Ki -= 20;
					Instantiate(kiblastObj,target.transform.position,target.transform.rotation);
					kiblastCharge = 0;
				}
		
		
	}
	
	 
	virtual public IEnumerator KiblastMax () {
		
		
		// Unlike Kiblast, the cost is paid before the delay and no charge test is made.
		if(!transformado)
		Ki -= 30;
			yield return new WaitForSeconds(.3f);
			
				Instantiate(kiblastMaxObj,target.transform.position,target.transform.rotation);
		
		
		
		
	}
	 
	 
	 virtual public IEnumerator Especial() {
	
			yield return new WaitForSeconds(.3f);
			
			if(transformCharge < .3f)
				{
					GetComponent<Animation>().Play("ConsecutiveBlast");
					yield return new WaitForSeconds(.3f);
					// The 100 Ki cost applies even while transformed.
					Ki -= 100;
					Instantiate(EspecialObj,target.transform.position,target.transform.rotation);
					
					yield return new WaitForSeconds(.5f);
					
				}
	}
	
	
	virtual public IEnumerator TransformSSJ () {
		// Setting transformado switches Ki spending to the per-form drain at the end of Update;
		// rotki is shown for one second.
		transformado = true;
		
		SSJform += 1;
		 
		Instantiate(transformedEffect,transform.position,transform.rotation);
		
		
		rotki.active = true;
		yield return new WaitForSeconds(1);
		rotki.active = false;
	    
	}
	 
	 /// <summary>
	 /// Hit and Hits remove control for 0.3 s, taking 1 and 0.5 vida; Hitm and Hitsm stun for 1.5 s
	 /// with HitImpact at double speed.
	 /// </summary>
	 virtual public IEnumerator Hit () {
		 controll = false;
		 vida -= 1;
		 yield return new WaitForSeconds(.3f);
		 controll = true;
	 }
	 
	 
	 virtual public IEnumerator Hits () {
		 controll = false;
		 vida -= .5f;
		 yield return new WaitForSeconds(.3f);
		 controll = true;
	 }
	 
	 
	 virtual public IEnumerator Hitsm () {
		 
		GetComponent<Animation>().Play("HitImpact");
		GetComponent<Animation>()["HitImpact"].speed = 2;
		 controll = false;
		 vida -= 0.5f;
		 yield return new WaitForSeconds(1.5f);
		 controll = true;
	 }
	 
	 virtual public IEnumerator Hitm () {
		 GetComponent<Animation>().Play("HitImpact");
		GetComponent<Animation>()["HitImpact"].speed = 2;
		 controll = false;
		 vida -= 1;
		 yield return new WaitForSeconds(1.5f);
		 controll = true;
	 }
	 
	 virtual public IEnumerator istan () {
		 
		 						 // Costs 30 Ki and launches the body along lastdir at 100 units/s
		 						 // on layer 15; after 0.2 s, layer1, invisii and control are
		 						 // restored.
		 						 Ki -= 30;
								gameObject.layer = 15;
								GetComponent<Rigidbody>().velocity = new Vector3(100*lastdir,0,0);
								GetComponent<invisibilidadecontrol>().invisi();
								
								yield return new WaitForSeconds(0.2f);
								
								
									gameObject.layer = layer1;
									GetComponent<invisibilidadecontrol>().invisii();
									controll = true;
								istance = false;
	 }
}
