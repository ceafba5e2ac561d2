/*
 * Runs a fighting character: the controller2-style movement, jump, dash and flight, plus health,
 * hit stun, stronger falling with a speed cap, tapped and charged ki blasts, a three-hit melee
 * combo, and ki charging with three aura tiers. All input handling in Update runs only while
 * controll is true; trigger hits start Hit or Hitm, which clear controll for 0.3 s or 1 s and cost
 * one vida. doubletaptimer, atktimer and combotime all count down by Time.deltaTime and are
 * clamped at 0, and their zero or window checks gate dashes, blasts and combo steps. Coroutines
 * wait and then spawn prefabs or restore flags.
 */
using UnityEngine;
using System.Collections;

public class controller3 : MonoBehaviour 
{


	/// <summary>
	/// Hit points; each enemy hit removes 1 and reaching 0 destroys the object.
	/// </summary>
	public int vida;

	public float Ki;
	public float[] barsofki;
	public float kichargespeed;
	public float kimax;
	public GameObject[] auras;

	public bool controll;

    public int speed;
    public int jumpforce;
    public int rotspeed;
    public float dir;
	public int dir1;
	public float dirUp ;
	public int lastdir;

    public GameObject Downray;
    public float raysize;

    public bool grounded;

    public float doubletaptimer;
    public float doubletCooldown;

    public int dashforce;
    public bool dash;

    public GameObject auradash;

    public bool voando;


	public float atktimer;
	public float atkcooldown;

	public float kiblastCharge;
	public float kiblastChargeMax;
	public GameObject kiblastObj;
	public GameObject kiblastMaxObj;


	public GameObject[] atkObj;
	public int combo;
	public float combotime;
	public float combotimec;
	public bool nocombo;
	public float[] comboexectim;
	public GameObject target;

	public Vector3 vel;



	// Use this for initialization
	public void Start () 
    {
		auradash.active = false;

		 // Higher animation layers take priority, so attack and hit clips on layers 3 to 6 play
		 // over the idle clip on layer 1.
		 GetComponent<Animation>()[ "Dash_001" ].layer = 1;
		 GetComponent<Animation>()[ "Dash_004" ].layer = 3;
		 GetComponent<Animation>()[ "Dash_005" ].layer = 3;
		 GetComponent<Animation>()[ "Dash_007" ].layer = 4;
		 GetComponent<Animation>()[ "Dash_008" ].layer = 4;
		 GetComponent<Animation>()[ "Dash_009" ].layer = 4;
		 GetComponent<Animation>()[ "Dash_010" ].layer = 5;
		 GetComponent<Animation>()[ "Dash_011" ].layer = 6;





		controll = true;
    }



	public void OnTriggerEnter(Collider coli)
	{
		// Each trigger starts its own coroutine, so overlapping hits each cost 1; a Hitm at 0 s
		// and a Hit at 0.5 s give control back at 0.8 s, not at 1 s.
		if(coli.gameObject.tag == "EnemyAtk" )
		{
			StartCoroutine(Hit());

		}
		
		
		if(coli.gameObject.tag == "EnemyAtkMax")
		{
			StartCoroutine(Hitm());
		}

	}







    public void Update()
    {

		if(controll)
		{


		GetComponent<Animation>() [ "Dash_007" ].speed =2;

		// Destroy is carried out after the current frame's updates, so the rest of this Update
		// still runs once.
		if(vida<=0)
		{
			vida = 0;
			Destroy (this.gameObject);
		}


		vel = GetComponent<Rigidbody>().velocity  ;

		// dir1 is the sign of last frame's axis, so any tilt, even 0.2, moves at full speed.
		if(dir > 0)
		{
			dir1 = 1 ;
		}
		if(dir < 0)
		{
			dir1 = -1 ;
		}
		if(dir == 0)
		{
			dir1 = 0 ;
		}

		if (dir1 > 0 )
		{
			transform.localScale =  new Vector3(1f, 1f, 1f);
		}
		if(dir1 < 0 )
		{
			 transform.localScale =  new Vector3(-1f,1f,1f);
		}
        RaycastHit raycast = new RaycastHit();
       
        if( Physics.Raycast(Downray.transform.position, Downray.transform.forward, out raycast, raysize))
        {
			// Only colliders tagged "Ground" set grounded; a hit on anything else clears it.
			if( raycast.collider.tag == "Ground")
			{
            grounded = true;
			voando = false;
				
			}
			else
			{
			grounded = false;
			}
        }

        else

        {
			// Logs each frame in which the ray hits nothing.
			Debug.Log("saiu");
            grounded = false;
        }

        Debug.DrawRay(Downray.transform.position, Downray.transform.forward * raysize, Color.red);

		if(grounded)
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		}

		if(dir1 ==-1)
		{
			lastdir = dir1 ;
		}
		if(dir1 == 1)
		{
			lastdir = dir1  ;
		}

		dir = Input.GetAxis("Horizontal");


		if(dir != 0)
			{
			GetComponent<Animation>().CrossFade("Dash");
			}

		// Horizontal input is skipped while dashing so it does not overwrite the dash velocity.
		if(!dash)
        GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, GetComponent<Rigidbody>().velocity.y, 0);



		if(GetComponent<Rigidbody>().velocity == Vector3.zero )
			{
				GetComponent<Animation>().CrossFade("Dash_001");
			}
		if (Input.GetButtonDown("Jump") && doubletaptimer > 0)
		{
			StartCoroutine( Dash());
			GetComponent<Animation>().CrossFade("Dash_004");
		}


        if (Input.GetButtonDown("Jump") && grounded)
        {

			 doubletaptimer = doubletCooldown ;
			 GetComponent<Rigidbody>().velocity = new Vector3(speed* dir1, jumpforce,0 );
			 GetComponent<Animation>().CrossFade("Dash_002");
            
           


        }

		

		if(!grounded)
		{
			// Each falling frame multiplies Y by 1.05, so -2 becomes -2.1, then -2.205, and so on
			// until the cap below.
			if( GetComponent<Rigidbody>().velocity.y < 0 && !dash )
			{
			GetComponent<Animation>().CrossFade("Dash_003");
			Vector3 fall = GetComponent<Rigidbody>().velocity;
			fall.y = GetComponent<Rigidbody>().velocity.y * 1.05f;
			GetComponent<Rigidbody>().velocity  =  fall;
			}
		}

		// Caps downward speed at 13 units per second in every state.
		if(GetComponent<Rigidbody>().velocity.y < -13)
		{
			Vector3 clamp = GetComponent<Rigidbody>().velocity;
			clamp.y = -13;
			GetComponent<Rigidbody>().velocity  =  clamp;
		}


		if (doubletaptimer > 0)
		{
			doubletaptimer -= Time.deltaTime;

		}
		if(doubletaptimer <= 0)
		{
			doubletaptimer =0;
			dash = false;
		}
       


		if(dash)
		{
			 
			GetComponent<Rigidbody>().velocity = new Vector3(dashforce * lastdir, 0, 0);
			auradash.active = true;
		}
		if(!dash)
		{
			auradash.active = false;
		}
		dirUp = Input.GetAxis("Vertical");

		if(dirUp > 0 && !grounded && !voando)
		{
			voando = true;




		}
		if(voando)
		{
		if(GetComponent<Rigidbody>().velocity.y > 0)
		{
			GetComponent<Animation>().CrossFade("Dash_006");
		}
             // The dash check comes before the re-arm below, so in flight the first Jump press
             // only opens the window and a second press inside it dashes.
             if (Input.GetButtonDown("Jump") && doubletaptimer > 0)
             {
				StartCoroutine( Dash());
				GetComponent<Animation>().CrossFade("Dash_004");
             }

			if(Input.GetButtonDown("Jump"))
			doubletaptimer = doubletCooldown ;

             if(dirUp ==0)
             {
				// The hover also freezes Z, on top of Y and rotation.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;

             }
             else
             {
				GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezeRotation;
             }
		// Flight velocity is skipped during a dash, so a dash in flight keeps its level speed.
		if(!dash)
				GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, speed * dirUp, 0 );

			

		}
		if(Input.GetAxis("Horizontal") !=0)
		{
			transform.rotation = Quaternion.LookRotation( GetComponent<Rigidbody>().velocity-  transform.up );

			Quaternion rotx = transform.rotation ;
			rotx.x = 0 ;
			transform.rotation = rotx ;
			Quaternion rotz = this.transform.rotation;
			rotz.z = 0;
			transform.rotation = rotz;


		}

		// A press fires only when atktimer is back at 0; the started Kiblast spawns only if the
		// button has been let go or just tapped by 0.3 s later.
		if(Input.GetButtonDown("Magic") && atktimer == 0)
		{
			GetComponent<Animation>().CrossFade("Dash_005");
			atktimer = atkcooldown;
			StartCoroutine(Kiblast());
		}

		// Charge grows by seconds held and is clamped to kiblastChargeMax just below.
		if(Input.GetButton("Magic") )
		{
			kiblastCharge += Time.deltaTime;
		}
		
		if(kiblastCharge > kiblastChargeMax)
		{
			kiblastCharge = kiblastChargeMax ;
		}
		
		// With max 2, holding 1 s starts Kiblast on release, and its delayed check passes because
		// the charge is reset to 0 below. Holding 2 s or more clamps the charge to exactly 2,
		// which fires KiblastMax. Holding under 0.3 s leaves firing to the press's coroutine.
		if(Input.GetButtonUp("Magic"))
		{
			GetComponent<Animation>().CrossFade("Dash_005");
			if(kiblastCharge > 0.3f && kiblastCharge < kiblastChargeMax)
			StartCoroutine(Kiblast());
			
			if(kiblastCharge == kiblastChargeMax )
			{
				StartCoroutine(KiblastMax());
			}
			kiblastCharge = 0;
		}
		if(atktimer > 0)
		{
			atktimer -= Time.deltaTime;
		}

		// Clamping to exactly 0 lets the atktimer == 0 test above pass again.
		if(atktimer <0 )
		{
			atktimer = 0;
		}
		// Every unlocked press raises combo even if no step plays. Step 1 needs combotime at 0;
		// steps 2 and 3 need it between 0 and 0.5. With combotimec 1, the next press must come 0.5
		// to 1 s after the previous hit.
		if(Input.GetButtonDown("Attack") && !nocombo )
		{
			combo += 1;

			if(combotime == 0 && combo == 1)
			{
				GetComponent<Animation>().Play("Dash_009");
				StartCoroutine(atk());
			}
			if(combotime >0 && combotime <0.5f && combo == 2)
			{
				GetComponent<Animation>().Play("Dash_010");
				StartCoroutine(atk());
			}
			if(combotime >0 && combotime <0.5f && combo == 3)
			{
				GetComponent<Animation>().Play("Dash_011");
				StartCoroutine(atk());
				combo = 0;
			}

		}
		if(combotime > 0)
		{
			combotime -= Time.deltaTime;
		}
		// When the window runs out the combo starts over from the first hit.
		if(combotime <0)
		{
			combotime = 0;
			combo = 0 ;
		}



		if(combo > 3)
		{
			combo = 0;
		}
		// Holding Ki adds kichargespeed per second; releasing hides all three auras, and the tier
		// checks below may turn one back on.
		if(Input.GetButton("Ki"))
		{
			Ki += Time.deltaTime * kichargespeed;
			GetComponent<Animation>().Play("Dash_012");
			GetComponent<Animation>().Stop("Dash_001");
			auras[1].active = true;
		}
		else
		{
			auras[1].active = false;
			auras[2].active = false;
			auras[3].active = false;
		}
		if(Ki > kimax)
		{
			Ki =  kimax;
		}
		// Tier bounds are exclusive, so at exactly 300 or 400 no new tier turns on.
		if(Ki > 100 && Ki < 300 )
		{
			auras[1].active = true;
		}
		if(Ki > 300 && Ki < 400)
		{
			auras[2].active = true;
			auras[1].active = false;
			auras[3].active = false;
		}
		if(Ki > 400 && Ki < 500)
		{
			auras[3].active = true;
			auras[1].active = false;
			auras[2].active = false;
		}

		if(Ki < 0 )
		{
			Ki = 0 ;
		}
	


		}
		// While stunned, only the hit animation plays, at double speed.
		if(!controll)
		{
			GetComponent<Animation>().CrossFade("Dash_008");
			GetComponent<Animation>()["Dash_008"].speed = 2 ;
		}
    }
    public IEnumerator Dash()
    {
		yield return new WaitForSeconds(0.1f);	

		dash = true;

    }


	/// <summary>
	/// The code before the first yield runs at once inside StartCoroutine, so combo is read before
	/// Update resets it to 0 after the third hit. atkObj and comboexectim are indexed 1 to 3.
	/// </summary>
	public IEnumerator atk()
	{
		combotime = combotimec ;

		if( combo == 1)
		{
			Instantiate(atkObj[combo], this.transform.position, this.transform.rotation );
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[1]);
			nocombo = false;
		}
		if(combo == 2)
		{
			Instantiate(atkObj[combo], this.transform.position, this.transform.rotation );
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[2]);
			nocombo = false;
		}

		if(combo == 3)
		{
			Instantiate(atkObj[combo], this.transform.position, this.transform.rotation );
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[3]);
			nocombo = false;
		}
	}


	public IEnumerator Kiblast()
	{
		yield return new WaitForSeconds(0.3f);
		// A blast from a tap fires only if the charge has not yet reached 0.3 s, that is the
		// button was released or just tapped; a charge still building is left to the release.
		if(kiblastCharge < 0.3f )	
		{
		// The blast spawns at target's position and rotation, not at this body.
		Instantiate(kiblastObj, target.transform.position, target.transform.rotation );

		kiblastCharge = 0;
		}



	}
	public IEnumerator KiblastMax()
	{
		yield return new WaitForSeconds(0.3f);
		Instantiate(kiblastMaxObj, target.transform.position, target.transform.rotation );
		
	}
	public IEnumerator Hit()
	{
		controll = false;
		vida-= 1;
		yield return new WaitForSeconds(0.3f);
		controll = true;
		
	}
	/// <summary>
	/// Costs the same 1 vida as Hit but keeps control off for 1 s instead of 0.3 s.
	/// </summary>
	public IEnumerator Hitm()
	{
		controll = false;
		vida-= 1;
		yield return new WaitForSeconds(1);
		controll = true;
		
	}



}
