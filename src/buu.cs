/*
 * Controls a melee enemy that chases the player, stops and attacks at close range, and dies after
 * enough hits. Update reads the player's position each frame, chooses to stop, chase or attack
 * from the XY distance, and starts the ataque coroutine, whose attack flag keeps a second attack
 * from starting. Trigger hits remove control through Hit coroutines that cost health and restore
 * control later; at zero health the enemy spawns a random drop and adds one to the inimigosmortos
 * count kept in PlayerPrefs.
 */
using System;
using System.Collections;

[Serializable]
public class buu : UnityEngine.MonoBehaviour
{
	public bool controll;

	public int vida;

	public UnityEngine.Vector3 pos;

	public UnityEngine.Vector3 destinationPosition;

	public UnityEngine.GameObject player;

	public float dist;

	public float maxdist;

	public float mindist;

	public int moveSpeed;

	public bool ac;

	public float distY;

	public float distX;

	public bool attack;

	public float timtoattack;

	public UnityEngine.GameObject atk;

	public UnityEngine.GameObject atkmax;

	public UnityEngine.GameObject target;

	public UnityEngine.GameObject target2;

	public UnityEngine.Vector3 vel;

	public int inimigosmortos;

	public UnityEngine.GameObject[] Itemobj;

	public int rand;

	public UnityEngine.GameObject especialui;

	// Use this for initialization
	public virtual void Start()
	{
		this.GetComponent<UnityEngine.Animation>()["Dash_001"].layer = 1;
		this.GetComponent<UnityEngine.Animation>()["Dash_010"].layer = 2;
		this.player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
		// The int range gives 3 to 6, and because the chase velocity is normalized, this is the
		// chase speed.
		this.moveSpeed = UnityEngine.Random.Range(3, 7);
		this.rand = UnityEngine.Random.Range(0, this.Itemobj.Length);
		this.especialui = UnityEngine.GameObject.Find("especialuienemy");
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// The count is read from PlayerPrefs each frame, so a death adds one to the stored total
		// rather than to a local count.
		this.inimigosmortos = UnityEngine.PlayerPrefs.GetInt("inimigosmortos");
		if (this.vida <= 0)
		{
			this.vida = 0;
			UnityEngine.Object.Instantiate(this.Itemobj[this.rand], this.target.transform.position, this.target.transform.rotation);
			this.inimigosmortos++;
			UnityEngine.PlayerPrefs.SetInt("inimigosmortos", this.inimigosmortos);
			UnityEngine.Object.Destroy(this.gameObject);
		}
		if (this.player)
		{
			this.destinationPosition = this.player.transform.position;
		}
		this.pos = this.transform.position;
		if (this.player)
		{
			// Vector2.Distance drops z, so dist is measured in the XY plane only.
			this.dist = UnityEngine.Vector2.Distance(this.pos, this.player.transform.position);
		}
		this.distY = UnityEngine.Mathf.Abs(this.destinationPosition.y - this.transform.position.y);
		this.distX = UnityEngine.Mathf.Abs(this.destinationPosition.x - this.transform.position.x);
		this.vel = this.GetComponent<UnityEngine.Rigidbody>().velocity;
		if (this.controll)
		{
			if (this.dist > this.maxdist)
			{
				this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
			}
			// The enemy chases only while mindist < dist < maxdist and the vertical gap is above
			// zero.
			if (distY > 0 && distY < maxdist && this.dist > this.mindist && this.dist < this.maxdist)
			{
				this.GetComponent<UnityEngine.Animation>().CrossFade("Dash_001");
				this.GetComponent<UnityEngine.Animation>()["Dash_001"].speed = 2f;
				// The velocity has magnitude moveSpeed toward the player; e.g. moveSpeed 4 and a
				// gap of (3, 4, 0) give (2.4, 3.2, 0).
				this.GetComponent<UnityEngine.Rigidbody>().velocity = (new UnityEngine.Vector3(this.destinationPosition.x, this.destinationPosition.y, this.destinationPosition.z) - this.transform.position).normalized * this.moveSpeed;
				this.GetComponent<UnityEngine.Animation>().CrossFade("Dash_001");
				// Turning is skipped when the horizontal gap is 1 or less, so the model does not
				// spin when the player is nearly straight above or below.
				if (distX > 1)
				{
					this.transform.rotation = UnityEngine.Quaternion.LookRotation(this.GetComponent<UnityEngine.Rigidbody>().velocity - this.transform.up);
					UnityEngine.Quaternion rotation = this.transform.rotation;
					// Zeroing the quaternion's x and z components leaves a turn about the vertical
					// axis only.
					rotation.x = 0f;
					this.transform.rotation = rotation;
					rotation = this.transform.rotation;
					rotation.z = 0f;
					this.transform.rotation = rotation;
				}
			}
			if (this.dist < this.mindist)
			{
				UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
				velocity.y = 0f;
				this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
				if (this.attack)
				{
					this.GetComponent<UnityEngine.Animation>().Stop("Dash_001");
					this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
					this.GetComponent<UnityEngine.Animation>().CrossFade("Dash_010");
				}
				if (!this.attack)
				{
					this.StartCoroutine(this.ataque());
				}
			}
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider coli)
	{
		if (coli.gameObject.tag == "PlayerAtk")
		{
			this.controll = false;
			this.StartCoroutine(this.Hit());
		}
		// A special hit starts three Hit coroutines: health drops by 3 at once, and each coroutine
		// restores control 3 s later.
		if (coli.gameObject.tag == "PlayerEspecial")
		{
			this.controll = false;
			this.StartCoroutine(this.Hit());
			this.StartCoroutine(this.Hit());
			this.StartCoroutine(this.Hit());
		}
	}

	public virtual IEnumerator ataque()
	{
		this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
		// attack is set before the first yield, so the next Update already sees it and plays
		// Dash_010 instead of starting another coroutine.
		this.attack = true;
		yield return new UnityEngine.WaitForSeconds(1f);
		UnityEngine.Object.Instantiate(this.atk, this.target2.transform.position, this.target2.transform.rotation);
		yield return new UnityEngine.WaitForSeconds(this.timtoattack);
		this.attack = false;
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
		// Costs three health at once and restores control after 1 s.
		this.vida -= 3;
		yield return new UnityEngine.WaitForSeconds(1f);
		this.controll = true;
		yield break;
	}

	public virtual void OnDestroy()
	{
	}

}
