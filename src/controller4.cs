/*
 * Drives a side-view player character each frame from Unity input: running, a ground ray check,
 * jumping, a double-tap dash, free flight, ki blasts, a three-hit melee combo, ki charging and
 * stepped transformations with matching auras. Update reads input and writes the Rigidbody
 * velocity and constraints directly. Short coroutines set flags such as dash, nocombo and controll
 * after a delay, and Update reads those flags on later frames. Enemy trigger hits cost one vida
 * and clear controll for a moment. While controll is false, Update only plays a stun animation and
 * its own timers pause.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class controller4 : MonoBehaviour {

	/// <summary>
	/// Hit points; each enemy trigger removes one, and at zero or below Update destroys the object.
	/// </summary>
	public int vida;
	
	/// <summary>
	/// Clamped each frame to between 0 and kimax; the transformation thresholds of 300, 400 and 500
	/// read it.
	/// </summary>
	public float Ki;
	/// <summary>
	/// Current form, 0 to 3; each full-charge release of "Especial" can raise it by one, and it
	/// picks which of auras[1..3] shows.
	/// </summary>
	public int SSJform;
	public float [] barsofki;
	/// <summary>
	/// Seconds "Especial" has been held, capped at 2; it is cleared only by a release at the full
	/// 2, so shorter holds add up across presses.
	/// </summary>
	public float transformCharge;
	public float kichargespeed;
	public float kimax;
	/// <summary>
	/// Needs at least four entries: index 0 is the base ki-charge aura, and 1 to 3 belong to forms
	/// 1 to 3.
	/// </summary>
	public GameObject[] auras;
	
	public bool controll;

	public int speed;
	public int jumpforce;
	public  int rotspeed;
	/// <summary>
	/// Raw "Horizontal" axis; dir1 is its sign (-1, 0 or 1), so running speed is speed or zero
	/// whatever the stick tilt, e.g. speed 8 with axis 0.3 gives 8.
	/// </summary>
	public  float dir;
	public int dir1;
	public float dirUp;
	
	/// <summary>
	/// Last nonzero dir1, so a dash from a standstill still goes the way the character last faced.
	/// </summary>
	public int lastdir;
	
//------------- Ground distance
	public GameObject Downray;
	public float raysize;
	
	public bool grounded;
	
	//--------------- Dash
	public float doubletaptimer;
	public float doubletCooldown;
	public int dashforce;
	public bool dash;
	public GameObject auradash;
	
	//-------------------- flight
	public  bool voando;
	
	
	
	//--------------|| atks ||------------------
	public float atktimer;
	public float atkcooldown;
	
	/// <summary>
	/// Seconds "Magic" has been held, capped at kiblastChargeMax so an exact equality can detect a
	/// full charge.
	/// </summary>
	public float kiblastCharge;
	public float kiblastChargeMax;
	public GameObject kiblastObj;
	public GameObject kiblastMaxObj;
  
	/// <summary>
	/// Indexed by combo 1 to 3, so index 0 is never used; comboexectim is indexed the same way.
	/// </summary>
	public GameObject [] atkObj;
	
	public int combo;
	/// <summary>
	/// Counts down from combotimec after each combo hit; the next hit counts only while it is
	/// between 0 and 0.5, and going below zero resets combo.
	/// </summary>
	public float combotime;
	public float combotimec;
	public bool nocombo;
	public float []  comboexectim;
	
	/// <summary>
	/// Blasts spawn at this object's position and rotation, not at the character.
	/// </summary>
	public GameObject target;
	
	public Vector3 vel;
	
	// Use this for initialization
	public virtual void  Start (){
		auradash.active = false;
		// Puts the clips on layers so that higher-layer clips, such as the attacks on 4 to 6,
		// override the lower-layer idle and movement clips while they play.
		GetComponent<Animation>()["Dash_001"].layer = 1;
		GetComponent<Animation>()["Dash_004"].layer = 3;
		GetComponent<Animation>()["Dash_005"].layer = 3;
		GetComponent<Animation>()["Dash_007"].layer = 4;
		GetComponent<Animation>()["Dash_008"].layer = 4;
		GetComponent<Animation>()["Dash_009"].layer = 4;
		GetComponent<Animation>()["Dash_010"].layer = 5;
		GetComponent<Animation>()["Dash_011"].layer = 6;
		
		controll = true;
		
	}
	
	
	//---------------------------------------------
	public virtual void Update () {
		
	
		
		
		if (controll == true)
		{
			GetComponent<Animation>()["Dash_007"].speed = 2; // aura sp
			
			//------------------------------------------------
		if (vida <= 0)
		{
			vida = 0;
			// Destroy takes effect after the current frame, so the rest of this Update still runs.
			Destroy(gameObject);
		}
		
		vel = GetComponent<Rigidbody>().velocity;
		
		///-------------------------------
		
		if (dir > 0)
			dir1 = 1;
		if ( dir <  0)
			dir1 = -1;
		if (dir == 0)
		dir1 = 0;
		
		// A dir1 of zero leaves the scale as it was, so the character keeps facing its last way.
		if ( dir1 >  0)
			transform.localScale = new Vector3( 1  ,  1 ,  1);
		if ( dir1 <  0)
			transform.localScale = new Vector3(-1  ,  1 ,  1);
		
		// check if its on the ground
	
			
			RaycastHit hitter;
			if (Physics.Raycast( Downray.transform.position ,Downray.transform.forward,out hitter,raysize))// just playing with distances
			{	
				// Only a collider tagged "Ground" counts, and landing also ends flight.
				if (hitter.collider.tag ==  "Ground")
				{
					grounded = true;
					voando = false;
				}
				else
					grounded = false;
				
			}
			else
			{
				
				Debug.Log("saiu");
				grounded = false;
			}
			
			Debug.DrawRay(Downray.transform.position, Downray.transform.forward * raysize ,Color.red);
		
			// Grounded constraints leave Y free, which lifts the Y lock that hovering may have
			// set.
			if (grounded == true)
				GetComponent<Rigidbody>().constraints =  RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionZ;
				
	
		
		//Animações
		//--------------------------------------------------------
		if (dir1 ==-1)
			lastdir = dir1;
		if (dir1 ==1)
			lastdir = dir1;
		
		
		
		// Read after dir1 was derived above, so movement and facing this frame use the previous
		// frame's axis value.
		dir = Input.GetAxis("Horizontal");
		
		
		if (dir != 0)
			GetComponent<Animation>().CrossFade("Dash");
			
			
		
		
		
		
		
		
		
		// Velocity is set, not added, so x is exactly speed*dir1 and only y keeps what physics
		// made; a dash skips this and uses its own velocity below.
		if (dash != true)
			GetComponent<Rigidbody>().velocity =  new Vector3(speed*dir1, GetComponent<Rigidbody>().velocity.y, 0);; //movimento lateral -----------
		
		//--------------------------------------------------
		
		if (GetComponent<Rigidbody>().velocity == Vector3.zero) // idle
			GetComponent<Animation>().CrossFade("Dash_001");
			
		
		
		
			
			
			
		//--------------------------------------------------------
		//Pulo--duplo----banner
		// Chão
		if (Input.GetButtonDown("Jump") &&  doubletaptimer > 0){ // Dash
			// Tested before the grounded jump below sets the timer, so the first press only jumps
			// and only a second press within doubletCooldown dashes; the dash flag itself turns on
			// 0.1 s later.
			StartCoroutine(Dash());
			GetComponent<Animation>().CrossFade("Dash_004"); // Dash
		}
		
			
		
		if (Input.GetButtonDown("Jump")  && grounded)  {
				doubletaptimer = doubletCooldown;
			GetComponent<Rigidbody>().velocity =  new Vector3(speed*dir1,jumpforce, 0);
				GetComponent<Animation>().CrossFade("Dash_002"); // jump 
			}
		
		
		// Each falling frame scales downward speed by 1.05, so the effect depends on frame rate,
		// and the cap below stops it at -13: e.g. -10 becomes -10.5, then -11.03, and so on until
		// -13.
		if (grounded == false)
			if (GetComponent<Rigidbody>().velocity.y < 0 && dash != true) {
				GetComponent<Animation>().CrossFade("Dash_003");
				Vector3 ve = GetComponent<Rigidbody>().velocity;
				ve.y = GetComponent<Rigidbody>().velocity.y * 1.05f;
				GetComponent<Rigidbody>().velocity = ve;
			}
		
		if (GetComponent<Rigidbody>().velocity.y <  - 13)
			{
				Vector3 ve = GetComponent<Rigidbody>().velocity;
				ve.y = -13;
				GetComponent<Rigidbody>().velocity = ve;
			}
		///banner
		if (doubletaptimer > 0)
			doubletaptimer -= Time.deltaTime;
		
		if (doubletaptimer <= 0){
			doubletaptimer = 0;
			
			// The dash lasts only while doubletaptimer is above zero, so its length is what
			// remains of doubletCooldown after the 0.1 s start delay.
			dash = false;
			}
		
		///-------------------------------------
		
				
		if (dash == true)
				{
					// Zero y overrides gravity, so a dash travels flat.
					GetComponent<Rigidbody>().velocity =  new Vector3( dashforce * lastdir, 0 , 0);
					auradash.active = true;
				}
				
				if (dash == false)
					auradash.active = false;
		
		
		dirUp =Input.GetAxis("Vertical");
		
		if (dirUp > 0 && grounded != true && voando != true){
			voando = true;
		}
		
		if ( voando == true )
		{
			if ( GetComponent<Rigidbody>().velocity.y <= 0)
				GetComponent<Animation>().CrossFade("Dash_006");
				
			// In flight a second Jump press also dashes, and a Jump press here resets the timer
			// without ground, after the dash check.
			if (Input.GetButtonDown("Jump") &&  doubletaptimer > 0){ // Dash
				StartCoroutine(Dash());
				GetComponent<Animation>().CrossFade("Dash_004"); // Dash
				}
				
				if (Input.GetButtonDown("Jump"))
					doubletaptimer = doubletCooldown;
			 
			
			// With no vertical input the Y position is frozen so the character hovers; pressing up
			// or down frees Y and sets vertical speed to speed*dirUp, which, unlike x, keeps the
			// analog value.
			if (dirUp == 0)
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
			else
				GetComponent<Rigidbody>().constraints =  RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionZ;
			
			
			if (dash != true)
				GetComponent<Rigidbody>().velocity =  new Vector3(speed*dir1, speed*dirUp, 0);
				
			

			
		}
		
		if ( Input.GetAxis("Horizontal") != 0) // so vira quando se ta andando
		{
			// Faces the velocity, then zeroing the quaternion's x and z leaves only its y and w, a
			// turn about the vertical axis.
			transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
			  Quaternion rotx = transform.rotation;
          rotx.x = 0; 
          transform.rotation = rotx;
		  Quaternion rotz = transform.rotation;
          rotz.z = 0; 
          transform.rotation = rotz;
		}
		
	
		
		//--------------------------------------------------------
		// Atks
		//--------------------------------------------------------
		if (Input.GetButtonDown("Magic")  && atktimer == 0)
			{
				// Starts a Kiblast on the press itself; it fires only if the charge is still under
				// 0.3 some 0.3 s later, which is the case for a tap.
				GetComponent<Animation>().CrossFade("Dash_005");
				atktimer = atkcooldown;
				StartCoroutine(Kiblast());
			}
		
		if (Input.GetButton("Magic"))
			kiblastCharge += Time.deltaTime;
		
		if ( kiblastCharge > kiblastChargeMax)
				kiblastCharge = kiblastChargeMax;
				
				
		if (Input.GetButtonUp("Magic")){
			
			GetComponent<Animation>().CrossFade("Dash_005");
			// E.g. with kiblastChargeMax 1, a 0.5 s hold skips the press-time blast; this release
			// starts Kiblast, the charge is zeroed below, and the blast fires 0.3 s later. A hold
			// of 1 s or more fires KiblastMax instead.
			if (kiblastCharge > 0.3f && kiblastCharge < kiblastChargeMax)// fix charge
				StartCoroutine(Kiblast());
			if (kiblastCharge == kiblastChargeMax)
			StartCoroutine(KiblastMax());
			
			kiblastCharge = 0;}
				
		
		
			
		
		if (atktimer > 0)
			atktimer -=Time.deltaTime;
		
		// Clamps to exactly 0, which the Magic press test requires.
		if ( atktimer < 0)
			atktimer = 0;
		
		
		
		
		
		
		
		// combo rises on every accepted press, even one that plays nothing because it came too
		// early in the window.
		if (Input.GetButtonDown("Attack")  && nocombo != true)
			{
				combo ++;
				
				if ( combotime == 0 && combo ==1)
				{
					GetComponent<Animation>().Play("Dash_009");
					StartCoroutine(atk());
				}
				
				// With combotimec 1, for example, the second hit is accepted only between 0.5 and
				// 1 s after the first, and not while nocombo blocks presses.
				if ( combotime > 0 && combotime < 0.5f && combo == 2)
				{
					GetComponent<Animation>().Play("Dash_010");
					StartCoroutine(atk());
				}
				
				if ( combotime > 0 && combotime < 0.5f && combo == 3)
				{
					GetComponent<Animation>().Play("Dash_011");
					StartCoroutine(atk());
					// The start of atk runs inside StartCoroutine up to its first yield, so it has
					// already read combo as 3 before this reset.
					combo = 0;
				}
				
			}
		
		
		
		//atk timers
		if (combotime > 0)
			combotime -=Time.deltaTime;
		
		if ( combotime < 0 )
		{
			combotime = 0;
			combo = 0;
		}
		
		
		if(combo > 3)
			combo = 0;
			
		
			
		//----------------------
		
		//Especial
		
		
		if (Input.GetButton("Ki"))
		{
			Ki += (Time.deltaTime * kichargespeed);
			GetComponent<Animation>().Play("Dash_012");
			GetComponent<Animation>().Stop("Dash_001");
			
			if (SSJform == 0)
				auras[0].active = true;
		}
		
		
		else
		{
			// Releasing "Ki" hides every aura, and the form section below turns the current form's
			// aura back on in the same frame.
			auras[0].active = false;
			auras[1].active = false;
			auras[2].active = false;
			auras[3].active = false;
		}
			
			
			
		
		if (Ki > kimax)
			Ki = kimax;
		//--------------
		
		if (Input.GetButton("Especial"))
			transformCharge += Time.deltaTime;
		
		// Capping at exactly 2 lets the release test use equality.
		if (transformCharge > 2)
			transformCharge = 2;
		
		if (Input.GetButtonUp("Especial") && transformCharge == 2){
			if ( Ki  > 300 && SSJform == 0 ){
				
				if (SSJform == 0)
					TransformSSJ();
				
			}
			else if ( Ki  > 400 && SSJform == 1 ){
			
				if (SSJform == 1)
					TransformSSJ();
				
			}
			
			// Each threshold is checked only when the one before did not fire, so one release
			// raises SSJform by at most one step even when Ki is past several thresholds. Ki is
			// never spent here, so a later release can go up again.
			else if ( Ki >= 500 && SSJform == 2 ){
				
				if (SSJform == 2)
					TransformSSJ();
			}
			
			transformCharge = 0;
			
			}
			
			
		//----------
		// SSJ auras
			if ( SSJform == 1)
				{
					auras[1].active = true;
					auras[2].active = false;
					auras[3].active = false;
				}
			if ( SSJform == 2)
				{
					auras[1].active = false;
					auras[2].active = true;
					auras[3].active = false;
				}
			if ( SSJform == 3)
				{
					auras[1].active = false;
					auras[2].active = false;
					auras[3].active = true;
				}
		//------
		
		
		
		if ( Ki < 0)
			Ki = 0;
		}
		
		// While a hit coroutine holds controll false, none of the block above runs, so movement
		// input, timers and the vida check all pause.
		if (controll == false)
			{
			GetComponent<Animation>().CrossFade("Dash_008"); // charge atk
			GetComponent<Animation>()["Dash_008"].speed = 2; // charge atk
			}
		
		}
		
	
	
	
	
	public virtual void OnTriggerEnter ( Collider  coli   ){
		
		// "EnemyAtk" stuns for 0.3 s and "EnemyAtkMax" for 1 s, and each costs one vida.
		if (coli.gameObject.tag == "EnemyAtk"){
			
		 StartCoroutine(Hit());}
		 
		if (coli.gameObject.tag == "EnemyAtkMax")
		{
			StartCoroutine(Hitm());
		}
	
	}
	
	// coroutines
	// aqui tem durações e outras mecanicas
	
	
	public virtual IEnumerator Dash (){
		
		// Update clears dash again when doubletaptimer runs out, so this flag only matters if the
		// timer is still running after the delay.
		yield return new WaitForSeconds(0.1f);
		
		dash = true;
	}
	
	
	public virtual IEnumerator atk ()
	{
		// Restarts the combo window on each hit; nocombo then blocks further presses for
		// comboexectim[combo] seconds.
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
	
	 
	
	
	
	
	
	//----- kicontrol
	
	public virtual IEnumerator Kiblast ()
	{
		yield return new WaitForSeconds(0.300f);
		if (kiblastCharge < 0.3f){
			Instantiate(kiblastObj,target.transform.position,target.transform.rotation);
		// Clears the charge only with a blast, so a charge still held keeps building.
		kiblastCharge = 0;}
	}
	
	public virtual IEnumerator KiblastMax ()
	{
		// Spawns the full-charge blast 0.3 s after release with no further charge check.
		yield return new WaitForSeconds(0.300f);
		Instantiate(kiblastMaxObj,target.transform.position,target.transform.rotation);
	}
	
	

	
	// --------------------FORMS CONTROL ----------
	public virtual void TransformSSJ ()
	{
		// Called at most once per release, one form up each time.
		SSJform += 1;
	}
	
	
	//---hit coroutines
	
	public virtual IEnumerator  Hit ()
	{
		// Each hit restores controll when its own wait ends, so a short hit landing during a long
		// stun ends that stun early.
		controll = false;
		vida -= 1;
		yield return new WaitForSeconds(0.3f);
	 	controll = true;
	}
	
	public virtual IEnumerator  Hitm ()
	{
		controll = false;
		vida -= 1;
		yield return new WaitForSeconds(1);
	 	controll = true;
	}
}
