/*
 * Drives a side-scrolling player character from CrossPlatformInputManager input each frame:
 * running, jumping, double-tap dashes, flight paid for with Ki, ki blasts, a three-hit melee
 * combo, a special attack, form changes, a dodge and taking hits. Update runs all of this only
 * while controll is true, except the dodge press, Ki charging by holding Attack and the final Ki
 * clamp. The coroutines below lock and restore controll, set dash and nocombo and spend Ki, so
 * they share all their state with Update through the public fields. Start must run first, because
 * it assigns animation layers and records the physics layer that istan restores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityStandardAssets.CrossPlatformInput;


[Serializable]
public class controller8 : MonoBehaviour
{

    /// <summary>
    /// Hit points. Hit and Hitm each take one, and the object is destroyed at zero or below, but
    /// only during a frame with controll set.
    /// </summary>
    public int vida;
    /// <summary>
    /// Spent by dashes, blasts, flight, the special and the dodge, and clamped to 0..kimax at the
    /// end of every Update.
    /// </summary>
    public float Ki;
    /// <summary>
    /// Seconds Attack has been held. Charging starts once it passes 0.2, and it resets on release.
    /// </summary>
    public float Kichargefunc;
    /// <summary>
    /// Current form, 0 to 3. It selects which of auras[1..3] is shown and the Ki needed for the
    /// next TransformSSJ.
    /// </summary>
    public int SSJform;

    public float[] barsofki;

    /// <summary>
    /// Seconds Especial has been held, capped at 2. A release at exactly 2 attempts a
    /// transformation.
    /// </summary>
    public float transformCharge;

    public float kichargespeed;
    public float kimax;

    /// <summary>
    /// Index 0 is the charging aura and 1 to 3 belong to the forms, so at least four entries are
    /// needed.
    /// </summary>
    public GameObject[] auras;

    public GameObject rotki;

    /// <summary>
    /// False while stunned, dodging or charging. Update then skips movement and attacks.
    /// </summary>
    public bool controll;
    public int speed, jumpforce, rotspeed;
    public float dir, dirUp;
    public int dir1;
    public int lastdir;
    /// <summary>
    /// The ground rays start here and run raysize units along its forward axis.
    /// </summary>
    public GameObject Downray;
    public float raysize;
    public bool grounded;
    public bool naRampa;
    /// <summary>
    /// Counts down from doubletCooldown after a jump. While it is positive a second Jump press
    /// dashes, and dash is cleared once it reaches zero.
    /// </summary>
    public float doubletaptimer;
    public float doubletCooldown;
    public int dashforce;
    public bool dash;
    public GameObject auradash;
    public bool voando;
    /// <summary>
    /// Ki drained per second while flying.
    /// </summary>
    public float voandolowki;
    /// <summary>
    /// Cooldown shared by a Magic tap and by Especial; both require it to be exactly 0.
    /// </summary>
    public float atktimer;
    public float atkcooldown;
    public float kiblastCharge, kiblastChargeMax;
    public GameObject kiblastObj, kiblastMaxObj, chargeKiBlast, EspecialObj, especialui;
    public GameObject[] atkObj;

    /// <summary>
    /// Attack presses in the current chain. Inside atk it also indexes atkObj and comboexectim at 1
    /// to 3, so both need at least four entries.
    /// </summary>
    public int combo;
    public float combotime, combotimec;
    /// <summary>
    /// True while an atk step plays, so Attack presses are ignored.
    /// </summary>
    public bool nocombo;
    public float[] comboexectim;
    public bool istance;
    /// <summary>
    /// Spawn point for blasts and the special.
    /// </summary>
    public GameObject target;
    public Vector3 vel;

    public int layer1;



    public virtual void Start()
    {
        // istan moves the object to layer 15 for the dodge and restores this value afterwards.
        layer1 = gameObject.layer;
        auradash.active = false;
        // With legacy Animation a higher layer wins when clips blend, so, for example, Dash_008 on
        // layer 8 overrides Dash on layer 2 and Dash_001 on layer 1.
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

    public virtual void Update()
    {
        // Setting istance only once blocks a second press; istan clears it again after its 0.2 s
        // dodge.
        if (CrossPlatformInputManager.GetButtonDown("Istance") && !istance)
        {
            controll = false;
            istance = true;
            StartCoroutine(istan());
        }
        if (controll)
        {

            // Each frame on a ramp subtracts 2 from the vertical velocity, on top of gravity.
            if (naRampa)
            {

                Vector3 velocity = GetComponent<Rigidbody>().velocity;
                velocity.y = GetComponent<Rigidbody>().velocity.y - 2;
                GetComponent<Rigidbody>().velocity = velocity;

            }
            GetComponent<Animation>()["Dash_007"].speed = 2;

            // The check sits inside the controll block, so a character at zero vida is only
            // destroyed once control returns.
            if (vida <= 0)
            {
                vida = 0;

                Destroy(gameObject);
            }

            // Ki at 0 ends flight and resets the constraints to rotation only, which releases the
            // Y position lock set while hovering.
            if (!(Ki >= 0))
                Ki = 0;
            if (Ki == 0)
            {
                voando = false;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;
            }


            vel = GetComponent<Rigidbody>().velocity;

            // dir1 becomes the sign of dir: 1, -1 or 0. dir is read from the axis further down, so
            // this frame acts on the previous frame's input.
            if (!(dir <= 0))
                dir1 = 1;
            if (!(dir >= 0))
                dir1 = -1;
            if (dir == 0)
                dir1 = 0;
            // Mirroring the x scale flips the model toward the move direction. At 0 the last scale
            // stays.
            if (dir1 > 0)
                transform.localScale = new Vector3(1, 1, 1);
            if (dir1 < 0)
                transform.localScale = new Vector3(-1, 1, 1);

            RaycastHit hit = new RaycastHit();

            // First ray: a hit on a Ground-tagged collider lands the character and ends flight,
            // and any other hit clears the flags.
            if (Physics.Raycast(Downray.transform.position, Downray.transform.forward, out hit, raysize))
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
            else
            {

                Debug.Log("saiu");

                grounded = false;
            }

            // This second ray overwrites grounded: a miss clears both flags, and a hit on
            // "Rampa" sets both after the first ray cleared them.
            if (Physics.Raycast(Downray.transform.position, Downray.transform.forward, out hit, raysize))
            {
                if (hit.collider.tag == "Rampa")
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

            if (grounded)
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;

            // lastdir keeps the last nonzero direction, so dashes and the dodge still have a
            // direction when the axis is released.
            if (dir1 == -1)
                lastdir = dir1;
            if (dir1 == 1)
                lastdir = dir1;

            dir = CrossPlatformInputManager.GetAxis("Horizontal");

            if (dir != 0)
                GetComponent<Animation>().CrossFade("Dash");


            // Horizontal velocity is set outright from dir1, keeping vertical speed and zeroing z.
            // A dash sets its own velocity further down.
            if (!dash)
                GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, GetComponent<Rigidbody>().velocity.y, 0);


            if (GetComponent<Rigidbody>().velocity == Vector3.zero)
                GetComponent<Animation>().CrossFade("Dash_001");

            // A second Jump press before doubletaptimer runs out starts a dash; in flight only the
            // flight check below does. The timer is only armed by a grounded or flying jump.
            if (CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 0 && !voando)
            {
                StartCoroutine(Dash());

                GetComponent<Animation>().CrossFade("Dash_004");

            }

            // The dash check above only sees a timer armed by an earlier press, so the first press
            // jumps and arms the timer for the second.
            if (CrossPlatformInputManager.GetButtonDown("Jump") && grounded)
            {
                doubletaptimer = doubletCooldown;
                GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, jumpforce, 0);
                GetComponent<Animation>().CrossFade("Dash_002");
            }


            // Falling speed grows 5% per frame while airborne and not dashing, for example -2
            // becomes -2.1 and then -2.205, until the cap below.
            if (!grounded)
                if (GetComponent<Rigidbody>().velocity.y < 0 && !dash)
                {
                    GetComponent<Animation>().CrossFade("Dash_003");
                    Vector3 velocity = GetComponent<Rigidbody>().velocity;
                    velocity.y = GetComponent<Rigidbody>().velocity.y * 1.05F;
                    GetComponent<Rigidbody>().velocity = velocity;
                }

            if (GetComponent<Rigidbody>().velocity.y < -13)
            {

                Vector3 velocity = GetComponent<Rigidbody>().velocity;
                velocity.y = -13;
                GetComponent<Rigidbody>().velocity = velocity;
            }

            // dash stays true only while the timer is positive. With doubletCooldown 0.5 and the
            // second press 0.2 s after the jump, Dash sets dash at 0.3 s and this clears it at 0.5
            // s.
            if (doubletaptimer > 0)
                doubletaptimer -= Time.deltaTime;
            if (!(doubletaptimer > 0))
            {
                doubletaptimer = 0;
                dash = false;
            }


            // A dash replaces all velocity with a flat push along lastdir, which also zeroes
            // vertical speed.
            if (dash)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(dashforce * lastdir, 0, 0);
                auradash.active = true;
            }



            if (!dash)
                auradash.active = false;

            dirUp = CrossPlatformInputManager.GetAxis("Vertical");
            // Pressing up while airborne with Ki left starts flight.
            if (dirUp > 0)
            {
                if (!grounded)
                    if (!voando)
                    {

                        if (Ki > 0)
                            voando = true;
                    }
            }
            // While flying, Ki drops by voandolowki per second. When it reaches 0, flight ends on
            // the next controlled frame.
            if (voando)
            {
                Ki -= Time.deltaTime * voandolowki;

                if (GetComponent<Rigidbody>().velocity.y > 0)

                    GetComponent<Animation>().CrossFade("Dash_006");

                // In flight a dash needs more than 30 Ki. Every Jump press here refreshes the
                // timer, so two presses within doubletCooldown dash, and the dash then lasts about
                // doubletCooldown minus 0.1 s.
                if (CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && !(Ki <= 30))
                {
                    StartCoroutine(Dash());

                    GetComponent<Animation>().CrossFade("Dash_004");

                }
                if (CrossPlatformInputManager.GetButtonDown("Jump"))
                    doubletaptimer = doubletCooldown;

                // With no vertical input the Y position is frozen so the character hovers.
                // Otherwise it moves vertically at speed times the axis.
                if (dirUp == 0)
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;

                else
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;
                if (!dash)
                    GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, speed * dirUp, 0);

            }


            // The character faces along velocity minus the up vector, then the x and z parts of
            // the quaternion are zeroed, leaving only y and w, a turn about the vertical axis.
            if (CrossPlatformInputManager.GetAxis("Horizontal") != 0)
            {
                transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);

                Quaternion rotx = transform.rotation;
                rotx.x = 0;
                transform.rotation = rotx;

                Quaternion rotz = transform.rotation;
                rotz.z = 0;
                transform.rotation = rotz;
            }

            // A tap starts Kiblast. After 0.3 s it fires only if kiblastCharge is still under 0.3,
            // which holds when the button was released, because release resets the charge.
            if (CrossPlatformInputManager.GetButtonDown("Magic") && atktimer == 0 && Ki > 0)
            {
                GetComponent<Animation>().Stop("Dash_001");
                GetComponent<Animation>().Stop("Dash");
                GetComponent<Animation>().CrossFade("Dash_005");
                atktimer = atkcooldown;
                StartCoroutine(Kiblast());
            }

            if (CrossPlatformInputManager.GetButton("Magic") && Ki > 0)
            {
                GetComponent<Animation>().Stop("Dash_001");
                GetComponent<Animation>().Stop("Dash");
                GetComponent<Animation>().CrossFade("Dash_005");
                kiblastCharge += Time.deltaTime;
                if (kiblastCharge > 0.2f)
                    chargeKiBlast.active = true;
            }

            // The cap lets a long hold land exactly on kiblastChargeMax, which the equality test
            // below relies on.
            if (kiblastCharge > kiblastChargeMax)
                kiblastCharge = kiblastChargeMax;

            // With kiblastChargeMax 1.5, a 0.8 s hold fires a normal blast through Kiblast, a 2 s
            // hold is capped at 1.5 and fires KiblastMax, and a hold under 0.3 s relies on the
            // coroutine from the tap.
            if (CrossPlatformInputManager.GetButtonUp("Magic"))
            {
                if (Ki > 0)
                {

                    GetComponent<Animation>().CrossFade("Dash_005");
                    if (!(kiblastCharge <= 0.3f))
                        if (!(kiblastCharge >= kiblastChargeMax))
                            StartCoroutine(Kiblast());
                }
                  
                if (kiblastCharge == kiblastChargeMax)
                {
                    StartCoroutine(KiblastMax());
                    chargeKiBlast.active = false;
                }

                kiblastCharge = 0;
                chargeKiBlast.active = false;
            }

            // Counts down and snaps to exactly 0, which the Magic and Especial tests require.
            if (atktimer > 0)
                atktimer -= Time.deltaTime;
            if (!(atktimer >= 0))
                atktimer = 0;


 
            // combo is incremented before the steps are checked. With combotimec 1, the next press
            // plays a step only between 0.5 s and 1 s after the previous one. An earlier press
            // still increments combo without playing anything.
            if (CrossPlatformInputManager.GetButtonDown("Attack") && !nocombo)
            {
                combo++;

                if (combotime == 0 && combo == 1)
                {
                    GetComponent<Animation>().Play("Dash_009");
                    StartCoroutine(atk());
                }

                if (combotime > 0 && !(combotime >= 0.5f) && combo == 2)
                {
                    GetComponent<Animation>().Play("Dash_010");
                    StartCoroutine(atk());
                }

                if (combotime > 0 && !(combotime >= 0.5f) && combo == 3)
                {
                    GetComponent<Animation>().Play("Dash_011");
                    StartCoroutine(atk());

                    // atk reads combo before its first yield, and StartCoroutine runs that part at
                    // once, so step 3 still spawns even though combo is reset here.
                    combo = 0;
                }

            }


            if (combotime > 0)
                combotime -= Time.deltaTime;
            // When the window runs out, the chain starts over.
            if (combotime < 0)
            {
                combotime = 0;
                combo = 0;
            }

            if (combo > 3)
                combo = 0;

            // The special needs a clear cooldown and more than 30 Ki. Especial then fires only if
            // the button was released within 0.3 s, because release resets transformCharge.
            if (CrossPlatformInputManager.GetButtonDown("Especial") && atktimer == 0 && Ki > 30)
            {

                GetComponent<Animation>().Play("Dash_005");
                atktimer = atkcooldown;
                StartCoroutine(Especial());
            }

            if (CrossPlatformInputManager.GetButton("Especial"))
                transformCharge += Time.deltaTime;

            if (transformCharge > 2)
                transformCharge = 2;

            // A full 2 s hold transforms if Ki is above 300 from form 0, above 400 from form 1, or
            // at least 500 from form 2. No Ki is spent, and form 3 has no further step.
            if (CrossPlatformInputManager.GetButtonUp("Especial"))
                if (transformCharge == 2)
                {
                    Debug.Log("adadad");
                    if (SSJform == 0 && !(Ki <= 300))
                            StartCoroutine(TransformSSJ());
                    else if (SSJform == 1 && !(Ki <= 400))
                            StartCoroutine(TransformSSJ());
                    else if (SSJform == 2 && Ki >= 500)
                            StartCoroutine(TransformSSJ());
                    transformCharge = 0;
                }
                
            if (SSJform == 0)
            {
                auras[1].active = false;
                auras[2].active = false;
                auras[3].active = false;
            }


            if (SSJform == 1)
            {
                auras[1].active = true;
                auras[2].active = false;
                auras[3].active = false;
            }

            if (SSJform == 2)
            {
                auras[1].active = false;
                auras[2].active = true;
                auras[3].active = false;
            }

            if (SSJform == 3)
            {
                auras[1].active = false;
                auras[2].active = false;
                auras[3].active = true;
            }

            // Every release resets the hold time, short ones included.
            if (CrossPlatformInputManager.GetButtonUp("Especial"))
                transformCharge = 0;

        }

        // This block runs even while controll is false, so Ki charging still works when other
        // input is locked. After holding Attack for 0.2 s, control is locked and Ki fills more
        // slowly from 300 and from 400.
        if (CrossPlatformInputManager.GetButton("Attack"))
        {

            Kichargefunc += Time.deltaTime;
            if (!(Kichargefunc <= 0.2f))
            {
                controll = false;
                istance = true;
                // With kichargespeed 90, filling from 0 to 300 takes about 3.3 s, 300 to 400
                // another 3.3 s at 30 per second, and after that Ki gains 22.5 per second up to
                // kimax.
                if (Ki < 300)
                    Ki += Time.deltaTime * kichargespeed;
                if (Ki >= 300 && Ki < 400)
                    Ki += Time.deltaTime * kichargespeed / 3;
                if (Ki >= 400)
                    Ki += Time.deltaTime * kichargespeed / 4;

                GetComponent<Animation>().Play("Dash_012");
                GetComponent<Animation>().Stop("Dash_001");
                if (SSJform == 0)
                    auras[0].active = true;
            }
        }
        else
            auras[0].active = false;

        // Only a release after a charge gives control back, so a tap leaves a hit stun or a dodge
        // to end on its own.
        if (CrossPlatformInputManager.GetButtonUp("Attack"))
        {
            if (!(Kichargefunc <= 0.2f))
            {
                istance = false;
                controll = true;
            }
            Kichargefunc = 0;
        }

        if (Ki > kimax)
            Ki = kimax;

        if (Ki < 0)
            Ki = 0;
    }

    //HIT MOMENT 

    public virtual void OnTriggerEnter(Collider coli)
    {

        // Hits register only while controll is true, so a stun, a dodge or a charge ignores them.
        // The tags include blasts retagged EnemyAtk by defence.
        if (controll)
        {
            if (coli.gameObject.tag == "EnemyAtk")
                StartCoroutine(Hit());
            if (coli.gameObject.tag == "EnemyAtkMax")
                StartCoroutine(Hitm());
        }
    }

    public IEnumerator Dash()
    {
        // Ki is paid at once. dash starts 0.1 s later, and Update ends it when doubletaptimer runs
        // out.
        Ki -= 30;	

		yield return new WaitForSeconds (0.1f);

		dash = true;


	}

	public IEnumerator atk()
	{


		// Refills the combo window, spawns atkObj[combo] and blocks presses for
		// comboexectim[combo] seconds. The three branches differ only in the index.
		combotime = combotimec;

		if (combo == 1) {
			Instantiate (atkObj [combo], transform.position, transform.rotation);

			nocombo = true;
			yield return new WaitForSeconds (comboexectim [1]);

			nocombo = false;
		}

		if (combo == 2) {
			Instantiate (atkObj [combo], transform.position, transform.rotation);

			nocombo = true;
			yield return new WaitForSeconds (comboexectim [2]);

			nocombo = false;
		}

		if (combo == 3) {
			Instantiate (atkObj [combo], transform.position, transform.rotation);

			nocombo = true;
			yield return new WaitForSeconds (comboexectim [3]);

			nocombo = false;
		}
	}


	public IEnumerator Kiblast()
	{
		yield return new WaitForSeconds (0.3f);

		// Ki is spent only when the blast actually fires.
		if (!(kiblastCharge >= 0.3f)) {
			Ki -= 10;
			Instantiate (kiblastObj, target.transform.position, target.transform.rotation);
			kiblastCharge = 0;
		}
	}


	public IEnumerator KiblastMax()
	{
		// The cost is paid before the delay, with no check on Ki.
		Ki -= 10;

		yield return new WaitForSeconds (0.3f);
			Instantiate (kiblastMaxObj, target.transform.position, target.transform.rotation);

	}


	public IEnumerator Especial()
	{

		yield return new WaitForSeconds (0.3f);

		if (!(transformCharge >= 0.3f)) {
			especialui.active = true;
			Ki -= 30;
			Instantiate (EspecialObj, target.transform.position, target.transform.rotation);
			// The special's UI stays shown for 0.5 s after the spawn.
			yield return new WaitForSeconds (0.5f);
			especialui.active = false;
		}
	}

	public IEnumerator TransformSSJ()
	{

		// The form rises at once, and rotki is shown for one second.
		SSJform++;

		rotki.active = true;

		yield return new WaitForSeconds (1);

		rotki.active = false;

	}

	//HIT ZONE

	public IEnumerator Hit()
	{
		// Light hit: one vida and 0.3 s without control.
		controll = false;
		vida -= 1;

		yield return new WaitForSeconds (0.3f);

		controll = true;

	}


	public IEnumerator Hitm()
	{
      // Heavy hit: Dash_008 plays at double speed, and control is locked for 1 s.
      GetComponent<Animation>().Play("Dash_008");
        GetComponent<Animation>()["Dash_008"].speed = 2;
		controll = false;
		vida -= 1;

		yield return new WaitForSeconds (1);

		controll = true;

	}

	//OUTROS

	public IEnumerator istan()
	{

        // The cost has no minimum check. A negative result is clamped to 0 at the end of Update.
        Ki = Ki - 30;
		// ignore.Start makes layer 15 skip collisions with layers 9 and 11, so during the 0.2 s
		// dodge the body passes through those layers at 100 units per second along lastdir.
		gameObject.layer = 15;
		GetComponent<Rigidbody>().velocity = new Vector3(100 * lastdir, 0, 0);
		GetComponent <invisibilidadecontrol> ().invisi ();

		yield return new WaitForSeconds (0.2f);

		gameObject.layer = layer1;
		GetComponent <invisibilidadecontrol> ().invisii();
		controll = true;
		istance = false;

	}

}
