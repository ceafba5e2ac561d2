/*
 * Drives a side-on fighter character each frame from player input: running, jumping, a double-tap
 * dash, Ki-powered flight, ki blasts, a three-hit melee combo, Ki charging and stepwise
 * transformations shown by aura objects. Update reads input and changes the public state fields
 * (Ki, vida, combo and several timers). It also starts coroutines that take their Ki cost at once
 * and spawn attack prefabs after a short wait. The controll flag gates most input; charging Ki and
 * the Hit coroutines clear it, so input pauses until the Ki button is released or the stun ends.
 * Triggers tagged as enemy attacks lead into that stun path.
 */
using System;
using Boo.Lang;
using System.Collections;
using UnityEngine;

[Serializable]
public class controller5 : MonoBehaviour
{
	/// <summary>
	/// Hit points; each enemy attack trigger takes one, and the object is destroyed once this
	/// reaches zero during a frame where controll is set.
	/// </summary>
	public int vida;

	public float Ki;

	/// <summary>
	/// Transformation stage, raised by one per TransformSSJ call; stages 1 to 3 select auras 1 to
	/// 3, and stage 0 shows aura 0 only while charging Ki.
	/// </summary>
	public int SSJform;

	public float[] barsofki;

	public float transformCharge;

	public float kichargespeed;

	public float kimax;

	public GameObject[] auras;

	public bool controll;

	public int speed;

	public int jumpforce;

	public int rotspeed;

	public float dir;

	/// <summary>
	/// Sign of dir (1, -1 or 0), used for facing and for full-speed horizontal movement.
	/// </summary>
	public int dir1;

	public float dirUp;

	public int lastdir;

	public GameObject Downray;

	public float raysize;

	public bool grounded;

	/// <summary>
	/// Seconds left in the double-tap window; it is set by a Jump press and counts down to 0, and
	/// the dash ends when it reaches 0.
	/// </summary>
	public float doubletaptimer;

	public float doubletCooldown;

	public int dashforce;

	public bool dash;

	public GameObject auradash;

	public bool voando;

	public float voandolowki;

	public float atktimer;

	public float atkcooldown;

	public float kiblastCharge;

	public float kiblastChargeMax;

	public GameObject kiblastObj;

	public GameObject kiblastMaxObj;

	public GameObject EspecialObj;

	public GameObject[] atkObj;

	public int combo;

	public float combotime;

	public float combotimec;

	public bool nocombo;

	public float[] comboexectim;

	public GameObject target;

	public Vector3 vel;

	public virtual void Start()
	{
		// Higher animation layers take precedence over lower ones, so attack and dash clips on
		// layers 3 to 6 override the idle clip on layer 1.
		auradash.active = false;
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

	public virtual void Update()
	{
		// While controll is false (charging Ki or in hit stun), only the Ki charge and releasing
		// the Ki button are handled.
		if (controll)
		{
			GetComponent<Animation>()["Dash_007"].speed = 2;
			if (vida <= 0)
			{
				vida = 0;
				UnityEngine.Object.Destroy(gameObject);
			}
			if (!(Ki >= 0))
			{
				Ki = 0;
			}
			if (Ki == 0)
			{
				voando = false;
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			}
			vel = GetComponent<Rigidbody>().velocity;
			// dir still holds the previous frame's axis because it is read further down, so dir1
			// and the facing flip lag input by one frame.
			if (!(dir <= 0))
			{
				dir1 = 1;
			}
			if (!(dir >= 0))
			{
				dir1 = -1;
			}
			if (dir == 0)
			{
				dir1 = 0;
			}
			if (dir1 > 0)
			{
				transform.localScale = new Vector3(1f, 1f, 1f);
			}
			if (dir1 < 0)
			{
				transform.localScale = new Vector3(-1f, 1f, 1f);
			}
			RaycastHit hitInfo = default(RaycastHit);
			// Only a hit on something tagged Ground sets grounded; any other hit or a miss clears
			// it.
			if (Physics.Raycast(Downray.transform.position, Downray.transform.forward, out hitInfo, raysize))
			{
				if (hitInfo.collider.tag == "Ground")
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
				Debug.Log("saiu");
				grounded = false;
			}
			Debug.DrawRay(Downray.transform.position, Downray.transform.forward * raysize, Color.red);
			if (grounded)
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			}
			if (dir1 == -1)
			{
				lastdir = dir1;
			}
			if (dir1 == 1)
			{
				lastdir = dir1;
			}
			dir = UnityEngine.Input.GetAxis("Horizontal");
			if (dir != 0)
			{
				GetComponent<Animation>().CrossFade("Dash");
			}
			if (!dash)
			{
				// Speed uses only the sign of the axis, so an axis of 0.4 still moves at the full
				// speed; vertical velocity is kept.
				GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, GetComponent<Rigidbody>().velocity.y, 0);
			}
			if (GetComponent<Rigidbody>().velocity == Vector3.zero)
			{
				GetComponent<Animation>().CrossFade("Dash_001");
			}
			// A second Jump press within doubletCooldown seconds of the first dashes (in flight
			// only the flight check below does); the jump below then resets the timer when grounded.
			if (UnityEngine.Input.GetButtonDown("Jump") && !(doubletaptimer <= 0) && !(Ki <= 0) && !voando)
			{
				StartCoroutine(Dash());
				GetComponent<Animation>().CrossFade("Dash_004");
			}
			if (UnityEngine.Input.GetButtonDown("Jump") && grounded)
			{
				doubletaptimer = doubletCooldown;
				GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, jumpforce, 0);
				GetComponent<Animation>().CrossFade("Dash_002");
			}
			// While falling, vertical speed grows by 5% per frame rather than per second, e.g. -10
			// becomes -10.5. The next check caps it at -13.
			if (!grounded && !(GetComponent<Rigidbody>().velocity.y >= 0) && !dash)
			{
				GetComponent<Animation>().CrossFade("Dash_003");
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = GetComponent<Rigidbody>().velocity.y * 1.05f;
				GetComponent<Rigidbody>().velocity = velocity;
			}
			if (!(GetComponent<Rigidbody>().velocity.y >= -13))
			{
				Vector3 velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = -13;
				GetComponent<Rigidbody>().velocity = velocity;
			}
			if (!(doubletaptimer <= 0))
			{
				doubletaptimer -= Time.deltaTime;
			}
			// When the window runs out, the dash is cleared. Dash sets its flag 0.1 s after the
			// press, so a second tap with less than 0.1 s left dashes for only about one frame.
			if (!(doubletaptimer > 0))
			{
				doubletaptimer = 0;
				dash = false;
			}
			if (dash)
			{
				GetComponent<Rigidbody>().velocity = new Vector3(dashforce * lastdir, 0, 0);
				auradash.active = true;
			}
			if (!dash)
			{
				auradash.active = false;
			}
			dirUp = UnityEngine.Input.GetAxis("Vertical");
			// Pressing up in the air with Ki left starts flight, which drains voandolowki Ki per
			// second until Ki hits 0 or a Ground hit ends it.
			if (!(dirUp <= 0) && !grounded && !voando && !(Ki <= 0))
			{
				voando = true;
			}
			if (voando)
			{
				Ki -= Time.deltaTime * voandolowki;
				if (!(GetComponent<Rigidbody>().velocity.y <= 0))
				{
					GetComponent<Animation>().CrossFade("Dash_006");
				}
				if (UnityEngine.Input.GetButtonDown("Jump") && !(doubletaptimer <= 0))
				{
					StartCoroutine(Dash());
					GetComponent<Animation>().CrossFade("Dash_004");
				}
				if (UnityEngine.Input.GetButtonDown("Jump"))
				{
					doubletaptimer = doubletCooldown;
				}
				// With no vertical input, freezing Y position makes the character hover in place
				// instead of falling.
				if (dirUp == 0)
				{
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
				else
				{
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
				}
				if (!dash)
				{
					GetComponent<Rigidbody>().velocity = new Vector3(speed * dir1, speed * dirUp, 0);
				}
			}
			if (UnityEngine.Input.GetAxis("Horizontal") != 0)
			{
				transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
				Quaternion rotation = transform.rotation;
				rotation.x = 0;
				transform.rotation = rotation;
				Quaternion rotation2 = transform.rotation;
				rotation2.z = 0;
				transform.rotation = rotation2;
			}
			// A fresh press with the attack cooldown at 0 queues a Kiblast; that coroutine spawns
			// the blast only if the button was let go within its 0.3 s wait.
			if (UnityEngine.Input.GetButtonDown("Magic") && atktimer == 0 && !(Ki <= 0))
			{
				GetComponent<Animation>().CrossFade("Dash_005");
				atktimer = atkcooldown;
				StartCoroutine(Kiblast());
			}
			// Holding Magic builds kiblastCharge, capped at kiblastChargeMax below.
			if (UnityEngine.Input.GetButton("Magic") && !(Ki <= 0))
			{
				GetComponent<Animation>().CrossFade("Dash_005");
				GetComponent<Animation>().Stop("Dash_001");
				kiblastCharge += Time.deltaTime;
			}
			if (!(kiblastCharge <= kiblastChargeMax))
			{
				kiblastCharge = kiblastChargeMax;
			}
			// On release, a charge between 0.3 s and the max queues a normal blast; a full charge
			// fires KiblastMax. The charge is zeroed so the queued Kiblast sees less than 0.3 when
			// its wait ends.
			if (UnityEngine.Input.GetButtonUp("Magic"))
			{
				if (!(Ki <= 0))
				{
					GetComponent<Animation>().CrossFade("Dash_005");
					if (!(kiblastCharge <= 0.3f) && !(kiblastCharge >= kiblastChargeMax))
					{
						StartCoroutine(Kiblast());
					}
				}
				if (kiblastCharge == kiblastChargeMax)
				{
					StartCoroutine(KiblastMax());
				}
				kiblastCharge = 0;
			}
			if (!(atktimer <= 0))
			{
				atktimer -= Time.deltaTime;
			}
			if (!(atktimer >= 0))
			{
				atktimer = 0;
			}
			// Each press counts toward the combo. Hit 1 needs combotime at 0, while hits 2 and 3
			// need combotime between 0 and 0.5, which is the tail end of the window set by atk.
			// Presses at other times still raise combo, and combo goes back to 0 once combotime
			// runs out or combo passes 3.
			if (UnityEngine.Input.GetButtonDown("Attack") && !nocombo)
			{
				combo++;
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
					// atk has already read combo as 3 before this reset, because a coroutine runs
					// up to its first yield inside StartCoroutine.
					combo = 0;
				}
			}
			if (!(combotime <= 0))
			{
				combotime -= Time.deltaTime;
			}
			if (!(combotime >= 0))
			{
				combotime = 0;
				combo = 0;
			}
			if (combo > 3)
			{
				combo = 0;
			}
		}
		// Holding Ki charges outside the controll check and locks out all other input; gain slows
		// to a third from 300 and a quarter from 400, e.g. with kichargespeed 60, 60, 20 and 15 Ki per second.
		if (UnityEngine.Input.GetButton("Ki"))
		{
			controll = false;
			if (!(Ki >= 300))
			{
				Ki += Time.deltaTime * kichargespeed;
			}
			if (!(Ki < 300) && !(Ki >= 400))
			{
				Ki += Time.deltaTime * kichargespeed / 3;
			}
			if (!(Ki < 400))
			{
				Ki += Time.deltaTime * kichargespeed / 4;
			}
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
			auras[1].active = false;
			auras[2].active = false;
			auras[3].active = false;
		}
		if (UnityEngine.Input.GetButtonUp("Ki"))
		{
			controll = true;
		}
		// Caps Ki after charging. Transformation needs Ki above 400 for stage 2 and at least 500
		// for stage 3, so kimax must be at least that high for those stages to be reachable.
		if (!(Ki <= kimax))
		{
			Ki = kimax;
		}
		if (controll)
		{
			if (UnityEngine.Input.GetButtonDown("Especial") && atktimer == 0 && !(Ki <= 30))
			{
				GetComponent<Animation>().Play("Dash_005");
				atktimer = atkcooldown;
				StartCoroutine(Especial());
			}
			if (UnityEngine.Input.GetButton("Especial"))
			{
				transformCharge += Time.deltaTime;
			}
			if (!(transformCharge <= 2))
			{
				transformCharge = 2;
			}
			// Especial must be held at least 2 seconds (the clamped maximum) to transform. Stage 0
			// to 1 needs Ki over 300, stage 1 to 2 needs over 400, and stage 2 to 3 needs at least
			// 500; Ki is not spent.
			if (UnityEngine.Input.GetButtonUp("Especial") && transformCharge == 2)
			{
				if (!(Ki <= 300) && SSJform == 0)
				{
					TransformSSJ();
				}
				else if (!(Ki <= 400) && SSJform == 1)
				{
					TransformSSJ();
				}
				else if (!(Ki < 500) && SSJform == 2)
				{
					TransformSSJ();
				}
				transformCharge = 0;
			}
			if (UnityEngine.Input.GetButtonUp("Especial"))
			{
				transformCharge = 0;
			}
			// Keeps exactly one of auras 1 to 3 active for the current stage. auras needs at least
			// four entries.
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
			if (!(Ki >= 0))
			{
				Ki = 0;
			}
		}
		else if (UnityEngine.Input.GetButtonUp("Ki"))
		{
			controll = true;
		}
	}

	public virtual void OnTriggerEnter(Collider coli)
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

	public virtual IEnumerator Dash()
	{
		// Pays 5 Ki at once; the dash flag turns on 0.1 s later, and Update then forces dashforce
		// along lastdir with zero vertical speed.
		Ki -= 5;
		yield return new WaitForSeconds(0.1f);
		dash = true;
	}

	public virtual IEnumerator atk()
	{
		// Opens the combo window and spawns atkObj[combo] for hit 1, 2 or 3, blocking further
		// presses for comboexectim[combo] seconds. Both arrays need index 3, so they must hold at
		// least four entries.
		combotime = combotimec;
		if (combo == 1)
		{
			UnityEngine.Object.Instantiate(atkObj[combo], transform.position, transform.rotation);
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[1]);
			nocombo = false;
		}
		if (combo == 2)
		{
			UnityEngine.Object.Instantiate(atkObj[combo], transform.position, transform.rotation);
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[2]);
			nocombo = false;
		}
		if (combo == 3)
		{
			UnityEngine.Object.Instantiate(atkObj[combo], transform.position, transform.rotation);
			nocombo = true;
			yield return new WaitForSeconds(comboexectim[3]);
			nocombo = false;
		}
	}

	public virtual IEnumerator Kiblast()
	{
		Ki -= 10;
		yield return new WaitForSeconds(0.3f);
		// kiblastCharge is below 0.3 here only if Magic was released, which zeroes it, or held
		// under 0.3 s. A longer hold skips this spawn and leaves the shot to the release path. The
		// blast appears at target's position and rotation.
		if (!(kiblastCharge >= 0.3f))
		{
			UnityEngine.Object.Instantiate(kiblastObj, target.transform.position, target.transform.rotation);
			kiblastCharge = 0;
		}
	}

	public virtual IEnumerator KiblastMax()
	{
		// Costs 10 Ki with no Ki check of its own and spawns the full-charge prefab at target
		// after 0.3 s.
		Ki -= 10;
		yield return new WaitForSeconds(0.3f);
		UnityEngine.Object.Instantiate(kiblastMaxObj, target.transform.position, target.transform.rotation);
	}

	public virtual IEnumerator Especial()
	{
		Ki -= 30;
		yield return new WaitForSeconds(0.3f);
		// transformCharge builds while Especial is held and resets on release. A tap therefore
		// fires the special, while holding for 0.3 s or more toward a transformation skips the
		// spawn, though the 30 Ki is already spent.
		if (!(transformCharge >= 0.3f))
		{
			UnityEngine.Object.Instantiate(EspecialObj, target.transform.position, target.transform.rotation);
		}
	}

	public virtual void TransformSSJ()
	{
		SSJform++;
	}

	public virtual IEnumerator Hit()
	{
		// Each regular hit costs one vida and blocks controlled input for 0.3 s; Hitm does the
		// same for 1 s.
		controll = false;
		vida--;
		yield return new WaitForSeconds(0.3f);
		controll = true;
	}

	public virtual IEnumerator Hitm()
	{
		controll = false;
		vida--;
		yield return new WaitForSeconds(1);
		controll = true;
	}
}
