/*
 * Drives a player character from cross-platform input. Each frame, Update reads the movement,
 * jump, flight, attack and special buttons and turns them into Rigidbody velocities, legacy
 * Animation cross-fades and spawned attack objects. Ki is the shared resource: holding Attack
 * fills it, while dashes, blasts, the special, the dodge and flight spend it, and transformed
 * forms drain it over time. Timed effects run as coroutines that flip shared flags such as
 * controll, dash, nocombo and istance. Most of Update runs only while controll is true, so hits,
 * dodges and charging lock input until their coroutine or a button release restores it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class controller : MonoBehaviour
{
    /// <summary>
    /// maxvida is copied from vida in Start, so the inspector value of vida sets the health cap.
    /// </summary>
    public float vida, maxvida;

    /// <summary>
    /// Kichargefunc counts how long Attack has been held; Ki charging starts once it passes 0.2 s.
    /// </summary>
    public float Ki, Kichargefunc;
    /// <summary>
    /// SSJform is 0 for the base form and 1 to 3 for the transformed forms, and it indexes both
    /// auras and auradash.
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
    public int jumpforce, fallingforce;
    public int rotspeed;
    public float dir;
    /// <summary>
    /// dir1 is only the sign of dir (-1, 0 or 1), so horizontal speed does not scale with how far
    /// the stick is pushed; lastdir keeps the last non-zero sign for dashes and the dodge.
    /// </summary>
    public int dir1;
    public float dirUp;
    public int lastdir;

    public GameObject Downray;
    public float raysize;

    public bool grounded;
    public bool naRampa;


    /// <summary>
    /// doubletaptimer is the window after a Jump press in which a second press dashes. It also sets
    /// how long a dash lasts, because dash is cleared when the timer reaches 0.
    /// </summary>
    public float doubletaptimer, doubletCooldown;
    public int dashforce;
    public bool dash;
    public GameObject[] auradash;

    public bool voando;
    public float voandolowki;

    public float atktimer, atkcooldown;

    public float Extimer, Excooldown;

    public float kiblastCharge, kiblastChargeMax;

    public GameObject kiblastObj, kiblastMaxObj, chargeKiBlast, EspecialObj;

    public GameObject[] atkObj;

    public int combo;
    /// <summary>
    /// combotime counts down from combotimec after each combo hit, and comboexectim[1..3] hold the
    /// input lock-out time for each hit.
    /// </summary>
    public float combotime, combotimec;
    public bool nocombo;
    public float[] comboexectim;

    public bool istance;

    public GameObject target;

    public Vector3 vel;

    /// <summary>
    /// Stores the starting layer so istan can restore it after its temporary switch to layer 15.
    /// </summary>
    public int layer1;
    public bool transformado;

    public Color cor;
    public GameObject[] aurasDash;

    public int coin;

    public GameObject canvas;

    public virtual void Start()
    {
		  canvas = GameObject.Find("Canvas");
        // Coins are loaded here and written back every frame in Update and on each pickup.
        this.coin = PlayerPrefs.GetInt("Coins");
        maxvida = vida;

        layer1 = gameObject.layer;
        // Only the first four dash auras are switched off, matching the 0 to 3 range of SSJform.
        for  (int i = 0; i < 4; i++)
        {
            auradash[i].active = false;
        }

        // In the legacy Animation component higher layers take precedence, so idle on layer 1
        // yields to running, jumping and attacks, and all of these yield to the hit reaction on
        // layer 8.
        GetComponent<Animation>()["Dash_001"].layer = 1;
        GetComponent<Animation>()["Dash"].layer = 2;
        GetComponent<Animation>()["Dash_004"].layer = 3;
        GetComponent<Animation>()["Dash_005"].layer = 3;
        GetComponent<Animation>()["Dash_007"].layer = 4;
        GetComponent<Animation>()["Dash_008"].layer = 8;
        GetComponent<Animation>()["Dash_009"].layer = 4;
        GetComponent<Animation>()["Dash_010"].layer = 5;
        GetComponent<Animation>()["Dash_011"].layer = 6;
        GetComponent<Animation>()["BurningAttack"].layer = 7;
        controll = true;
    }

    public virtual void Update()
    {
        // Movement is locked to the z = 0 plane and capped at y = 28 before anything else runs.
        Vector3 pos = transform.position;
        pos.z = 0;
        transform.position = pos;

        if (transform.position.y >= 28)
        {

            Vector3 pos1 = transform.position;
            pos1.y = 28;
            transform.position = pos1;
        }

        // Ki and vida are pushed to the energybar component on the Canvas each frame, even while
        // control is locked.
        canvas.GetComponent<energybar>().energy = Ki;
        canvas.GetComponent<energybar>().life = vida;

        PlayerPrefs.SetInt("Coins", this.coin);

        // Entering "istance" hands control away and starts the istan dodge, which gives it back
        // after 0.2 s.
        if (CrossPlatformInputManager.GetButtonDown("Istance") && !istance)
        {

            controll = false;
            istance = true;
            StartCoroutine(istan());

        }

        if (controll)
        {


            // naRampa still holds the previous frame's raycast result, so the extra downward pull
            // of 2 per frame keeps the body pressed onto a ramp.
            if (naRampa)
            {

                Vector3 vel1 = GetComponent<Rigidbody>().velocity;
                vel1.y = GetComponent<Rigidbody>().velocity.y - 2;
                GetComponent<Rigidbody>().velocity = vel1;
            }

            GetComponent<Animation>()["Dash_007"].speed = 2;

            // Death and the health cap are checked only while controll is true.
            if (vida <= 0)
            {
                vida = 0;
                Destroy(gameObject);
            }

            if (vida >= maxvida)
                vida = maxvida;

            // The transform drain at the end of Update runs after Ki is clamped at zero, so Ki can
            // start a frame below zero, and this branch turns that into a return to the base form.
            // Example: Ki 0.1 in form 1 loses 0.25 in a 1/60 s frame, ends at -0.15, and is reset
            // here on the next frame.
            if (Ki < 0)
            {
                transformado = false;
                SSJform = 0;
                Ki = 0;
            }

            // With no Ki, flight ends and the Y freeze set while hovering is removed.
            if (Ki == 0)
            {
                voando = false;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            }

            vel = GetComponent<Rigidbody>().velocity;

            // dir is only read further down, so dir1 and the facing flip use the previous frame's
            // input.
            if (dir > 0)
                dir1 = 1;
            if (dir < 0)
                dir1 = -1;
            if (dir == 0)
                dir1 = 0;


            if (dir1 > 0)
                transform.localScale = new Vector3(1, 1, 1);
            if (dir1 < 0)
                transform.localScale = new Vector3(-1, 1, 1);


            // Two casts share the same ray. The first sets grounded for Ground hits, and the
            // second then overrides it for Rampa hits. On a ramp the first cast clears grounded
            // and naRampa, and the second sets both back to true.
            RaycastHit hit;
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
            } else
            {
                Debug.Log("saiu");
                grounded = false;
            }

            // A hit on any tag other than Rampa leaves the first cast's result unchanged.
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
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            if (dir1 == -1)
                lastdir = dir1;
            if (dir1 == 1)
                lastdir = dir1;

            dir = CrossPlatformInputManager.GetAxis("Horizontal");

            if (dir != 0)
                GetComponent<Animation>().CrossFade("Dash");

            // Outside a dash the horizontal velocity is replaced every frame, so any sideways push
            // from physics is lost.
            if (!dash)
                GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, GetComponent<Rigidbody>().velocity.y, 0);

            if (GetComponent<Rigidbody>().velocity == Vector3.zero)
                GetComponent<Animation>().CrossFade("Dash_001");

            // This check runs before the grounded jump below. A first press on the ground
            // therefore only starts doubletaptimer, and a second press within doubletCooldown
            // starts Dash instead of another jump.
            if (CrossPlatformInputManager.GetButtonDown("Jump") && !(doubletaptimer <= 0) && Ki > 0 && !voando)
            {

                StartCoroutine(Dash());
                GetComponent<Animation>().CrossFade("Dash_004");
            }

            if (CrossPlatformInputManager.GetButtonDown("Jump") && grounded)
            {

                doubletaptimer = doubletCooldown;
                GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, jumpforce, 0);
                GetComponent<Animation>().CrossFade("Dash_002");
            }

            // While airborne and not dashing, fallingforce adds extra downward acceleration per
            // second, and the fall speed is then capped at -17.
            if (!grounded && !dash)
            {

                if (GetComponent<Rigidbody>().velocity.y < 0)
                    GetComponent<Animation>().CrossFade("Dash_003");

                Vector3 vel1 = GetComponent<Rigidbody>().velocity;
                vel1.y = GetComponent<Rigidbody>().velocity.y - Time.deltaTime * fallingforce;
                GetComponent<Rigidbody>().velocity = vel1;
            }

            if (GetComponent<Rigidbody>().velocity.y <= -17)
            {

                Vector3 vel1 = GetComponent<Rigidbody>().velocity;
                vel1.y = -17;
                GetComponent<Rigidbody>().velocity = vel1;
            }

            if (!(doubletaptimer <= 0))
                doubletaptimer -= Time.deltaTime;

            // The dash ends when the double-tap window runs out, so it lasts for whatever remains
            // of doubletCooldown after the 0.1 s delay in Dash.
            if (doubletaptimer <= 0)
            {

                doubletaptimer = 0;
                dash = false;
            }





            // During a dash the body moves at dashforce in lastdir with no vertical speed; the
            // loop touches only the aura whose index equals SSJform.
            if (dash)
            {

                GetComponent<Rigidbody>().velocity = new Vector3(dashforce * lastdir, 0, 0);

                for (int i = 0; i < 4; i++)
                {

                    if (i == SSJform)
                    {
                        auradash[i].active = true;
                    }

                }
            }

            if (!dash)
            {

                for (int i = 0; i < 4; i++)
                {

                    if (i == SSJform)
                    {
                        auradash[i].active = false;
                    }

                }
            }

            dirUp = CrossPlatformInputManager.GetAxis("Vertical");

            // Pressing up while airborne with Ki above zero starts flight, which ends on landing
            // or when Ki reaches zero.
            if (dirUp > 0 && !grounded && !voando && Ki > 0)
            {

                voando = true;


            }


            if (voando)
            {

                // Flight costs voandolowki Ki per second only in the base form; transformed forms
                // pay their own drain instead.
                if (!transformado)
                    Ki -= Time.deltaTime * voandolowki;

                // In the air a dash needs more than 30 Ki, and any Jump press reopens the
                // double-tap window for the next one.
                if (CrossPlatformInputManager.GetButtonDown("Jump") && !(doubletaptimer <= 0) && Ki > 30)
                {

                    StartCoroutine(Dash());
                    GetComponent<Animation>().CrossFade("Dash_004");
                }

                if (CrossPlatformInputManager.GetButtonDown("Jump"))
                    doubletaptimer = doubletCooldown;

                // With no vertical input the Y position is frozen, so the character hovers at its
                // current height.
                if (dirUp == 0)
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                else
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

                if (!dash)
                    GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, speed * dirUp, 0);
            }



            if (CrossPlatformInputManager.GetAxis("Horizontal") != 0)
            {
                if (dir1 != 0)
                {

                    // Only the y and w parts of the look rotation are kept, so the body turns
                    // about the vertical axis toward its movement.
                    transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
                    Quaternion rot = transform.rotation;
                    rot.x = 0;
                    transform.rotation = rot;
                    Quaternion rot1 = transform.rotation;
                    rot1.z = 0;
                    transform.rotation = rot1;
                } 
            }

            // A tap fires a small blast: Kiblast waits 0.3 s and spawns it only if the charge is
            // still below 0.3, so holding Magic past that point cancels the tap shot.
            if (CrossPlatformInputManager.GetButtonDown("Magic") && atktimer == 0 && Ki> 0)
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
                if (!(kiblastCharge <= 0.2f))
                    chargeKiBlast.active = true;
            }

            // Clamping to kiblastChargeMax is what lets the equality test on release detect a full
            // charge.
            if (!(kiblastCharge <= kiblastChargeMax))
                kiblastCharge = kiblastChargeMax;

            // On release, a charge between 0.3 and the maximum starts another Kiblast. Because
            // kiblastCharge is reset to 0 below before that coroutine checks it, the blast fires.
            // A full charge fires KiblastMax instead. Example with a maximum of 1: releasing at
            // 0.6 gives a normal blast, and releasing at 1 or later gives the max blast.
            if (CrossPlatformInputManager.GetButtonUp("Magic"))
            {

                if (Ki > 0)
                {
                    GetComponent<Animation>().CrossFade("Dash_005");
                    if (!(kiblastCharge <= 0.3f) && !(kiblastCharge >= kiblastChargeMax))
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



            
            if (!(atktimer <= 0))
                atktimer -= Time.deltaTime;

            if (atktimer < 0)
                atktimer = 0;



            if (!(Extimer <= 0))
                Extimer -= Time.deltaTime;

            if (Extimer < 0)
                Extimer = 0;




            // combo counts presses, but a hit plays only inside its window: the first when
            // combotime is 0, the second and third only while combotime is between 0 and 0.5.
            // Example with combotimec 1: pressing 0.7 s after the first hit leaves combotime at
            // 0.3 and plays the second hit, while pressing after 0.2 s only raises combo. nocombo
            // ignores presses while a hit's lock-out runs.
            if (CrossPlatformInputManager.GetButtonDown("Attack") && !nocombo)
            {

                combo += 1;

                // Ground attacks set the vertical speed to -3, keeping the character down during
                // the hit.
                if (!voando)
                {
                    Vector3 vel1 = GetComponent<Rigidbody>().velocity;
                    vel1.y = -3;
                    GetComponent<Rigidbody>().velocity = vel1;
                }

                if (combotime == 0 && combo == 1)
                {

                    GetComponent<Animation>().Play("Dash_009");
                    StartCoroutine(atk());
                }

                if (!(combotime <= 0) && !(combotime >= 0.5f) && combo == 2)
                {

                    GetComponent<Animation>().Play("Dash_010");

                    StartCoroutine(atk());
                }

                if (!(combotime <= 0) && !(combotime >= 0.5f) && combo == 3)
                {

                    GetComponent<Animation>().Play("Dash_011");
                    StartCoroutine(atk());
                    // atk runs synchronously up to its first yield, so it reads combo as 3 before
                    // this reset.
                    combo = 0;
                }

            }

            if (!(combotime <= 0))
                combotime -= Time.deltaTime;

            // When the window expires the combo starts over from the first hit.
            if (combotime < 0)
            {

                combotime = 0;
                combo = 0;
            }


            if (combo > 3)
                combo = 0;

            // A short press fires the special. Especial waits 0.3 s and skips the attack if
            // transformCharge has reached 0.3 by then, because a held press becomes a
            // transformation charge.
            if (CrossPlatformInputManager.GetButtonDown("Especial") && Extimer == 0 && Ki > 100)
            {

                Extimer = Excooldown;
                StartCoroutine(Especial());

            }

            if(CrossPlatformInputManager.GetButton("Especial"))
            {

                transformCharge += Time.deltaTime;

                if(!(transformCharge <= 0.3f))
                {

                    GetComponent<Animation>().Play("Dash_012");
                    GetComponent<Animation>().Stop("Dash_001");
                }

            }

            if (!(transformCharge <= 2))
                transformCharge = 2;

            // A full 2 s charge moves to the next form if Ki is above 300 in form 0, above 400 in
            // form 1, or at least 500 in form 2; form 3 has no further step.
            if (CrossPlatformInputManager.GetButtonUp ("Especial") && transformCharge == 2)
            {

                Debug.Log("adadad");

                if (Ki > 300 && SSJform == 0)
                    StartCoroutine(TransformSSJ());
                
                else if(Ki > 400 && SSJform == 1)
                    StartCoroutine(TransformSSJ());

                else if (Ki >= 500 && SSJform == 2)
                    StartCoroutine(TransformSSJ());


                transformCharge = 0;
            }

            // auras[1] to auras[3] show the current form's aura; auras[0] is the charging aura
            // handled below.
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

            if (CrossPlatformInputManager.GetButtonUp("Especial"))
                transformCharge = 0;

        }

        // Holding Attack longer than 0.2 s charges Ki outside the controll block, locking control
        // and setting istance so the Istance button is ignored. The rate is kichargespeed below
        // 300, a third of it from 300 to 400, and a quarter from 400. The checks run in sequence,
        // so a frame that crosses 300 adds both the full and the one-third amount.
        if (CrossPlatformInputManager.GetButton("Attack") && !transformado)
        {


            Kichargefunc += Time.deltaTime;
            if (!(Kichargefunc <= 0.2f))
            {

                controll = false;
                istance = true;

                if (!(Ki >= 300))
                    Ki += Time.deltaTime * kichargespeed;

                if (!(Ki < 300) && !(Ki >= 400))
                    Ki += Time.deltaTime * kichargespeed / 3;

                if (!(Ki < 400))
                    Ki += Time.deltaTime * kichargespeed / 4;

                GetComponent<Animation>().Play("Dash_012");
                GetComponent<Animation>().Stop("Dash_001");

                if (SSJform == 0)
                    auras[0].active = true;
            }
            
        }

        else
            auras[0].active = false;



        // Control comes back only if charging had started; a quick press leaves controll as it
        // was.
        if (CrossPlatformInputManager.GetButtonUp("Attack"))
        {

            if (!(Kichargefunc <= 0.2f))
                controll = true;
            Kichargefunc = 0;
            istance = false;
        }


        if (Ki > kimax)
            Ki = kimax;

        if (Ki < 0)
            Ki = 0;


        // Transformed forms drain Ki at 15, 12.5 and 10 per second for forms 1 to 3, and they skip
        // the Ki cost of dashes, both blasts and flight.
        if (transformado)
        {

            if (SSJform == 1)
                Ki -= Time.deltaTime * 15;

            if (SSJform == 2)
                Ki -= Time.deltaTime * 12.5f;

            if (SSJform == 3)
                Ki -= Time.deltaTime * 10f;
        }
    }

    public virtual void OnTriggerEnter(Collider coli)
    {
        // Hits and pickups register only while controll is true, so the lock-out set by each hit
        // coroutine keeps further hits from landing until it ends.
        if (controll)
        {

            if (coli.gameObject.tag == "EnemyAtk")
                StartCoroutine(Hit());

            if (coli.gameObject.tag == "EnemyAtkMax")
                StartCoroutine(Hitm());

            if (coli.gameObject.tag == "EnemyAtkSimple")
                StartCoroutine(Hits());

            if (coli.gameObject.tag == "EnemyAtkSimpleMax")
                StartCoroutine(Hitsm());

            // Matching on "(Clone)" catches instantiated copies of the pickup prefabs; vida may
            // pass maxvida here until the clamp in Update runs.
            if (coli.gameObject.name == "Heart(Clone)")
            {

                vida += 1;
                Destroy(coli.gameObject);
            }


            if(coli.gameObject.name == "Coin(Clone)")
            {

                this.coin ++;
                Destroy(coli.gameObject);
                PlayerPrefs.SetInt("Coins", this.coin);
            }


        } 

        
    }


    /// <summary>
    /// Ki is paid at once, but dash only turns on 0.1 s later.
    /// </summary>
    public IEnumerator Dash()
    {

        if(!transformado)
            Ki -= 30;

        yield return new WaitForSeconds(0.1f);
        dash = true;
    }

    /// <summary>
    /// Each hit spawns atkObj[combo] and blocks new presses for comboexectim[combo], so both arrays
    /// need entries at indexes 1 to 3.
    /// </summary>
    public IEnumerator atk()
    {

        combotime = combotimec;

        if(combo == 1)
        {

            Instantiate(atkObj[combo], transform.position, transform.rotation);
            nocombo = true;

            yield return new WaitForSeconds(comboexectim[1]);
            nocombo = false;

        }

        if(combo == 2)
        {

            Instantiate(atkObj[combo], transform.position, transform.rotation);
            nocombo = true;

            yield return new WaitForSeconds(comboexectim[2]);
            nocombo = false;

        }

        if (combo == 3)
        {

            Instantiate(atkObj[combo], transform.position, transform.rotation);
            nocombo = true;

            yield return new WaitForSeconds(comboexectim[3]);
            nocombo = false;

        }
    }

    /// <summary>
    /// The small blast spawns at target's position and rotation, and its charge is reset so the
    /// next tap starts from zero.
    /// </summary>
    public IEnumerator Kiblast()
    {

        yield return new WaitForSeconds(0.3f);
        if (!(kiblastCharge >= 0.3f))
        {

            if(!transformado)
                Ki -= 20;
            Instantiate(kiblastObj, target.transform.position, target.transform.rotation);
            kiblastCharge = 0;
        }


    }

    /// <summary>
    /// Ki is spent before the 0.3 s delay, so it is lost even if control is taken away in the
    /// meantime.
    /// </summary>
    public IEnumerator KiblastMax()
    {

        if(!transformado)
            Ki -= 30;

        yield return new WaitForSeconds(0.3f);

        Instantiate(kiblastMaxObj, target.transform.position, target.transform.rotation);



    }

    /// <summary>
    /// The special costs 100 Ki even in a transformed form and spawns EspecialObj 1 s after the
    /// BurningAttack animation starts.
    /// </summary>
    public IEnumerator Especial()
    {


        yield return new WaitForSeconds(0.3f);

        if (!(transformCharge >= 0.3f))
        {


            GetComponent<Animation>()["BurningAttack"].speed = 3f;
            GetComponent<Animation>().Play("BurningAttack");

            yield return new WaitForSeconds(1f);

            Ki -= 100;

            Instantiate(EspecialObj, target.transform.position, target.transform.rotation);

            yield return new WaitForSeconds(0.5f);

            
        }
    }

    /// <summary>
    /// SSJform is raised before the first yield, so the aura checks in the same Update already show
    /// the new form; rotki stays visible for 1 s.
    /// </summary>
    public IEnumerator TransformSSJ()
    {

        transformado = true;
        SSJform++;

        Instantiate(transformedEffect, transform.position, transform.rotation);
        rotki.active = true;

        yield return new WaitForSeconds(1f);
        rotki.active = false;
       

    }

    /// <summary>
    /// The dodge costs 30 Ki even when transformed and is started without a Ki check; the clamp in
    /// Update lifts any negative result. For 0.2 s the body sits on layer 15 and is launched at 100
    /// in lastdir, and then the layer, control and istance are restored.
    /// </summary>
    public IEnumerator istan()
    {

        Ki -= 30;
        gameObject.layer = 15;
        GetComponent<Rigidbody>().velocity = new Vector3(100 * lastdir, 0, 0);
        GetComponent<invisibilidadecontrol>().invisi();
        yield return new WaitForSeconds(0.2f);
        gameObject.layer = layer1;
        GetComponent<invisibilidadecontrol>().invisii();
        controll = true;
        istance = false;

    }

    /// <summary>
    /// Each hit variant locks control, removes health and restores control after its stun. Hit
    /// takes 1 point for 0.3 s, Hits 0.5 for 0.3 s, and Hitsm and Hitm take 0.5 and 1 point for 1.5
    /// s while playing the Dash_008 reaction at double speed.
    /// </summary>
    public IEnumerator Hit()
    {

        controll = false;

        vida -= 1;

        yield return new WaitForSeconds(0.3f);

        controll = true;
    }

    public IEnumerator Hits()
    {

        controll = false;
        vida -= 0.5f;



        yield return new WaitForSeconds(0.3f);

        controll = true;

    }

    public IEnumerator Hitsm()
    {
        GetComponent<Animation>().Play("Dash_008");
        GetComponent<Animation>()["Dash_008"].speed = 2;
        controll = false;

        vida-= 0.5f;



        yield return new WaitForSeconds(1.5f);
        controll = true;
    }

    public IEnumerator Hitm()
    {
        GetComponent<Animation>().Play("Dash_008");
        GetComponent<Animation>()["Dash_008"].speed = 2;
        controll = false;

        vida -= 1;



        yield return new WaitForSeconds(1.5f);

        controll = true;
    }


}
