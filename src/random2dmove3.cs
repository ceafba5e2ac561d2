/*
 * Controls an armoured enemy with two modes: when the player is beyond maxdist it wanders in a
 * random direction inside a clamped box, turning at the edges and on the ground; otherwise it
 * chases and uses one of two close attacks chosen by atktype. An armour counter absorbs player
 * hits instead of health; once it breaks, a countdown runs and the armour returns at 3 points, and
 * a burst attack can fire then. The attack and attack2 flags keep attacks from overlapping, and
 * change blocks further direction flips for 1 s. At zero health it spawns a random drop and adds
 * one to the inimigosmortos count in PlayerPrefs.
 */
using System;
using System.Collections;

[Serializable]
public class random2dmove3 : UnityEngine.MonoBehaviour
{
	public bool controll;

	public int vida;

	public UnityEngine.Vector3 pos;

	public UnityEngine.Vector3 destinationPosition;

	public UnityEngine.GameObject player;

	public float dist;

	public float maxdist;

	public float mindist;

	public float mindist2;

	public int moveSpeed;

	public bool ac;

	public float distY;

	public float distX;

	public bool attack;

	public bool attack2;

	public float timtoattack;

	public float timtoattack2;

	public UnityEngine.GameObject atk;

	public UnityEngine.GameObject atkmax;

	public UnityEngine.GameObject atkmax2;

	public UnityEngine.GameObject target;

	public UnityEngine.Vector3 vel;

	public int inimigosmortos;

	public UnityEngine.GameObject[] Itemobj;

	public int rand;

	public bool superarmadura;

	public bool superAreact;

	/// <summary>
	/// Armour points; while above 0, player hits reduce this instead of health.
	/// </summary>
	public int superarmaduraVida;

	public float reativararmadura;

	public float reativararmaduracooldown;

	public int atktype;

	public float maxX;

	public float minX;

	public float maxY;

	public float minY;

	public float tChange;

	public float randomX;

	public float randomY;

	/// <summary>
	/// Lock flag that stays true for 1 s after a direction flip; chan clears it.
	/// </summary>
	public bool change;

	public bool chacerStyle;

	public UnityEngine.GameObject frontray;

	public float raysize;

	public UnityEngine.GameObject lrobj;

	public random2dmove3()
	{
		// These are the wander-box bounds; inspector values replace the defaults when the
		// component is deserialized.
		this.maxX = 6.1f;
		this.minX = -6.1f;
		this.maxY = 4.2f;
		this.minY = -4.2f;
	}

	// Use this for initialization
	public virtual void Start()
	{
		// Only the direction of (randomX, randomY) matters because it is normalized, e.g. (24, 7)
		// becomes (0.96, 0.28); Y starts positive, so the first wander heads upward.
		this.randomX = UnityEngine.Random.Range(-48f, 48f);
		this.randomY = UnityEngine.Random.Range(1f, 25f);
		this.GetComponent<UnityEngine.Animation>()["Dash_001"].layer = 1;
		// Higher legacy animation layers take priority, so the attack clips on layers 2 and 3
		// override the Dash_001 movement clip.
		this.GetComponent<UnityEngine.Animation>()["Dash_005"].layer = 2;
		this.GetComponent<UnityEngine.Animation>()["Dash_008"].layer = 3;
		this.GetComponent<UnityEngine.Animation>()["Dash_011"].layer = 3;
		this.GetComponent<UnityEngine.Animation>()["Dash_012"].layer = 3;
		this.player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
		this.rand = UnityEngine.Random.Range(0, this.Itemobj.Length);
	}

	// Update is called once per frame
	public virtual void Update()
	{
		this.inimigosmortos = UnityEngine.PlayerPrefs.GetInt("inimigosmortos");
		if (this.vida <= 0)
		{
			this.vida = 0;
			UnityEngine.Object.Instantiate(this.Itemobj[this.rand], this.target.transform.position, this.target.transform.rotation);
			this.inimigosmortos++;
			UnityEngine.PlayerPrefs.SetInt("inimigosmortos", this.inimigosmortos);
			UnityEngine.Object.Destroy(this.gameObject);
		}
		// When armour breaks, superAreact lets the countdown load only once per break, and a
		// negative value left by a special hit is clamped to 0; superarmadura then mirrors whether
		// any points remain.
		if (this.superarmaduraVida <= 0)
		{
			if (!this.superAreact)
			{
				this.reativararmadura = this.reativararmaduracooldown;
			}
			this.superAreact = true;
			this.superarmaduraVida = 0;
		}
		if (this.superarmaduraVida == 0)
		{
			this.superarmadura = false;
		}
		if (this.superarmaduraVida > 0)
		{
			this.superarmadura = true;
		}
		// Example: a cooldown of 5 loads 5, which falls by deltaTime each frame, and on the first
		// frame it goes below zero the armour returns at 3 points; because the restore needs a
		// value below zero, the cooldown must be positive for the armour to come back.
		if (this.reativararmadura > 0)
		{
			this.reativararmadura -= UnityEngine.Time.deltaTime;
		}
		if (this.reativararmadura < 0)
		{
			this.reativararmadura = 0;
			this.superarmaduraVida = 3;
			this.superAreact = false;
			// If the player is within twice mindist when the armour returns and no attack runs,
			// the enemy releases a burst attack.
			if (this.dist < this.mindist * 2 && !this.attack && !this.attack2)
			{
				// dist here still holds the previous frame's value, since it is recomputed further
				// down.
				this.StartCoroutine(this.ataqueimpacto2());
			}
		}
		if (this.player)
		{
			this.destinationPosition = this.player.transform.position;
		}
		this.pos = this.transform.position;
		if (this.player)
		{
			// Vector2.Distance drops z, so dist and the mode choice use the XY plane only.
			this.dist = UnityEngine.Vector2.Distance(this.pos, this.player.transform.position);
		}
		this.distY = UnityEngine.Mathf.Abs(this.destinationPosition.y - this.transform.position.y);
		this.distX = UnityEngine.Mathf.Abs(this.destinationPosition.x - this.transform.position.x);
		this.vel = this.GetComponent<UnityEngine.Rigidbody>().velocity;
		// The mode is rechecked every frame: beyond maxdist the enemy wanders instead of chasing.
		if (this.dist > this.maxdist)
		{
			this.chacerStyle = true;
		}
		else
		{
			this.chacerStyle = false;
		}
		if (this.chacerStyle && this.controll)
		{
			// The wander velocity always has magnitude moveSpeed in the direction of (randomX,
			// randomY, 0).
			this.GetComponent<UnityEngine.Rigidbody>().velocity = (new UnityEngine.Vector3(this.randomX, this.randomY, 0f)).normalized * this.moveSpeed;
			this.GetComponent<UnityEngine.Animation>().CrossFade("Dash_001");
			this.transform.rotation = UnityEngine.Quaternion.LookRotation(this.GetComponent<UnityEngine.Rigidbody>().velocity - this.transform.up);
			UnityEngine.Quaternion rotation = this.transform.rotation;
			rotation.x = 0f;
			this.transform.rotation = rotation;
			rotation = this.transform.rotation;
			rotation.z = 0f;
			this.transform.rotation = rotation;
			// At a side edge, pick a new direction with X pointing inward. The change flag then
			// blocks a top, bottom or ground flip for 1 s.
			if (this.transform.position.x >= this.maxX || this.transform.position.x <= this.minX)
			{
				// Example: at x 6.2 a roll of -30 gives 30 * -1 = -30, heading left; at x -6.2 it
				// gives +30.
				this.randomX = UnityEngine.Mathf.Abs(UnityEngine.Random.Range(-48f, 48f)) * (this.transform.position.x >= this.maxX ? -1 : 1);
				this.randomY = UnityEngine.Random.Range(1f, 25f);
				if (!this.change)
				{
					this.change = true;
					this.StartCoroutine(this.chan());
				}
			}
			// At the top or bottom, re-roll Y over the full -25..25 range, then point it
			// inward.
			if ((this.transform.position.y >= this.maxY || this.transform.position.y <= this.minY) && !this.change)
			{
				this.randomY = UnityEngine.Mathf.Abs(UnityEngine.Random.Range(-25f, 25f));
				if (this.transform.position.y >= this.maxY) this.randomY = -this.randomY;
				this.change = true;
				this.StartCoroutine(this.chan());
			}
			UnityEngine.Vector3 position = this.transform.position;
			// The clamp runs after the velocity is set, so the enemy stays inside the box even
			// before the new direction carries it back.
			position.x = UnityEngine.Mathf.Clamp(this.transform.position.x, this.minX, this.maxX);
			this.transform.position = position;
			position = this.transform.position;
			position.y = UnityEngine.Mathf.Clamp(this.transform.position.y, this.minY, this.maxY);
			this.transform.position = position;
		}
		if (!this.chacerStyle && this.controll)
		{
			if (this.dist > this.maxdist)
			{
				this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
			}
			// The enemy chases only while mindist < dist < maxdist and the vertical gap is
			// nonzero, at speed moveSpeed toward the player.
			if (distY > 0 && distY < maxdist && this.dist > this.mindist && this.dist < this.maxdist)
			{
				this.GetComponent<UnityEngine.Animation>().CrossFade("Dash_001");
				this.GetComponent<UnityEngine.Animation>()["Dash_001"].speed = 2f;
				this.GetComponent<UnityEngine.Rigidbody>().velocity = (new UnityEngine.Vector3(this.destinationPosition.x, this.destinationPosition.y, this.destinationPosition.z) - this.transform.position).normalized * this.moveSpeed;
				this.GetComponent<UnityEngine.Animation>().CrossFade("Dash_001");
				if (distX > 1)
				{
					this.transform.rotation = UnityEngine.Quaternion.LookRotation(this.GetComponent<UnityEngine.Rigidbody>().velocity - this.transform.up);
					UnityEngine.Quaternion rotation = this.transform.rotation;
					rotation.x = 0f;
					this.transform.rotation = rotation;
					rotation = this.transform.rotation;
					rotation.z = 0f;
					this.transform.rotation = rotation;
				}
			}
			// Type 1 fires within mindist2 horizontally and at most 2 units vertically; type 2
			// compares the plain XY distance with mindist.
			if (this.atktype == 1 && this.distX < this.mindist2 && this.distY <= 2)
			{
				UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
				velocity.y = 0f;
				this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
				// While an attack of this type runs, the enemy is held still instead of chasing.
				if (this.attack && !this.attack2)
				{
					this.GetComponent<UnityEngine.Animation>().Stop("Dash_001");
					this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
				}
				// Both flags must be clear, so a type 1 attack and a type 2 attack never overlap.
				if (!this.attack && !this.attack2)
				{
					this.StartCoroutine(this.ataque());
				}
			}
			if (this.atktype == 2 && this.dist < this.mindist)
			{
				UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
				velocity.y = 0f;
				this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
				if (this.attack2 && !this.attack)
				{
					this.GetComponent<UnityEngine.Animation>().Stop("Dash_001");
					this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
				}
				if (!this.attack2 && !this.attack)
				{
					this.StartCoroutine(this.ataqueimpacto());
				}
			}
		}
	}

	public virtual IEnumerator chan()
	{
		yield return new UnityEngine.WaitForSeconds(1f);
		// This clears the lock set by the edge and ground handling, which allows the next
		// direction flip.
		this.change = false;
		yield break;
	}

	public virtual void OnCollisionEnter(UnityEngine.Collision col)
	{
		if (col.gameObject.tag == "Ground")
		{
			// Both values are re-rolled on every ground hit; only the X flip and the new lock wait
			// for change to be clear.
			this.randomX = UnityEngine.Random.Range(-48f, 48f);
			this.randomY = UnityEngine.Random.Range(1f, 25f);
			if (!this.change)
			{
				this.randomX = -this.randomX;
				this.change = true;
				this.StartCoroutine(this.chan());
			}
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider coli)
	{
		if (coli.gameObject.tag == "PlayerAtk")
		{
			// Exactly one branch runs per hit, since superarmadura does not change in between;
			// with armour up, a hit costs armour points only, not health or control. Example:
			// armour 3 and a special hit leave 0, and the next Update starts the restore
			// countdown.
			if (!this.superarmadura)
			{
				this.controll = false;
				this.StartCoroutine(this.Hit());
			}
			if (this.superarmadura)
			{
				this.superarmaduraVida--;
			}
		}
		if (coli.gameObject.tag == "PlayerEspecial")
		{
			if (!this.superarmadura)
			{
				this.controll = false;
				this.StartCoroutine(this.Hit());
				this.StartCoroutine(this.Hit());
				this.StartCoroutine(this.Hit());
			}
			if (this.superarmadura)
			{
				this.superarmaduraVida -= 3;
			}
		}
	}

	public virtual IEnumerator ataque()
	{
		this.GetComponent<UnityEngine.Animation>().CrossFade("Dash_005");
		// Random.Range(1, 3) yields 1 or 2, so the next close attack kind is picked each time this
		// runs; the impact attacks leave atktype unchanged.
		this.atktype = UnityEngine.Random.Range(1, 3);
		this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
		// The flag is set before the first yield, so Update sees it on the next frame and does not
		// start a second attack.
		this.attack = true;
		yield return new UnityEngine.WaitForSeconds(0.5f);
		UnityEngine.Object.Instantiate(this.atk, this.target.transform.position, this.target.transform.rotation);
		yield return new UnityEngine.WaitForSeconds(this.timtoattack);
		this.attack = false;
		yield break;
	}

	public virtual IEnumerator ataqueimpacto()
	{
		this.GetComponent<UnityEngine.Animation>().CrossFade("Dash_011");
		this.attack2 = true;
		yield return new UnityEngine.WaitForSeconds(0.5f);
		this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
		UnityEngine.Object.Instantiate(this.atkmax, this.target.transform.position, this.target.transform.rotation);
		yield return new UnityEngine.WaitForSeconds(this.timtoattack2);
		this.attack2 = false;
		yield break;
	}

	public virtual IEnumerator ataqueimpacto2()
	{
		this.GetComponent<UnityEngine.Animation>().CrossFade("Dash_012");
		this.attack2 = true;
		yield return new UnityEngine.WaitForSeconds(0.5f);
		this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
		// Unlike the other attacks, this one spawns at the enemy's own position while taking
		// target's rotation.
		UnityEngine.Object.Instantiate(this.atkmax2, this.transform.position, this.target.transform.rotation);
		yield return new UnityEngine.WaitForSeconds(this.timtoattack2);
		this.attack2 = false;
		yield break;
	}

	public virtual IEnumerator Hit()
	{
		// Each Hit restores control 3 s after its own start, so with overlapping hits the earliest
		// one decides when control returns.
		this.vida--;
		yield return new UnityEngine.WaitForSeconds(3f);
		this.controll = true;
		yield break;
	}

	public virtual IEnumerator HitEspecial()
	{
		this.vida -= 3;
		yield return new UnityEngine.WaitForSeconds(1f);
		this.controll = true;
		yield break;
	}

	public virtual void OnDestroy()
	{
	}

}
