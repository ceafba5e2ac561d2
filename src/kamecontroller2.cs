/*
 * Drives a player character on a flat plane from cross-platform input. Each frame Update pins z to
 * 0, caps height at 28, raycasts down from Downray to find Ground or Rampa, and moves the
 * Rigidbody for walking, jumps, a double-tap dash and free vertical movement while voando. Ki is
 * the shared resource: holding Attack charges it, while dashes, blasts, the special and istan
 * spend it, and transformed forms drain it per second. Most input is read only while controll is
 * true. The hit coroutines and istan clear controll and restore it after a wait, and charging
 * clears it directly. Each frame Update sends vida and Ki to the energybar on the Canvas and
 * writes coin to PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class Kamecontroller2 : MonoBehaviour
{
    /// <summary>
    /// Clamped to the range 0 to maxvida while controll is true; at 0 the object is destroyed.
    /// </summary>
    public float vida;

    /// <summary>
    /// Taken from the inspector value of vida in Start, so heart pickups can never raise vida above
    /// its starting value.
    /// </summary>
    public float maxvida;

    /// <summary>
    /// Clamped to 0..kimax near the end of Update and compared against 30, 100, 300, 400 and 500 to
    /// gate actions and transforms.
    /// </summary>
    public float Ki;

    /// <summary>
    /// Seconds Attack has been held; past 0.2 s the hold counts as a ki charge instead of a tap.
    /// </summary>
    public float Kichargefunc;

    /// <summary>
    /// Runs from 0 to 3 and indexes auras, auradash, weapons and kiblastMaxObj. TransformSSJ adds
    /// one, and a negative Ki sends it back to 0.
    /// </summary>
    public int SSJform;

    public float[] barsofki;

    /// <summary>
    /// Seconds Especial has been held, capped at 2. A release at exactly 2 may transform, and
    /// Especial only fires when this is still under 0.3.
    /// </summary>
    public float transformCharge;

    /// <summary>
    /// Ki gained per second while charging below 300. With 60 the rate is 60 per second, then 20
    /// from 300 and 15 from 400.
    /// </summary>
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

    /// <summary>
    /// Read from the Horizontal axis late in Update, so dir1 and the facing scale use the value
    /// from the previous frame.
    /// </summary>
    public float dir;

    /// <summary>
    /// The sign of dir (-1, 0 or 1), so any stick deflection gives full speed.
    /// </summary>
    public int dir1;

    public float dirUp;

    /// <summary>
    /// Keeps the last nonzero dir1, so dash and istan push the way the character last faced even
    /// with the stick idle.
    /// </summary>
    public int lastdir;

    public GameObject Downray;

    public float raysize;

    public bool grounded;

    /// <summary>
    /// While true, Update takes 2 from the vertical velocity every frame to hold the body against
    /// the slope.
    /// </summary>
    public bool naRampa;

    /// <summary>
    /// Set to doubletCooldown by a jump; a second Jump while it is above 0 dashes, and when it
    /// reaches 0 any dash ends.
    /// </summary>
    public float doubletaptimer;

    public float doubletCooldown;

    public int dashforce;

    /// <summary>
    /// While true, velocity is forced to dashforce * lastdir horizontally with no vertical motion.
    /// </summary>
    public bool dash;

    public GameObject[] auradash;

    public bool voando;

    /// <summary>
    /// Ki spent per second while voando, unless transformado is true.
    /// </summary>
    public float voandolowki;

    /// <summary>
    /// Cooldown for a Magic press; it is clamped to exactly 0 so the == 0 gate can pass.
    /// </summary>
    public float atktimer;

    public float atkcooldown;

    public float Extimer;

    public float Excooldown;

    /// <summary>
    /// Seconds Magic has been held, capped at kiblastChargeMax; releasing at the cap runs
    /// KiblastMax.
    /// </summary>
    public float kiblastCharge;

    public float kiblastChargeMax;

    public GameObject kiblastObj;

    public GameObject[] kiblastMaxObj = new GameObject[4];

    public GameObject[] weapons = new GameObject[4];

    public GameObject chargeKiBlast;

    public GameObject EspecialObj;

    public GameObject chargekameha;

    public GameObject[] atkObj;

    /// <summary>
    /// Attack presses in the current chain, from 0 to 3.
    /// </summary>
    public int combo;

    /// <summary>
    /// Set to combotimec by atk; a later press lands a follow-up only while this is between 0 and
    /// 0.5, and running out resets combo.
    /// </summary>
    public float combotime;

    public float combotimec;

    /// <summary>
    /// True while a combo hit plays, so Attack presses are ignored and combo does not advance.
    /// </summary>
    public bool nocombo;

    /// <summary>
    /// Read at indexes 1 to 3, as is atkObj, so both need at least four entries.
    /// </summary>
    public float[] comboexectim;

    /// <summary>
    /// True during istan and during a ki charge; it keeps a second istan from starting before the
    /// first ends.
    /// </summary>
    public bool istance;

    /// <summary>
    /// Blasts and the special spawn at this object's position and rotation.
    /// </summary>
    public GameObject target;

    public Vector3 vel;

    public int layer1;

    /// <summary>
    /// While true, Dash, Kiblast, KiblastMax and flight cost no Ki, and a per-form drain applies
    /// instead.
    /// </summary>
    public bool transformado;

    public Color cor;

    public GameObject[] aurasDash;

    /// <summary>
    /// Loaded from the Coins PlayerPrefs key in Start and written back every frame.
    /// </summary>
    public int coin;

    public GameObject canvas;

    public void Start()
    {
        // Kept hidden until Especial shows it during the KameHa animation.
        chargekameha.active = false;
        gameObject.name = "Han";
        // Update reads the energybar on this object every frame, so a scene with no object named
        // Canvas makes Update throw.
        canvas = GameObject.Find("Canvas");
        coin = PlayerPrefs.GetInt("Coins");
        maxvida = vida;
        layer1 = gameObject.layer;
        // Both loops assume auradash and weapons hold four entries each.
        for (int i = 0; i < 4; i++)
        {
            auradash[i].active = false;
        }

        for (int i = 0; i < 4; i++)
        {
            weapons[i].active = false;
        }

        // In legacy Animation a higher layer takes priority, so HitImpact (8) overrides the
        // special and sword clips (7), which override attacks and movement.
        GetComponent<Animation>()["StopFlying"].layer = 1;
        GetComponent<Animation>()["Flying"].layer = 2;
        GetComponent<Animation>()["Dash"].layer = 3;
        GetComponent<Animation>()["EnergiShoot"].layer = 3;
        GetComponent<Animation>()["Falling"].layer = 4;
        GetComponent<Animation>()["HitImpact"].layer = 8;
        GetComponent<Animation>()["Attack1"].layer = 4;
        GetComponent<Animation>()["Attack2"].layer = 5;
        GetComponent<Animation>()["Attack3"].layer = 6;
        GetComponent<Animation>()["KameHa"].layer = 7;
        GetComponent<Animation>()["NormalSword"].layer = 7;
        GetComponent<Animation>()["CurvSword"].layer = 7;
        GetComponent<Animation>()["Foice"].layer = 7;
        controll = true;
    }

    public void Update()
    {
        RaycastHit hit;

        // Keeps the body on the z = 0 plane, then caps its height at 28.
        Vector3 position = transform.position;
        position.z = 0;
        transform.position = position;
        if (transform.position.y >= 28)
        {
            position = transform.position;
            position.y = 28;
            transform.position = position;
        }

        // HUD values are pushed every frame, and the coin count is saved every frame.
        canvas.GetComponent<energybar>().energy = Ki;
        canvas.GetComponent<energybar>().life = vida;
        PlayerPrefs.SetInt("Coins", coin);
        if (CrossPlatformInputManager.GetButtonDown("Istance") && !istance)
        {
            controll = false;
            istance = true;
            // istan restores controll and clears istance after 0.2 s.
            StartCoroutine(istan());
        }

        if (controll == true)
        {
            if (naRampa == true)
            {
                Vector3 rampVelocity = GetComponent<Rigidbody>().velocity;
                rampVelocity.y -= 2;
                GetComponent<Rigidbody>().velocity = rampVelocity;
            }
            GetComponent<Animation>()["Falling"].speed = 2;
            // Destroy is deferred to the end of the frame, so the rest of this Update still runs.
            if (vida <= 0)
            {
                vida = 0;
                Destroy(this.gameObject);
            }
            if (vida >= maxvida)
            {
                vida = maxvida;
            }

            // Ki can only be negative here because the form drain at the end of the previous
            // Update runs after the clamp. With Ki at 0.1 in form 1 and a 0.02 s frame, Ki ends at
            // -0.2, and the next frame resets transformado and SSJform.
            if (Ki < 0)
            {
                transformado = false;
                SSJform = 0;
                Ki = 0;
            }
            // With no Ki left, flight stops and the Y position freeze that hovering sets is
            // removed.
            if (Ki == 0)
            {
                voando = false;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            }

            vel = GetComponent<Rigidbody>().velocity;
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
            // The first ray decides Ground; the second ray below decides Rampa.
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
                print("saiu");
                grounded = false;
            }

            // This second raycast runs after the Ground check, so a hit on anything not tagged
            // Rampa leaves naRampa as that check left it, and a miss clears grounded and naRampa.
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
                print("saiu");
                naRampa = false;
                grounded = false;
            }

            Debug.DrawRay(Downray.transform.position, Downray.transform.forward * raysize, Color.red);
            // Landing keeps only the rotation freezes, which undoes the hover freeze on Y.
            if (grounded)
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            if (dir1 == -1)
                lastdir = dir1;
            if (dir1 == +1)
                lastdir = dir1;
            dir = CrossPlatformInputManager.GetAxis("Horizontal");

            if (dir != 0)
                GetComponent<Animation>().CrossFade("Flying");
            // Horizontal speed is set directly unless dashing, keeping the current vertical
            // velocity.
            if (dash == false)
                GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, GetComponent<Rigidbody>().velocity.y, 0);
            if (GetComponent<Rigidbody>().velocity == Vector3.zero)
                GetComponent<Animation>().CrossFade("StopFlying");
            // Ground-style dash on a second Jump within the window; while voando, the flight
            // branch handles it and needs Ki above 30 instead.
            if (CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 0 && voando == false)
            {
                StartCoroutine(Dash());
                GetComponent<Animation>().CrossFade("Dash");
            }
            if (CrossPlatformInputManager.GetButtonDown("Jump") && grounded == true)
            {
                doubletaptimer = doubletCooldown;
                GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, jumpforce, 0);
                GetComponent<Animation>().CrossFade("Jump");
            }
            // Extra downward pull of fallingforce per second while airborne and not dashing.
            if (grounded == false && dash == false)
            {
                if (GetComponent<Rigidbody>().velocity.y < 0)
                    GetComponent<Animation>().CrossFade("Falling");
                Vector3 fallVelocity = GetComponent<Rigidbody>().velocity;
                fallVelocity.y -= Time.deltaTime * fallingforce;
                GetComponent<Rigidbody>().velocity = fallVelocity;
            }
            // Caps the fall speed at 17 downward.
            if (GetComponent<Rigidbody>().velocity.y < -17)
            {
                Vector3 clampVelocity = GetComponent<Rigidbody>().velocity;
                clampVelocity.y = -17;
                GetComponent<Rigidbody>().velocity = clampVelocity;
            }
            // A dash lasts from 0.1 s after the second press until this window reaches 0.
            if (doubletaptimer > 0)
                doubletaptimer -= Time.deltaTime;
            if (doubletaptimer <= 0)
            {
                doubletaptimer = 0;
                dash = false;
            }
            // Only the dash aura for the current form is shown, and it is hidden again when the
            // dash ends.
            if (dash == true)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(dashforce * lastdir, 0, 0);
                for (int i = 0; i < 4; i++)
                {
                    if (i == SSJform)
                        auradash[i].active = true;
                }
            }
            if (dash == false)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i == SSJform)
                        auradash[i].active = false;
                }
            }
            dirUp = CrossPlatformInputManager.GetAxis("Vertical");
            // Upward input while airborne with some Ki starts voando; leaving it needs landing or
            // Ki reaching 0.
            if (dirUp > 0 && grounded == false && voando == false && Ki > 0)
                voando = true;
            if (voando == true)
            {
                if (transformado == false)
                    Ki -= Time.deltaTime * voandolowki;
                if (CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 30)
                {
                    StartCoroutine(Dash());
                    GetComponent<Animation>().CrossFade("Dash");
                }
                if (CrossPlatformInputManager.GetButtonDown("Jump"))
                    doubletaptimer = doubletCooldown;
                // With no vertical input, Y position is frozen so the body hovers in place.
                if (dirUp == 0)
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                else
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                if (dash == false)
                    GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, speed * dirUp, 0);
            }
            if (CrossPlatformInputManager.GetAxis("Horizontal") != 0)
            {
                if (dir1 != 0)
                {
                    // Turns the body toward its velocity while Horizontal is held; the x and z
                    // quaternion parts are then zeroed.
                    transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
                    Quaternion rotation = transform.rotation;
                    rotation.x = 0;
                    transform.rotation = rotation;
                    rotation = transform.rotation;
                    rotation.z = 0;
                    transform.rotation = rotation;
                }
            }
            // A tap fires a blast, because Kiblast waits 0.3 s and fires only if the charge is
            // still under 0.3. A hold of about 0.3 s or more skips this blast, and the release
            // path below handles it.
            if (CrossPlatformInputManager.GetButtonDown("Magic") && atktimer == 0 && Ki > 0)
            {
                GetComponent<Animation>().Stop("StopFlying");
                GetComponent<Animation>().Stop("Flying");
                GetComponent<Animation>().CrossFade("EnergiShoot");
                atktimer = atkcooldown;
                StartCoroutine(Kiblast());
            }
            // The charge glow appears after 0.2 s of holding.
            if (CrossPlatformInputManager.GetButton("Magic") && Ki > 0)
            {
                GetComponent<Animation>().Stop("StopFlying");
                GetComponent<Animation>().Stop("Flying");
                GetComponent<Animation>().CrossFade("EnergiShoot");
                kiblastCharge += Time.deltaTime;
                if (kiblastCharge > 0.2f)
                    chargeKiBlast.active = true;
            }
            if (kiblastCharge > kiblastChargeMax)
                kiblastCharge = kiblastChargeMax;
            if (CrossPlatformInputManager.GetButtonUp("Magic"))
            {
                if (Ki > 0)
                {
                    GetComponent<Animation>().CrossFade("EnergiShoot");
                    // A release between 0.3 s and the maximum charge starts Kiblast. The charge is
                    // reset just below, so Kiblast fires its blast after its wait unless Magic is
                    // held again by then.
                    if (kiblastCharge > 0.3f && kiblastCharge < kiblastChargeMax)
                        StartCoroutine(Kiblast());
                }
                // Only a release at the capped charge reaches here; forms 0 and 1 both use the
                // NormalSword clip.
                if (kiblastCharge == kiblastChargeMax)
                {
                    StartCoroutine(KiblastMax());
                    if (SSJform == 0)
                        GetComponent<Animation>().CrossFade("NormalSword");
                    if (SSJform == 1)
                        GetComponent<Animation>().CrossFade("NormalSword");
                    if (SSJform == 2)
                        GetComponent<Animation>().CrossFade("CurvSword");
                    if (SSJform == 3)
                        GetComponent<Animation>().CrossFade("Foice");
                    chargeKiBlast.active = false;
                }
                kiblastCharge = 0;
                chargeKiBlast.active = false;
            }
            // Both cooldowns count down and are clamped to 0 so the equality checks can pass.
            if (atktimer > 0)
                atktimer -= Time.deltaTime;
            if (atktimer < 0)
                atktimer = 0;
            if (Extimer > 0)
                Extimer -= Time.deltaTime;
            if (Extimer < 0)
                Extimer = 0;
            // Press 1 plays Attack1 when combotime is 0. With combotimec at 1, a second press at
            // 0.8 makes combo 2 but plays nothing, and a third press at 0.4 plays Attack3.
            if (CrossPlatformInputManager.GetButtonDown("Attack") && nocombo == false)
                combo += 1;
            if (CrossPlatformInputManager.GetButtonDown("Attack") && nocombo == false)
            {
                // On the ground an attack pulls the body down at 3 per second.
                if (voando == false)
                {
                    Vector3 attackVelocity = GetComponent<Rigidbody>().velocity;
                    attackVelocity.y = -3;
                    GetComponent<Rigidbody>().velocity = attackVelocity;
                }
                if (combotime == 0 && combo == 1)
                {
                    GetComponent<Animation>().Play("Attack1");
                    StartCoroutine(atk());
                }
                if (combotime > 0 && combotime < 0.5f && combo == 2)
                {
                    GetComponent<Animation>().Play("Attack2");
                    StartCoroutine(atk());
                }
                if (combotime > 0 && combotime < 0.5f && combo == 3)
                {
                    GetComponent<Animation>().Play("Attack3");
                    StartCoroutine(atk());
                    combo = 0;
                }
            }
            if (combotime > 0)
                combotime -= Time.deltaTime;
            // When the window expires the chain restarts from the first hit.
            if (combotime < 0)
            {
                combotime = 0;
                combo = 0;
            }
            if (combo > 3)
                combo = 0;
            // Needs Ki above 100 and a finished cooldown; Especial then waits 0.3 s and fires only
            // if the button was tapped rather than held.
            if (CrossPlatformInputManager.GetButtonDown("Especial") && Extimer == 0 && Ki > 100)
            {
                Extimer = Excooldown;
                StartCoroutine(Especial());
            }
            if (CrossPlatformInputManager.GetButton("Especial"))
            {
                transformCharge += Time.deltaTime;
                if (transformCharge > 0.3f)
                {
                    GetComponent<Animation>().Play("Charge");
                    GetComponent<Animation>().Stop("StopFlying");
                }
            }
            if (transformCharge > 2)
            {
                transformCharge = 2;
            }

            // A full 2 s hold transforms when Ki exceeds 300 from form 0, exceeds 400 from form 1
            // or is at least 500 from form 2. Form 3 has no entry, so it is the last form.
            if (CrossPlatformInputManager.GetButtonUp("Especial") && transformCharge == 2)
            {
                print("adadad");
                if (Ki > 300 && SSJform == 0)
                    StartCoroutine(TransformSSJ());
                else if (Ki > 400 && SSJform == 1)
                    StartCoroutine(TransformSSJ());
                else if (Ki >= 500 && SSJform == 2)
                    StartCoroutine(TransformSSJ());
                transformCharge = 0;
            }

            // Shows the aura for forms 1 to 3; auras[0] is handled by the charge code below.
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
        // This runs outside the controll check because charging itself sets controll to false. The
        // charge rate drops to 1/3 at 300 Ki and to 1/4 at 400 Ki.
        if (CrossPlatformInputManager.GetButton("Attack") && transformado == false)
        {
            Kichargefunc += Time.deltaTime;
            if (Kichargefunc > 0.2f)
            {
                controll = false;
                istance = true;
                if (Ki < 300)
                    Ki += Time.deltaTime * kichargespeed;
                if (Ki >= 300 && Ki < 400)
                    Ki += Time.deltaTime * kichargespeed / 3;
                if (Ki >= 400)
                    Ki += Time.deltaTime * kichargespeed / 4;
                GetComponent<Animation>().Play("Charge");
                GetComponent<Animation>().Stop("StopFlying");
                if (SSJform == 0)
                {
                    auras[0].active = true;
                }
            }
        }
        else
        {
            auras[0].active = false;
        }
        // Releasing Attack gives control back only after a charge that took it away, so a short
        // press leaves a hit stun to run its course.
        if (CrossPlatformInputManager.GetButtonUp("Attack"))
        {
            if (Kichargefunc > 0.2f)
                controll = true;
            Kichargefunc = 0;
            istance = false;
        }
        // This clamp runs before the form drain below, which can leave Ki under 0 until the next
        // frame.
        if (Ki > kimax)
            Ki = kimax;
        if (Ki < 0)
            Ki = 0;
        // Drain per second by form: 15, 12.5 and 10. At 15 per second, 300 Ki lasts 20 s.
        if (transformado == true)
        {
            if (SSJform == 1)
                Ki -= Time.deltaTime * 15;
            if (SSJform == 2)
                Ki -= Time.deltaTime * 12.5f;
            if (SSJform == 3)
                Ki -= Time.deltaTime * 10;
        }
    }

    public void OnTriggerEnter(Collider coli)
    {
        // Triggers are ignored while controll is false, so a stunned character takes no further
        // hits and picks nothing up.
        if (controll == true)
        {
            if (coli.gameObject.tag == "EnemyAtk")
            {
                StartCoroutine(Hit());
            }

            if (coli.gameObject.tag == "EnemyAtkMax")
            {
                StartCoroutine(Hitm());
            }

            if (coli.gameObject.tag == "EnemyAtkSimple")
            {
                StartCoroutine(Hits());
            }

            if (coli.gameObject.tag == "EnemyAtkSimpleMax")
            {
                StartCoroutine(Hitsm());
            }

            // Pickups are recognised by their clone name; vida above maxvida is cut back on the
            // next controlled frame.
            if (coli.gameObject.name == "Heart(Clone)")
            {
                vida += 1;
                Destroy(coli.gameObject);
            }

            if (coli.gameObject.name == "Coin(Clone)")
            {
                coin += 1;
                Destroy(coli.gameObject);
                PlayerPrefs.SetInt("Coins", coin);
            }
        }
    }

    /// <summary>
    /// Ki is spent at once, and the dash flag is set only after 0.1 s.
    /// </summary>
    public IEnumerator Dash()
    {
        if (transformado == false)
            Ki -= 30;
        yield return new WaitForSeconds(0.1f);
        dash = true;
    }

    public IEnumerator atk()
    {
        // StartCoroutine runs this body up to its first yield at once, so combo is read before
        // Update zeroes it after the third hit.
        combotime = combotimec;
        if (combo == 1)
        {
            // atkObj[combo] spawns at the character's own position and rotation, and nocombo
            // blocks further presses for comboexectim[combo] seconds.
            Instantiate(atkObj[combo], transform.position, transform.rotation);
            nocombo = true;
            yield return new WaitForSeconds(comboexectim[1]);
            nocombo = false;
        }
        if (combo == 2)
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

    public IEnumerator Kiblast()
    {
        // Fires only if the charge is still under 0.3 s after this wait, then clears the charge.
        yield return new WaitForSeconds(0.3f);
        if (kiblastCharge < 0.3f)
        {
            if (transformado == false)
                Ki -= 20;
            Instantiate(kiblastObj, target.transform.position, target.transform.rotation);
            kiblastCharge = 0;
        }
    }

    /// <summary>
    /// weapons and kiblastMaxObj are indexed by SSJform, from 0 to 3, so each holds four entries;
    /// Start clears all four weapons.
    /// </summary>
    public IEnumerator KiblastMax()
    {
        // The weapon for the current form is shown for 1.3 s, and the blast spawns at target after
        // the first 0.3 s.
        if (transformado == false)
            Ki -= 30;
        weapons[SSJform].active = true;
        yield return new WaitForSeconds(0.3f);
        Instantiate(kiblastMaxObj[SSJform], target.transform.position, target.transform.rotation);
        yield return new WaitForSeconds(1);
        weapons[SSJform].active = false;
    }

    public IEnumerator Especial()
    {
        // A hold of 0.3 s or more skips the special, leaving the press to the transform charge.
        yield return new WaitForSeconds(0.3f);
        if (transformCharge < 0.3f)
        {
            GetComponent<Animation>()["KameHa"].speed = 2;
            GetComponent<Animation>().Play("KameHa");
            chargekameha.active = true;
            yield return new WaitForSeconds(1);
            chargekameha.active = false;
            // The 100 Ki is taken after the 1 s wind-up whether or not transformado is set; Ki was
            // only checked at the press.
            Ki -= 100;
            Instantiate(EspecialObj, target.transform.position, target.transform.rotation);
            yield return new WaitForSeconds(0.5f);
        }
    }

    public IEnumerator TransformSSJ()
    {
        // Sets transformado and advances one form; rotki is shown for 1 s.
        transformado = true;
        SSJform += 1;
        Instantiate(transformedEffect, transform.position, transform.rotation);
        rotki.active = true;
        yield return new WaitForSeconds(1);
        rotki.active = false;
    }

    /// <summary>
    /// Light hit: 1 vida and a 0.3 s stun.
    /// </summary>
    public IEnumerator Hit()
    {
        controll = false;
        vida -= 1;
        yield return new WaitForSeconds(0.3f);
        controll = true;
    }

    /// <summary>
    /// Simple hit: 0.5 vida and a 0.3 s stun.
    /// </summary>
    public IEnumerator Hits()
    {
        controll = false;
        vida -= 0.5f;
        yield return new WaitForSeconds(0.3f);
        controll = true;
    }

    /// <summary>
    /// Strong simple hit: HitImpact at double speed, 0.5 vida and a 1.5 s stun.
    /// </summary>
    public IEnumerator Hitsm()
    {
        GetComponent<Animation>().Play("HitImpact");
        GetComponent<Animation>()["HitImpact"].speed = 2;
        controll = false;
        vida -= 0.5f;
        yield return new WaitForSeconds(1.5f);
        controll = true;
    }

    /// <summary>
    /// Strong hit: HitImpact at double speed, 1 vida and a 1.5 s stun.
    /// </summary>
    public IEnumerator Hitm()
    {
        GetComponent<Animation>().Play("HitImpact");
        GetComponent<Animation>()["HitImpact"].speed = 2;
        controll = false;
        vida -= 1;
        yield return new WaitForSeconds(1.5f);
        controll = true;
    }

    public IEnumerator istan()
    {
        // Ki is reduced by 30 with no check here; this part runs within the same Update, before
        // the clamp, so a negative result is raised to 0 that frame.
        Ki -= 30;
        // Layer 15 lasts 0.2 s, then layer1 from Start is restored.
        gameObject.layer = 15;
        // Bursts sideways at 100 in the last facing direction; if lastdir is still 0, there is no
        // burst.
        GetComponent<Rigidbody>().velocity = new Vector3(100 * lastdir, 0, 0);
        GetComponent<invisibilidadecontrol>().invisi();
        yield return new WaitForSeconds(0.2f);
        gameObject.layer = layer1;
        GetComponent<invisibilidadecontrol>().invisii();
        controll = true;
        istance = false;
    }
}
