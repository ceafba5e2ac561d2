/*
 * Drives a player character in a side-scrolling 3D scene from cross-platform input, covering
 * movement, jumping, dashing, flight, a Ki energy resource, a three-hit combo, ki blasts, a
 * charged special, staged transformations, pickups and damage. Update does nearly all the work
 * each frame, and the coroutines apply the timed parts of each action. The shared controll flag
 * gates most of Update and all trigger damage; the hit coroutines and istan clear it and later set
 * it back. Start must run first, because it sets animation layers and caches maxvida, layer1,
 * canvas and the saved coin count.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class Vegetacontroller1 : MonoBehaviour
{
	/// <summary>
	/// Health. Start copies its inspector value into maxvida, so that value is the cap. Update
	/// clamps it to the range 0..maxvida and destroys the object when it reaches 0.
	/// </summary>
	public float vida;
	public float maxvida;
	public float Ki;
	public float Kichargefunc;
	/// <summary>
	/// Form index from 0 to 3, used to pick entries in auras and auradash. TransformSSJ raises it,
	/// and Update sets it back to 0 when it sees Ki below zero.
	/// </summary>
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

	/// <summary>
	/// Double-tap window. A grounded jump opens it, a second Jump press while it is still positive
	/// starts a dash, and when it runs down to 0 the dash ends.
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

	public GameObject[] chargeFF;

	public GameObject[] atkObj;

	/// <summary>
	/// Counts Attack presses. Values 1 to 3 select Attack1 to Attack3 and the atkObj entry that atk
	/// spawns.
	/// </summary>
	public int combo;
	
	public float combotime;
	
	public float combotimec;

	public bool nocombo;
	
	public float [] comboexectim;
	
	public bool istance;
	
	public GameObject target;
	
	public Vector3 vel;

	/// <summary>
	/// Original layer, saved by Start so istan can restore it after its temporary layer switch.
	/// </summary>
	public int layer1;

	public bool transformado;

	public Color cor;

	public GameObject[] aurasDash;

	public int coin;

	public GameObject canvas;

	// Use this for initialization
	public void Start () {
		// chargeFF needs at least two entries and auradash at least four, since Start indexes them
		// directly.
		chargeFF[0].active = false;
		chargeFF[1].active = false;
		gameObject.name = "Han";
		canvas = GameObject.Find ("Canvas");
		// Restores the saved coin count. Update writes it back every frame.
		coin = PlayerPrefs.GetInt ("Coins");
		maxvida = vida;
		layer1 = gameObject.layer;
		for (int i=0;i < 4;i++)
			auradash[i].active = false;
		// In the legacy Animation system a higher layer takes priority, so HitImpact on layer 8
		// overrides the attack and movement clips.
		GetComponent<Animation>()["StopFlying"].layer = 1;
		GetComponent<Animation>()["Flying"].layer = 2;
		GetComponent<Animation>()["Dash"].layer = 3;
		GetComponent<Animation>()["EnergiShoot"].layer = 3;
		GetComponent<Animation>()["Falling"].layer = 4;
		GetComponent<Animation>()["HitImpact"].layer = 8;
		GetComponent<Animation>()["Attack1"].layer = 4;
		GetComponent<Animation>()["Attack2"].layer = 5;
		GetComponent<Animation>()["Attack3"].layer = 6;
		GetComponent<Animation>()["FinalFlash"].layer = 7;
		controll = true;
	}
	
	// Update is called once per frame
	public void Update () {
		// Pins z to 0 so the body stays in the play plane, and caps height at 28.
		transform.position = new Vector3(transform.position.x,transform.position.y,0);
		if(transform.position.y >28)
		{
			transform.position = new Vector3(transform.position.x,28,transform.position.z);
		}
		canvas.GetComponent<energybar>().energy = Ki;
		canvas.GetComponent<energybar>().life = vida;
		PlayerPrefs.SetInt ("Coins", coin);
		// The Istance button starts istan. Clearing controll makes the gated block below skip
		// until istan sets it back, and istance stops a second start.
		if(CrossPlatformInputManager.GetButtonDown("Istance") && !istance)
		{
			controll = false;
			istance = true;
			StartCoroutine(istan());
		}

		if(controll) 
		{
		// While on a ramp, velocity.y drops by a further 2 each frame to hold the body against the
		// slope.
		if(naRampa)
			{
				GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y-2, GetComponent<Rigidbody>().velocity.z);
			}
		GetComponent<Animation>()["Falling"].speed = 2;

		// Destroy is deferred to the end of the frame, so the rest of this Update still runs.
		if (vida <= 0) {
			vida = 0;
			Destroy (gameObject);
		}
				
		if (vida >= maxvida)
			vida = maxvida;
		
			if(Ki < 0) {
				transformado = false;
				SSJform = 0;
				Ki = 0;
		}
		// With no Ki, flight ends and the Y freeze from hovering is lifted.
		if(Ki == 0)
			{
				voando = false;
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			}
		vel = GetComponent<Rigidbody>().velocity;

		// dir is read further down, so dir1 follows the previous frame's input. On the first frame
		// of a right press, dir1 is still 0.
		if(dir > 0)
			dir1 = 1;
		if(dir < 0)
			dir1 = -1;
		if(dir == 0)
			dir1 = 0;
		if(dir1 > 0)
			transform.localScale = new Vector3(1,1,1);
		if(dir1 < 0)
			transform.localScale = new Vector3(-1,1,1);
		
		// Ground and ramp are tested with two separate casts. A miss on either clears grounded,
		// and a hit whose tag is neither clears both flags.
		RaycastHit hit = default(RaycastHit);
		if(Physics.Raycast(Downray.transform.position, Downray.transform.forward,out hit, raysize)){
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
		}else{
			Debug.Log("saiu");
			grounded = false;
		}

		if(Physics.Raycast(Downray.transform.position, Downray.transform.forward,out hit, raysize)){
			if(hit.collider.tag == "Rampa")
				{
					grounded = true;
					voando = false;
					naRampa = true;
				}
		}else{
			Debug.Log("saiu");
			naRampa = false;
			grounded = false;
		}
		Debug.DrawRay(Downray.transform.position, Downray.transform.forward*raysize, Color.red);
		if(grounded == true)
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

		// lastdir keeps the last nonzero facing, so dash and istan still have a direction when
		// there is no input.
		if(dir1 == -1)
			lastdir = dir1;
		if(dir1 == 1)
			lastdir = dir1;

		dir = CrossPlatformInputManager.GetAxis("Horizontal");
		if(dir != 0)
			GetComponent<Animation>().CrossFade("Flying");
		
		// Horizontal speed is set directly from the sign of the input. An axis value of 0.3 still
		// gives the full speed*1.
		if(dash == false)
			GetComponent<Rigidbody>().velocity = new Vector3(speed*dir1,GetComponent<Rigidbody>().velocity.y,0);


		if(GetComponent<Rigidbody>().velocity == Vector3.zero)
			GetComponent<Animation>().CrossFade("StopFlying");
		
		// A grounded jump sets doubletaptimer, and a second press inside that window with Ki above
		// 0 starts Dash. This check runs before the jump check, so the first press only opens the
		// window.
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

		// Extra downward pull of fallingforce per second on top of physics gravity. Fall speed is
		// then capped at 17.
		if(grounded == false && dash == false)
		{
			if(GetComponent<Rigidbody>().velocity.y < 0)
				GetComponent<Animation>().CrossFade("Falling");
			GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x,
			                                                 GetComponent<Rigidbody>().velocity.y - Time.deltaTime * fallingforce, GetComponent<Rigidbody>().velocity.z);
		}
		if(GetComponent<Rigidbody>().velocity.y < -17)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x,
			                                                 -17, GetComponent<Rigidbody>().velocity.z);
		}
		// Once the timer reaches 0 the dash ends, so a dash lasts from Dash's 0.1 s delay until
		// the rest of the window expires.
		if(doubletaptimer > 0)
			doubletaptimer -= Time.deltaTime;
		if(doubletaptimer <= 0){
			doubletaptimer = 0;
			dash = false;
		}
				
		if(dash == true) 
		{
			GetComponent<Rigidbody>().velocity = new Vector3(dashforce*lastdir,0,0);

			// Only the entry at index SSJform is switched; the other dash auras are left as they
			// are.
			for(int j=0;j < 4;j++)
			{
				if(j == SSJform)
					auradash[j].active = true;
			}
		}
		if(dash == false)
		{
			for(int i=0;i < 4;i++)
			{
				if(i == SSJform)
					auradash[i].active = false;
			}
		}
		dirUp = CrossPlatformInputManager.GetAxis("Vertical");
		// Pressing up while airborne with Ki starts flight, which drains voandolowki Ki per second
		// unless transformed.
		if(dirUp > 0 && grounded == false && voando == false && Ki > 0)
			voando = true;

		if(voando == true)
		{
			if(!transformado)
				Ki -= Time.deltaTime*voandolowki;
				
			// In flight a dash needs Ki above 30, where on the ground it needs only Ki above 0.
			// Any Jump press reopens the window.
			if(CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 30)
			{
				StartCoroutine(Dash());
				GetComponent<Animation>().CrossFade("Dash");
			}
			
			if(CrossPlatformInputManager.GetButtonDown("Jump"))
				doubletaptimer = doubletCooldown;

				// With no vertical input the Y position is frozen so the body hovers. Otherwise it
				// moves at speed*dirUp.
				if(dirUp == 0)
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				else
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			if(dash == false)
				GetComponent<Rigidbody>().velocity = new Vector3(speed*dir1, speed*dirUp, 0);
		}

		if(CrossPlatformInputManager.GetAxis("Horizontal") !=0)
		{
			if(dir1 != 0)
			{
			// Faces along the velocity, then keeps only the y and w parts of the quaternion so
			// that only yaw remains.
			transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);

			transform.rotation = new Quaternion(
				0, 
				transform.rotation.y,
				0,
				transform.rotation.w);
			}
		}

		// A tap starts Kiblast, gated by atktimer. Holding accumulates kiblastCharge, and the
		// charge effect appears after 0.2 s.
		if(CrossPlatformInputManager.GetButtonDown("Magic") && atktimer == 0 && Ki > 0)
		{
			GetComponent<Animation>().Stop("StopFlying");
			GetComponent<Animation>().Stop("Flying");
			GetComponent<Animation>().CrossFade("EnergiShoot");
			atktimer = atkcooldown;
			StartCoroutine(Kiblast());
		}

		if(CrossPlatformInputManager.GetButton("Magic") && Ki > 0)
		{
			GetComponent<Animation>().Stop("StopFlying");
			GetComponent<Animation>().Stop("Flying");
			GetComponent<Animation>().CrossFade("EnergiShoot");
			kiblastCharge += Time.deltaTime;

			if(kiblastCharge > 0.2f)
				chargeKiBlast.active = true;
		}
		if(kiblastCharge > kiblastChargeMax)
			kiblastCharge = kiblastChargeMax;
		
		// Example: press, hold for 0.5 s, then release. The Kiblast started by the press checks at
		// 0.3 s, sees a charge of about 0.3 and does nothing. The release sees 0.5, which is
		// between 0.3 and max, and starts a new Kiblast, which finds the charge reset to 0 and
		// fires. A charge clamped to exactly kiblastChargeMax fires KiblastMax instead.
		if(CrossPlatformInputManager.GetButtonUp("Magic") )
		{
			if(Ki > 0)
			{
				GetComponent<Animation>().CrossFade("EnergiShoot");
				if(kiblastCharge > 0.3f && kiblastCharge < kiblastChargeMax)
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

		// The first step needs combotime at 0. Steps 2 and 3 need combotime between 0 and 0.5,
		// which is the last half second of the combotimec window that atk opens. A press outside
		// that range still raises combo, and combo is reset when the window expires.
		if(CrossPlatformInputManager.GetButtonDown("Attack") && nocombo == false)
		{
			combo++;
			if(voando == false)
				GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x,-3,GetComponent<Rigidbody>().velocity.z);

			if(combotime == 0 && combo ==1)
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
				GetComponent<Animation>().Play("Attack3");
				StartCoroutine(atk());
				// StartCoroutine runs atk up to its first yield straight away, so atk sees combo
				// as 3 before this reset.
				combo = 0;
			}
		}
		if(combotime > 0)
			combotime -= Time.deltaTime;
		
		if(combotime < 0)
		{
			combotime = 0;
			combo =0;
		}
		
		if(combo > 3)
			combo = 0;

		// The special needs Ki above 100 and a cooldown of 0. Especial then waits 0.3 s and
		// cancels itself if the button is still held, because transformCharge will have reached
		// 0.3.
		if(CrossPlatformInputManager.GetButtonDown("Especial") && Extimer == 0 && Ki > 100)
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

		if(transformCharge > 2)
			transformCharge = 2;
		if(CrossPlatformInputManager.GetButtonUp("Especial") && transformCharge == 2)
		{
			Debug.Log("adadad");
			// Ki needed to reach the next form: above 300 from form 0, above 400 from form 1, and
			// at least 500 from form 2. Form 3 is the last.
			if(Ki > 300 && SSJform == 0)
				StartCoroutine(TransformSSJ());
			else if(Ki > 400 && SSJform == 1)
				StartCoroutine(TransformSSJ());
			else if(Ki >= 500 && SSJform == 2)
				StartCoroutine(TransformSSJ());
			transformCharge = 0;
		}

		// auras[0] is not set here; the Ki charge code below shows and hides it.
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
		// This runs every frame, even without control. Holding Attack for more than 0.2 s while
		// untransformed charges Ki and locks input. With a kichargespeed of 60 the rate is 60/s
		// below 300, 20/s from 300 to 400 and 15/s above that. The same press also counts as a
		// combo press above.
		if(CrossPlatformInputManager.GetButton("Attack") && !transformado)
		{
			Kichargefunc += Time.deltaTime;
			if(Kichargefunc > 0.2f)
			{
				controll = false;
				istance = true;
				if(Ki < 300)
					Ki += Time.deltaTime * kichargespeed;
				if(Ki >= 300 && Ki < 400)
					Ki += (Time.deltaTime * kichargespeed)/3;
				if(Ki >= 400)
					Ki += (Time.deltaTime * kichargespeed)/4;

				GetComponent<Animation>().Play("Charge");

				GetComponent<Animation>().Stop("StopFlying");

				if(SSJform == 0)
					auras[0].active = true;
			}

			
		}
		else
		{
			auras[0].active = false;
		}
		// Control comes back only if the press became a charge. A short tap leaves controll as it
		// was.
		if(CrossPlatformInputManager.GetButtonUp("Attack"))
			{
				if(Kichargefunc > 0.2f)
					controll = true;
				Kichargefunc = 0;
				istance = false;
			}
		if (Ki > kimax)
			Ki = kimax;
		
		if (Ki < 0)
			Ki = 0;

		// This drain runs after the clamp to 0, so Ki can end the frame negative. On the next
		// frame the check in the gated block sees Ki below zero and returns to base form.
		if(transformado)
		{
			if(SSJform == 1)
				Ki -= Time.deltaTime*15;
			if(SSJform == 2)
				Ki -= Time.deltaTime*12.5f;
			if(SSJform == 3)
				Ki -= Time.deltaTime*10;
		}
	}
	
	/// <summary>
	/// Damage and pickups apply only while controll is set, so the hit coroutines give brief
	/// immunity by clearing it. Pickups are matched by their clone name, and the extra health from
	/// a heart is capped by Update.
	/// </summary>
	public void OnTriggerEnter(Collider coli)
	{
		if(controll)
		{
		if(coli.gameObject.tag == "EnemyAtk")
			StartCoroutine(Hit());
		if(coli.gameObject.tag == "EnemyAtkMax")
			StartCoroutine(Hitm());
		if(coli.gameObject.tag == "EnemyAtkSimple")
			StartCoroutine(Hits());
		if(coli.gameObject.tag == "EnemyAtkSimpleMax")
			StartCoroutine(Hitsm());
		
		if(coli.gameObject.name == "Heart(Clone)")
			{
				vida += 1;
				Destroy(coli.gameObject);
			}
		if(coli.gameObject.name == "Coin(Clone)")
			{
				coin++;
				Destroy(coli.gameObject);
				PlayerPrefs.SetInt ("Coins", coin);
			}
		}
	}
	
	/// <summary>
	/// The Ki cost is taken at once. The dash flag turns on after 0.1 s and lasts until
	/// doubletaptimer runs out.
	/// </summary>
	public IEnumerator  Dash ()
	{
		
		if(!transformado)
		Ki -= 30;
		yield return new WaitForSeconds(.1f);
		dash = true;
	}
	
	/// <summary>
	/// Reopens the combo window, spawns atkObj[combo] and blocks more presses for
	/// comboexectim[combo] seconds. Both arrays need entries 1 to 3.
	/// </summary>
	public IEnumerator  atk ()
	{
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
	
	/// <summary>
	/// After 0.3 s it fires only if no charge is building, so a tap that turns into a hold fires
	/// nothing here.
	/// </summary>
	public IEnumerator  Kiblast ()
	{
		
		yield return new WaitForSeconds(.3f);
		if(kiblastCharge < 0.3f)
			{
			if(!transformado)
				Ki -= 20;

			Instantiate(kiblastObj,target.transform.position,target.transform.rotation);
			kiblastCharge = 0;
			}
	}
	
	/// <summary>
	/// Cost is taken at once, and the blast appears at target after 0.3 s.
	/// </summary>
	public IEnumerator  KiblastMax ()
	{
		if(!transformado)
		Ki -= 30;

		yield return new WaitForSeconds(.3f);
		Instantiate(kiblastMaxObj,target.transform.position,target.transform.rotation);
	
	}
	
	/// <summary>
	/// The 100 Ki cost applies even while transformed. The whole sequence takes about 2.3 s when it
	/// fires.
	/// </summary>
	public IEnumerator  Especial ()
	{
		yield return new WaitForSeconds(.3f);
		
		if(transformCharge < 0.3f)
			{
				GetComponent<Animation>().Play("FinalFlash");
				chargeFF[0].active = true;
				chargeFF[1].active = true;
				yield return new WaitForSeconds(1.5f);
				chargeFF[0].active = false;
				chargeFF[1].active = false;
				Ki -= 100;
				Instantiate(EspecialObj,target.transform.position,target.transform.rotation);
				yield return new WaitForSeconds(.5f);
			}
		
	}
	
	/// <summary>
	/// No Ki is spent here. The cost comes from the per-form drain in Update while transformado is
	/// set.
	/// </summary>
	public IEnumerator  TransformSSJ ()
	{
		transformado = true;

		SSJform++;
		
		Instantiate(transformedEffect,transform.position,transform.rotation);
		rotki.active = true;
		yield return new WaitForSeconds(1);
		rotki.active = false;

	}
	
	/// <summary>
	/// Light hit: 1 damage with 0.3 s of stun.
	/// </summary>
	public IEnumerator  Hit ()
	{
		controll = false;
		vida -=1;
		yield return new WaitForSeconds(.3f);
		controll = true;
	}
	
	public IEnumerator  Hits ()
	{
		controll = false;
		vida -=0.5f;
		yield return new WaitForSeconds(.3f);
		controll = true;
	}
	
	/// <summary>
	/// Heavier variant: plays HitImpact at double speed and stuns for 1.5 s.
	/// </summary>
	public IEnumerator  Hitsm ()
	{
		GetComponent<Animation>().Play("HitImpact");
		GetComponent<Animation>()["HitImpact"].speed = 2;
		controll = false;
		vida -=0.5f;
		yield return new WaitForSeconds(1.5f);
		controll = true;
	}
	
	public IEnumerator  Hitm ()
	{
		GetComponent<Animation>().Play("HitImpact");
		GetComponent<Animation>()["HitImpact"].speed = 2;
		controll = false;
		vida -=1;
		yield return new WaitForSeconds(1.5f);
		controll = true;
	}
	
	/// <summary>
	/// Costs 30 Ki with no check and moves the body at 100*lastdir on layer 15 for 0.2 s. It then
	/// restores the saved layer and gives control back.
	/// </summary>
	public IEnumerator  istan ()
	{
		Ki -=30;
		gameObject.layer = 15;
		GetComponent<Rigidbody>().velocity = new Vector3(100*lastdir,0,0);
		GetComponent<invisibilidadecontrol>().invisi();
		yield return new WaitForSeconds(.2f);
		gameObject.layer = layer1;
		GetComponent<invisibilidadecontrol>().invisii();
		controll = true;
		istance = false;
	}
		
}
