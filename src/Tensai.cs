/*
 * Drives a player character from either mouse-and-button input or touch input. A two-part
 * on-screen joystick sets the Rigidbody velocity and facing, and button presses start coroutines
 * for a punch combo, a projectile, a dash and a timed transformed state. Shared flags such as
 * control, soco, kame, investida, kiexp, shadowstep, transforme and Stun are raised by the input
 * code. Update reads them each frame to pick animations and override velocity, and the coroutines
 * clear them after their waits. Energy regenerates per frame and is spent by the coroutines, while
 * health, coins, level and experience are written to PlayerPrefs as they change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tensai : MonoBehaviour
{

    /// <summary>
    /// Outer ring of the joystick. Its GUITexture pixelInset gives both the joystick centre and the
    /// radius the knob may move within.
    /// </summary>
    public Transform Limite;
    /// <summary>
    /// Knob of the joystick. Its pixelInset is moved under the pointer and pinned to the ring's
    /// edge.
    /// </summary>
    public Transform Analogico;
    public Transform Botao;
    public Transform Botao2;
    public Transform Botao3; 
    public Transform Botao4;
    /// <summary>
    /// Read from PlayerPrefs in Start and used by KiBlast as an index into Weapon, so it must stay
    /// within that array's length.
    /// </summary>
    public int weaponSelecionado;

    public GameObject Kiblast;
    public GameObject[] Weapon = new GameObject[5];
    /// <summary>
    /// Spawn point for the projectiles and attack effects created by the coroutines; ShadowStep and
    /// Transformation spawn at the player's own position instead.
    /// </summary>
    public GameObject targetkiblast;
    public float kiblastvelocity;
    /// <summary>
    /// Pointer position in screen pixels, taken from the mouse or from the touch at index
    /// touchcount.
    /// </summary>
    public Vector2 PosClique;
    /// <summary>
    /// Joystick centre in screen pixels, recomputed every frame in Update from Limite's inset.
    /// </summary>
    public Vector2 PosLimite;

    /// <summary>
    /// The foreach loops in Update declare a local Toque that hides this field inside those loops.
    /// </summary>
    public Touch Toque;

    public float distancia;
    /// <summary>
    /// Half of Limite's inset width: the largest pixel offset the knob may take from the centre.
    /// </summary>
    public float raio;
    public bool tocouAnalogico;
    public float MaxAcel = 0;
    /// <summary>
    /// AcelAtual and RotAtual are eased toward the Move and Rot results while the joystick is held,
    /// and back toward 0 when it is not.
    /// </summary>
    public float AcelAtual = 0;
    public float MaxRot = 0;
    public float RotAtual = 0;
    /// <summary>
    /// Scales how fast the facing turns toward the travel direction; SocoatkFinal sets it to 7 and
    /// then 5.
    /// </summary>
    public float rotspeed;
    public float a;
    public float b;
    public float distance;

    public GUITexture anlgc;

    public float radius = 5.0f;
    /// <summary>
    /// maxDistance, dist and dirVector belong to GetConstrainedPosition, which writes dist and
    /// dirVector as side effects.
    /// </summary>
    public float maxDistance; //Max distance from midpoint
    public float dist; //current distance
    //current direction
    public Vector2 dirVector;
    public Rect pixelInset;
    public float normalMultiplier;
    public Vector3 destinationposition;
    public Transform ad;
    public Vector3 movement;
    public Vector3 aceeel;
    
    public bool investida;
    public bool kame;
    /// <summary>
    /// Forward speed applied every frame in Update while shadowstep is set, and once by
    /// Investidaatk.
    /// </summary>
    public float investidavelocity;
    public GameObject investidaat;
    public GameObject investieffect;

    /// <summary>
    /// Energy, kept between 0 and 100 by Update and regenerated at 4 per second. The abilities need
    /// 20 or 60 of it.
    /// </summary>
    public float energia;

    public bool soco;
    public GameObject socoatk;

    /// <summary>
    /// Health, clamped to 0..3 each frame; reaching 0 destroys the player object.
    /// </summary>
    public float vida;

    /// <summary>
    /// Wind-up delay in seconds before each ability coroutine applies its effect.
    /// </summary>
    public float targetMode;

    /// <summary>
    /// While false, Update zeroes velocity each frame unless a punch is running, and the joystick
    /// stops steering.
    /// </summary>
    public bool control;
	public Color col;
	public bool transforme;
	/// <summary>
	/// Seconds left in the transformed state. Transformation sets it from tcTime and Update counts
	/// it down.
	/// </summary>
	public float transformcolldown;
	public float tcTime;
	public GameObject aura;

	public bool kiexp;
	public GameObject kiexpansionatk;

	public bool shadowstep;
	public GameObject Shadowstepobj;

	public int coin;
	public int coinSilver;
	public AudioSource coinsound;

	public int inimigosmortos;
	public int inimigosmortos1;
	public float levelExp=0;
	public float Level;


	public bool AtivarMove;

	/// <summary>
	/// Index passed to Input.GetTouch for the joystick. It must be below Input.touchCount, or
	/// GetTouch throws.
	/// </summary>
	public int touchcount;
	public GUITexture area;
	/// <summary>
	/// Chooses the mouse and named-button branch in Update; when false the touch branch runs.
	/// </summary>
	public bool Mouse;
	public Vector3 vel;
	public Vector3 velocidadeVec;
	/// <summary>
	/// Multiplier from the clamped joystick vector to Rigidbody speed. Several abilities raise it
	/// to 300 and then set it back to 200.
	/// </summary>
	public float Velocidade;
	public bool inv;
	/// <summary>
	/// combotime is the window in which the next Attack press continues the combo; it is refilled
	/// from combocooldown by both punch coroutines.
	/// </summary>
	public float combotime;
	public float combocooldown;
	/// <summary>
	/// comboanimtime is a lockout filled from comboanimcooldown; a new punch starts only once it
	/// has counted down to 0.
	/// </summary>
	public float comboanimtime;
	public float comboanimcooldown;
	public int combocont;
	public int combocontlimit;
	public GameObject socoatkFinal;
	public GameObject socoatkFinaleffect;
	/// <summary>
	/// While true, Update makes physics ignore collisions between layers 8 and 11.
	/// </summary>
	public bool Stun;


	public void LevelExpUp()
		{
		// Each call adds one point and persists it. FixedUpdate turns 30 points into a level, e.g.
		// 29 to 30 here, then the next FixedUpdate resets it to 0 and adds a level.
		levelExp +=1;
		PlayerPrefs.SetInt ("levelExpTrey", (int)levelExp);
		
		// Snapshots the kill counter into inimigosmortos1 at the moment experience is granted.
		inimigosmortos1 = inimigosmortos;
		}



    void Start()
    {
		control = true;
        // Stores the inspector starting health so the saved value matches it before the first
        // Update.
        PlayerPrefs.SetInt("VIDA", (int)vida);

		coin = PlayerPrefs.GetInt("Dinheiro");
		coinSilver = PlayerPrefs.GetInt ("DinheiroSilver"); 
        // Each lookup needs a scene object with exactly this name; GameObject.Find returns null
        // otherwise and reading .transform then throws.
        Limite = GameObject.Find("LimiteAnalogico").transform;
        Analogico = GameObject.Find("analogico").transform;
        Botao = GameObject.Find("Botao1(Shuriken)").transform;
        Botao2 = GameObject.Find("Botao2(Chackra)").transform;
        Botao3 = GameObject.Find("Botao3(Attack)").transform;
        Botao4 = GameObject.Find("Botao4(ShadowStep)").transform;
        area = GameObject.Find("AreaDeToque").GetComponent<GUITexture>();

		weaponSelecionado = PlayerPrefs.GetInt ("WeaponSelecionado");
    }

    public void LevelUp()
    {
		// Resets experience to 0 rather than carrying over the excess, then adds one level and
		// saves both values.
		levelExp = 0;
		PlayerPrefs.SetInt ("levelExpTrey", (int)levelExp);
		Level +=1;
		PlayerPrefs.SetInt ("LevelTrey", (int)Level);
    }



    void Awake()
    {
        // In legacy Animation, higher layers take precedence. The shuriken throw on 3 overrides
        // the attacks on 2, which override running on 1 and the idle pose on 0; the two combo
        // clips are not given a layer here.
        gameObject.GetComponent<Animation>()["RunNinja"].layer = 1;
        gameObject.GetComponent<Animation>()["CombatPose"].layer = 0;
        gameObject.GetComponent<Animation>()["Atk"].layer = 2;
        gameObject.GetComponent<Animation>()["FlyingRasen"].layer = 2;
        gameObject.GetComponent<Animation>()["ShadowKakemane"].layer = 2;
        gameObject.GetComponent<Animation>()["StunHit"].layer = 2;
        gameObject.GetComponent<Animation>()["ShurikenTrow"].layer = 3;
    }

    void FixedUpdate()
    {
		// Runs at most one level-up per physics step, since LevelUp resets levelExp to 0.
		if (levelExp >= 30)
			LevelUp();

		// Caps the level at 100 and saves the capped value.
		if (Level >= 100)
		{
			Level = 100;
			PlayerPrefs.SetInt ("LevelTrey", (int)Level);
		}
	}

    void Update()
    {
		// Health is saved every frame, before this frame's clamp is applied.
		PlayerPrefs.SetInt ("VIDA", (int)vida);

        if (vida < 0)
        {
            vida = 0;
        }

        if (vida > 3)
        {
            vida = 3;
        }

        // Checked after the clamps, so a hit that takes health from 1 to 0 destroys the player in
        // the same Update.
        if (vida == 0)
        {
            Destroy(gameObject);
        }

        // At 4 per second, going from 0 to the 60 needed for transformation takes 15 seconds.
        energia += Time.deltaTime * 4;

        if (energia < 0)
        {
            energia = 0;
        }

        if (energia > 100)
        {
            energia = 100;
        }

		// Counts down the transformed state. When it ends it clears transforme and destroys one
		// object found by the name Chackra(Clone), if one exists.
		if (transforme) {
			if (transformcolldown > 0)
				transformcolldown -= Time.deltaTime;

			if (transformcolldown <= 0) {
				transformcolldown = 0;
				transforme = false;
				GameObject chack = GameObject.Find ("Chackra(Clone)");

				if (chack != null) {
					Destroy (chack);
				}
		}

	} 

		// When the combo window expires the count resets, so the next Attack press starts again at
		// step 1.
		if (combotime > 0)
			combotime-=Time.deltaTime;

		if (combotime <= 0) {
			combotime=0;
			combocont=0;
		}
		

		if (comboanimtime > 0)
			comboanimtime-=Time.deltaTime;

		if (comboanimtime <= 0)
			comboanimtime=0;


		// Brings a count pushed past the limit by an extra press back to 0.
		if (combocont > combocontlimit)
			combocont = 0;

		// The idle pose plays only while velocity is exactly zero; any movement, even a tiny
		// drift, stops it.
		if (GetComponent<Rigidbody>().velocity == Vector3.zero)
			GetComponent<Animation> ().CrossFade ("CombatPose");
		else
			GetComponent<Animation> ().Stop ("CombatPose");
		

		// Set or cleared every frame, so the physics setting follows Stun without the coroutines
		// having to restore it.
		if (Stun)
			Physics.IgnoreLayerCollision (8, 11, true);
		else
			Physics.IgnoreLayerCollision (8, 11, false);



        // While these flags are set, the CrossFade call repeats each frame and keeps the ability's
        // clip fading in.
        if (kame)
            GetComponent<Animation>().CrossFade("ShurikenTrow");

        if (investida)
            GetComponent<Animation>().CrossFade("FlyingRasen");

        if (kiexp)
            GetComponent<Animation>().CrossFade("ShadowKakemane");

        // Dash speed is applied first. Later steps in this Update overwrite it: a lost control
        // zeroes it, and the joystick replaces it whenever the pointer is down and control is
        // true.
        if (shadowstep)
            GetComponent<Rigidbody>().velocity = transform.forward * investidavelocity;

        // A punch is exempt so its forward lunge below survives while control is false.
        if (!control && !soco)
            GetComponent<Rigidbody>().velocity = Vector3.zero;

        // Each combo step holds its own lunge speed every frame while soco is true: 10 for step 1,
        // 20 for step 2, and none for step 3.
        if (soco)
        {
			if (combocont == 1)
			{
				GetComponent<Animation>().CrossFade("Atk");
				GetComponent<Rigidbody>().velocity = transform.forward * 10;
			}

			if (combocont == 2)
			{
				GetComponent<Animation>().CrossFade("ComboLee_003");
				GetComponent<Rigidbody>().velocity = transform.forward * 20;
			}
			if (combocont == 3)
			{
				GetComponent<Animation>().CrossFade("ComboK_003");
			}
        }


        if (Mouse)
        {
            // Releasing the mouse button stops the player at once instead of letting velocity
            // decay.
            if (Input.GetMouseButtonUp(0))
            {
                transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }

            if (Input.GetButtonDown("Attack"))
            {
				// Attacks are refused during a punch, a dash, the animation lockout or the
				// transformed state.
				if (!soco && !shadowstep && comboanimtime <= 0 && !transforme)
					{
					combocont +=1;

					// combocont is incremented before the limit check. Presses past the limit
					// start nothing, and the wrap check in Update resets the count on the next
					// frame. Every step from the second on is the finisher, which frees soco.
					if (combocont<=combocontlimit)
						{
						soco = true;
		                     if (combocont == 1)
		                         StartCoroutine(Socoatk());

		                     if (combocont >= 2)
			                         StartCoroutine(SocoatkFinal());
						}
					}

                // While transformed, Attack starts the ki expansion instead of the punch combo.
                if (transforme == true)
                {
                    kiexp = true;
                    StartCoroutine(kiexpansion());
                }
            }

            if (Input.GetButtonDown("Chackra"))
            {
                // Transformation spends no energy itself; 60 is only the threshold needed to start
                // it.
                if (energia >= 60 && !shadowstep && !transforme)
                {
					Transformation ();
					transforme = true;
                }
            }

            if (Input.GetButtonDown("Shuriken"))
            {
                // Untransformed, the projectile costs 20. Transformed, Cannon subtracts 60 behind
                // the same 20 check, so with 20 to 59 energy the value goes negative until the
                // clamp in Update raises it to 0.
                if (energia >= 20 && !shadowstep && transforme == false)
                {
                    if (transforme == false)
                    {
                        kame = true;
                        StartCoroutine(KiBlast());
                    }
                }

                if (energia >= 20 && !shadowstep && transforme == true)
                {
                    if (transforme == true)
                    {
                        investida = true;
                        StartCoroutine(Cannon());
                    }
                }


            }

            if (Input.GetButtonDown("ShadowStep"))
            {
                if (energia >= 20 && !shadowstep)
                {
                    shadowstep = true;
                    StartCoroutine(ShadowStep());
                }
            }



            ad = (Transform)GetComponent(typeof(Transform));



            // Keeps a copy of the knob's inset in a field; the Rect is a struct, so later edits go
            // through a separate copy.
            pixelInset = Analogico.GetComponent<GUITexture>().pixelInset;


            // Reset every frame; only a held mouse button sets it true below.
            tocouAnalogico = false;

            // Assumes Limite's transform sits at the screen centre, so inset offset plus half its
            // size gives the centre in pixels. E.g. on 800x480 with inset (-350,-200,100,100): x =
            // 400-350+50 = 100, y = 240-200+50 = 90.
            PosLimite.x = Screen.width / 2 + Limite.GetComponent<GUITexture>().pixelInset.position.x + Limite.GetComponent<GUITexture>().pixelInset.width / 2;
            PosLimite.y = Screen.height / 2 + Limite.GetComponent<GUITexture>().pixelInset.position.y + Limite.GetComponent<GUITexture>().pixelInset.height / 2;
            raio = Limite.GetComponent<GUITexture>().pixelInset.width / 2;

            // movVector is the pointer offset in pixels, clamped to raio; teveVector is the same
            // offset clamped to raio/Screen.width and sets the speed.
            Vector2 movVector = Vector2.zero;
            Vector2 teveVector = Vector2.zero;

            if (Input.GetMouseButton(0))
            {
                GetComponent<Animation>()["RunNinja"].speed = 3;
                GetComponent<Animation>().Play("RunNinja");

                tocouAnalogico = true;

                PosClique = Input.mousePosition;

                distancia = Vector2.Distance(PosClique, PosLimite);

                a = Limite.GetComponent<GUITexture>().pixelInset.width / 2;
                b = (Limite.GetComponent<GUITexture>().pixelInset.height / 2);

                Rect inset = Analogico.GetComponent<GUITexture>().pixelInset;
                // Centres the knob on the pointer using Limite's half-size. Because the ring's
                // inset is derived the same way, the difference at the next step equals pointer
                // minus centre.
                inset.x = PosClique.x - Screen.width / 2 - Limite.GetComponent<GUITexture>().pixelInset.width / 2;
                inset.y = PosClique.y - Screen.height / 2 - Limite.GetComponent<GUITexture>().pixelInset.height / 2;
                Analogico.GetComponent<GUITexture>().pixelInset = inset;




                movVector = Analogico.GetComponent<GUITexture>().pixelInset.position - Limite.GetComponent<GUITexture>().pixelInset.position;


                // With raio 50, a pointer 80 pixels right of centre gives an offset of (50,0),
                // pinning the knob to the ring's edge.
                movVector = Vector2.ClampMagnitude(movVector, raio);

                teveVector = Analogico.GetComponent<GUITexture>().pixelInset.position - Limite.GetComponent<GUITexture>().pixelInset.position;

                // E.g. raio 50 on an 800-pixel-wide screen caps this at 0.0625. Times Velocidade
                // 200, that gives a top speed of 12.5.
                teveVector = Vector2.ClampMagnitude(teveVector, raio / Screen.width);

                inset.position = movVector + Limite.GetComponent<GUITexture>().pixelInset.position;
                Analogico.GetComponent<GUITexture>().pixelInset = inset;

                // Move and Rot give the pointer offset as a fraction of the ring's half-size times
                // a maximum. Lerp by deltaTime moves the current value a small fraction of the way
                // each frame.
                AcelAtual = Mathf.Lerp(AcelAtual, Move(PosClique.y, PosLimite.y, Limite.GetComponent<GUITexture>().pixelInset.height / 2), Time.deltaTime);

                RotAtual = Mathf.Lerp(RotAtual, Rot(PosClique.x, PosLimite.x, Limite.GetComponent<GUITexture>().pixelInset.width / 2), Time.deltaTime);


            }

            // With nothing held, the knob snaps back to the ring's corner and both eased values
            // decay toward 0.
            if (tocouAnalogico == false)
            {
                Rect inset = Analogico.GetComponent<GUITexture>().pixelInset;
                inset.x = Limite.GetComponent<GUITexture>().pixelInset.position.x;
                inset.y = Limite.GetComponent<GUITexture>().pixelInset.position.y;
                Analogico.GetComponent<GUITexture>().pixelInset = inset;
                AcelAtual = Mathf.Lerp(AcelAtual, 0, Time.deltaTime);
                RotAtual = Mathf.Lerp(RotAtual, 0, Time.deltaTime);
            }
            else
            {
                if (control)
                {
                    // velocidadeVec takes the opposite sign of last frame's offset. When a
                    // component is exactly 0 both tests pass and the second wins, giving
                    // -Velocidade.
                    if (vel.x <= 0)
                    {
                        velocidadeVec.x = Velocidade*1;
                    }

                    if (vel.x >= 0)
                    {
                        velocidadeVec.x = Velocidade *-1;
                    }

                    if (vel.y <= 0)
                    {
                        velocidadeVec.y = Velocidade*1;
                    }

                    if (vel.y >= 0)
                    {
                        velocidadeVec.y = Velocidade*-1;
                    }
                
                      if (control)
                    {
                        // Screen up maps to world +z and screen right to +x, with no vertical
                        // speed.
                        transform.GetComponent<Rigidbody>().velocity = new Vector3((teveVector.x) * Velocidade, 0f, (teveVector.y) * Velocidade);

                        // Stores the pixel offset so the next frame's sign tests on vel use it.
                        vel = new Vector3(movVector.x, 0, movVector.y);


                        // Turns a fraction rotspeed*deltaTime of the way toward the direction of
                        // travel each frame.
                        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(GetComponent<Rigidbody>().velocity), Time.deltaTime * rotspeed);

                    }
                }
            }
        }
        else
        {
            // The outer loop over touches and the inner loop over indices run the checks
            // touchcount-squared times. A button fires when the indexed touch is in its Began
            // phase and both touches lie inside the button.
            foreach (Touch Toque in Input.touches)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Botao.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position)){
						// The touch shuriken button also requires control, unlike the mouse
						// branch.
						if (Input.GetTouch (i).phase == TouchPhase.Began && Botao.GetComponent<GUITexture> ().HitTest (Toque.position) && shadowstep == false && energia >= 20 && control) {
							if (transforme == false) {
								kame = true;
								StartCoroutine (KiBlast ());
							}

							if (transforme == true) {
								investida = true;
								StartCoroutine (Cannon ());
							}
						}
					}

					if (Botao3.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position)){
						// The touch attack button has no energy requirement. Transformed, it
						// starts kiexpansion in place of the combo.
						if (Input.GetTouch (i).phase == TouchPhase.Began && Botao3.GetComponent<GUITexture> ().HitTest (Toque.position) && shadowstep == false && soco == false && comboanimtime <=0 )
							{

							if (transforme == false)
								{
								combocont +=1;

								if (combocont<=combocontlimit)
									{
									soco = true;
									if (combocont == 1)
										StartCoroutine (Socoatk ());
						
									if (combocont >= 2)
										StartCoroutine (SocoatkFinal ());
									}
								}
							if (transforme == true)
								{
								kiexp = true;
								StartCoroutine (kiexpansion ());
								}
							}
					}

						

                    if (Botao2.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position))
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Began && Botao2.GetComponent<GUITexture>().HitTest(Toque.position) && shadowstep == false && energia >= 60 && control == true && transforme == false)
                        {
							Transformation ();
							transforme = true;
						}
                    }

                    if (Botao4.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position)){
                        if (Input.GetTouch(i).phase == TouchPhase.Began && Botao4.GetComponent<GUITexture>().HitTest(Toque.position) && shadowstep == false && energia >= 20 && control == true)
                        {
                            shadowstep = true;
                            StartCoroutine(ShadowStep());
                        }
                    }
                }
            }
                // Same centre and radius set-up as the mouse branch, repeated for the touch
                // joystick.
                ad = (Transform)GetComponent(typeof(Transform));



                pixelInset = Analogico.GetComponent<GUITexture>().pixelInset;


                tocouAnalogico = false;

                PosLimite.x = Screen.width / 2 + Limite.GetComponent<GUITexture>().pixelInset.position.x + Limite.GetComponent<GUITexture>().pixelInset.width / 2;
                PosLimite.y = Screen.height / 2 + Limite.GetComponent<GUITexture>().pixelInset.position.y + Limite.GetComponent<GUITexture>().pixelInset.height / 2;
                raio = Limite.GetComponent<GUITexture>().pixelInset.width / 2;

            Vector2 movVector = Vector2.zero;
            Vector2 teveVector = Vector2.zero;

            // The joystick reads the touch at index touchcount whatever the loop index is. It
            // relies on Unity reporting a touch as mouse button 0.
            foreach (Touch Toque in Input.touches)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetMouseButton(0))
                    {
                        if (area.GetComponent<GUITexture>().HitTest(Input.GetTouch(touchcount).position))
                        {
                            GetComponent<Animation>()["RunNinja"].speed = 3;
                            GetComponent<Animation>().Play("RunNinja");

                            tocouAnalogico = true;

                            PosClique = Input.GetTouch(touchcount).position;

                            distancia = Vector2.Distance(PosClique, PosLimite);

                            a = Limite.GetComponent<GUITexture>().pixelInset.width / 2;
                            b = (Limite.GetComponent<GUITexture>().pixelInset.height / 2);

                            Rect inset = Analogico.GetComponent<GUITexture>().pixelInset;
                            inset.x = PosClique.x - Screen.width / 2 - Limite.GetComponent<GUITexture>().pixelInset.width / 2;
                            inset.y = PosClique.y - Screen.height / 2 - Limite.GetComponent<GUITexture>().pixelInset.height / 2;
                            Analogico.GetComponent<GUITexture>().pixelInset = inset;




                            movVector = Analogico.GetComponent<GUITexture>().pixelInset.position - Limite.GetComponent<GUITexture>().pixelInset.position;


                            movVector = Vector2.ClampMagnitude(movVector, raio);

                            teveVector = Analogico.GetComponent<GUITexture>().pixelInset.position - Limite.GetComponent<GUITexture>().pixelInset.position;

                            teveVector = Vector2.ClampMagnitude(teveVector, raio / Screen.width);

                            inset.position = movVector + Limite.GetComponent<GUITexture>().pixelInset.position;
                            Analogico.GetComponent<GUITexture>().pixelInset = inset;
                            Debug.Log(PosLimite);
                            Debug.Log(PosClique);
                            AcelAtual = Mathf.Lerp(AcelAtual, Move(PosClique.y, PosLimite.y, Limite.GetComponent<GUITexture>().pixelInset.height / 2), Time.deltaTime);

                            RotAtual = Mathf.Lerp(RotAtual, Rot(PosClique.x, PosLimite.x, Limite.GetComponent<GUITexture>().pixelInset.width / 2), Time.deltaTime);
                        }
                    }

                    // Inside the loops, so with no touch down this recentring does not run and the
                    // knob keeps its last position.
                    if (tocouAnalogico == false)
                    {
                        Rect inset = Analogico.GetComponent<GUITexture>().pixelInset;
                        inset.x = Limite.GetComponent<GUITexture>().pixelInset.position.x;
                        inset.y = Limite.GetComponent<GUITexture>().pixelInset.position.y;
                        Analogico.GetComponent<GUITexture>().pixelInset = inset;
                        AcelAtual = Mathf.Lerp(AcelAtual, 0, Time.deltaTime);
                        RotAtual = Mathf.Lerp(RotAtual, 0, Time.deltaTime);
                    }
                    else
                    {
						if (control) 
						{
							if (vel.x <= 0) {
								velocidadeVec.x = Velocidade * 1;
							}

							if (vel.x >= 0) {
								velocidadeVec.x = Velocidade * -1;
							}

							if (vel.y <= 0) {
								velocidadeVec.y = Velocidade * 1;
							}

							if (vel.y >= 0) {
								velocidadeVec.y = Velocidade * -1;
							}

							// Repeats once per loop pass with the same vectors, so several touches
							// give the same result as one.
							transform.GetComponent<Rigidbody> ().velocity = new Vector3 ((teveVector.x) * Velocidade, 0f, (teveVector.y) * Velocidade);

							vel = new Vector3 (movVector.x, 0, movVector.y);


							transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (GetComponent<Rigidbody> ().velocity), Time.deltaTime * rotspeed);

						} 
                    }
                }


                // On the frame the finger lifts, the player stops only if that touch was inside
                // the joystick area.
                if (Input.GetMouseButtonUp(0))
                {
                    if (area.GetComponent<GUITexture>().HitTest(Input.GetTouch(touchcount).position))
                    {
                       transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }
                }
            }
        }
    }

    public float Move(float PosMy, float PosAy, float TamA)
    {

        // E.g. pointer 25 pixels above centre with half-height 50 and MaxAcel 10 gives 5. A zero
        // TamA gives an infinite or NaN float instead of an exception.
        return (PosMy - PosAy) / TamA * MaxAcel;
    }

    public float Rot(float PosMx, float PosAx, float TamA)
    {

        // Same proportional mapping on the horizontal axis, scaled by MaxRot.
        return (PosMx - PosAx) / TamA * MaxRot;
    }

    //This function gets the constrained position for the end point (The one that moves)

    public Vector2 GetConstrainedPosition(Vector2 midPoint, Vector2 endPoint)
    {

        // Outside maxDistance it returns the point on the circle toward endPoint, e.g. mid (0,0),
        // end (6,8), max 5 gives (3,4). Inside, it returns (0,0), not endPoint.
        dist = Vector2.Distance(midPoint, endPoint);

        if (Vector2.Distance(midPoint, endPoint) > maxDistance)
        {

            dirVector = endPoint - midPoint;

            dirVector.Normalize();

            return dirVector * maxDistance + midPoint;
        }
        else
            return new Vector2();
    }

	void OnCollisionEnter(Collision collision)
	{
		// Any collision stops the player and replaces the Rigidbody constraints, locking rotation
		// and height.
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;

	    // A hit from an enemy attack plays the stun clip, locks control briefly through StunHit
	    // and costs one health.
	    if (collision.gameObject.tag == "EnemyAtaqueColisor")
        {
            GetComponent<Animation>().CrossFade("StunHit");

            StartCoroutine(StunHit());
            vida -= 1;
        }
        // Pickups are matched by their spawned clone name. Health raised above 3 is clamped back
        // in the next Update.
        if (collision.gameObject.name == "HeartObj(Clone)")
        {
            vida += 1;
            Destroy(collision.gameObject);
        }
        if (collision.gameObject.name == "PowerUp(Clone)")
        {
            // Already transformed, the power-up is consumed without refreshing the timer.
            if (transforme == false)
            {
                Transformation();
                transforme = true;
            }
            Destroy(collision.gameObject);

        }
        if (collision.gameObject.name == "Coin(Clone)")
        {
            coin++;
            // Coin totals are saved on each pickup, so they persist without a separate save step.
            PlayerPrefs.SetInt("Dinheiro", coin);
            Destroy(collision.gameObject);

        }
		if (collision.gameObject.name == "CoinSilver(Clone)")
		{
			coinSilver++;
			PlayerPrefs.SetInt("DinheiroSilver", coinSilver);
			Destroy(collision.gameObject);
		}
    }



    #region funcoes/coroutines
    IEnumerator Investidaatk()
    {
		// After the wind-up, it spends 60 energy and lunges forward once. Velocidade stays at 300
		// and inv stays true for one second.
		yield return new WaitForSeconds(targetMode);
		energia -= 60;
        Instantiate(investieffect, targetkiblast.transform.position, transform.rotation);
        inv = true;
        Velocidade = 300;
        GetComponent<Rigidbody>().velocity = transform.forward * investidavelocity;
        investida = false;

        yield return new WaitForSeconds (1f);
        inv = false;
        Velocidade = 200;
    }

	IEnumerator Cannon()
	{
		// Zeroing the timer makes the next Update end the transformed state, so firing the cannon
		// ends the transformation before the wind-up.
		transformcolldown = 0;

		yield return new WaitForSeconds(targetMode);
		control = false;
		energia -= 60;

		int i = 0;

		// The loop body runs once: a 0.7 s pause and then one effect. With the 0.3 s pause below,
		// control is locked for 1.0 s after the wind-up.
		while (i < 1)
		{
			yield return new WaitForSeconds(0.7f);
			Instantiate(investieffect, targetkiblast.transform.position, transform.rotation);
			i++;
		}



        investida = false;
		yield return new WaitForSeconds(0.3f);
        control = true;
	}


	IEnumerator KiBlast()
	{
		// Control is dropped before the wind-up, so Update holds the player still for targetMode
		// plus 0.7 seconds.
		control = false;



		yield return new WaitForSeconds(targetMode);
		
		energia -= 20;
		// Spawns the selected weapon with the spawn point's rotation rather than the player's.
		Instantiate(Weapon[weaponSelecionado], targetkiblast.transform.position, targetkiblast.transform.rotation);
		yield return new WaitForSeconds(0.7f);

		kame = false;
		control = true;
	}

    IEnumerator kiexpansion()
	{
		// Like Cannon, this ends the transformed state on the next Update.
		transformcolldown = 0;

        yield return new WaitForSeconds(targetMode);
        
        energia -= 60;

        yield return new WaitForSeconds(0.3f);

        Instantiate(kiexpansionatk, targetkiblast.transform.position, transform.rotation);

        // The raised speed lasts 0.5 s before velocity is zeroed. The final 0.3 s wait is followed
        // by no further step.
        Velocidade = 300;


        yield return new WaitForSeconds(0.5f);
        kiexp = false;
        Velocidade = 200;

        GetComponent<Rigidbody>().velocity = Vector3.zero;

        yield return new WaitForSeconds(0.3f);

    }

    IEnumerator Socoatk()
    {
		// Refreshing both timers opens the window for step 2 and blocks another press until
		// comboanimcooldown has passed.
		combotime = combocooldown;
		comboanimtime = comboanimcooldown;
        Instantiate(socoatkFinaleffect, targetkiblast.transform.position, transform.rotation);

        yield return new WaitForSeconds(0.25f);
        Instantiate(socoatkFinaleffect, targetkiblast.transform.position, transform.rotation);

        yield return new WaitForSeconds(0.3f);

        // The hit object appears 0.55 s after the press; soco is cleared at the same moment,
        // ending the lunge in Update.
        Instantiate(socoatk, targetkiblast.transform.position, transform.rotation);

        GetComponent<Rigidbody>().velocity = Vector3.zero;
        soco = false;


        yield return new WaitForSeconds(0.5f);
	
		// Restores control 0.5 s after the hit, also when another coroutine had cleared it.
		control = true;
    }

	IEnumerator SocoatkFinal()
	{
		// Turning is faster during the finisher and is then set to 5, not back to its earlier
		// value.
		rotspeed = 7;
		combotime = combocooldown;
		comboanimtime = comboanimcooldown;
		Instantiate(socoatkFinaleffect, targetkiblast.transform.position, transform.rotation);

		yield return new WaitForSeconds(0.5f);

		Instantiate(socoatkFinal, targetkiblast.transform.position, transform.rotation);
		rotspeed = 5;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		soco = false;

	}


	IEnumerator StunHit()
	{
		// Control returns after 0.3 s, but Stun, and with it the layer 8/11 collision skip in
		// Update, lasts 1.0 s in total.
		control = false;
		Stun = true;

		yield return new WaitForSeconds(0.3f);
		control = true;
		yield return new WaitForSeconds(0.7f);
		Stun = false;

	}

    IEnumerator ShadowStep()
    {

        yield return new WaitForSeconds(targetMode);
		// Collisions between layers 8 and 9 are ignored for the 2-second dash. Meanwhile Update
		// drives the player forward each frame.
		Physics.IgnoreLayerCollision (8, 9, true);
        energia -= 20;
        Instantiate(Shadowstepobj, transform.position, transform.rotation);
        Velocidade = 300;

        yield return new WaitForSeconds(2f);
        Velocidade = 200;
        shadowstep = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
		Physics.IgnoreLayerCollision (8, 9, false);
    }
	public void Transformation()
	{

		// Starts the countdown that Update uses to end the transformed state; no energy is spent
		// here.
		transformcolldown = tcTime;
		Instantiate(aura, transform.position, transform.rotation);
		transforme = true;
	}
	#endregion
}
