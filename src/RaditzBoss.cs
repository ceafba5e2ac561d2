/*
 * Drives a boss enemy that chases the player within a distance band and stops in range to run one
 * of two timed attacks. When its health runs out it drops an item and bumps a kill counter kept in
 * PlayerPrefs. Player hits reaching OnTriggerEnter either cost health and suspend steering through
 * Hit, or, while super armor holds, drain armor points instead. Update runs a break-and-refill
 * cycle for the armor, and each refill rerolls which attack the boss uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


[System.Serializable]
public class RaditzBoss : MonoBehaviour {
	
	public bool controll;
	
	/// <summary>
	/// Health: Hit removes 1, and at 0 or below the next Update drops the item and destroys the
	/// boss.
	/// </summary>
	public int vida; 
	public Vector3 pos;
	
	public Vector3 destinationPosition;
	public GameObject player;
	
	public float dist;
	public float maxdist;
	/// <summary>
	/// Inner edge of the chase band: the boss chases while mindist &lt; dist &lt; maxdist, attack
	/// type 2 fires inside mindist, and type 1 fires inside five times it.
	/// </summary>
	public float mindist;
	public int moveSpeed;
	
	public bool ac; 
	
	public float distY;
	public float distX;
	
	public bool attack;
	public float timtoattack;
	public GameObject atk;
	public GameObject atkmax;
	public GameObject target; 
	public Vector3 vel;
	
	public int inimigosmortos;
	
	public GameObject[] Itemobj;
	/// <summary>
	/// Index into Itemobj, chosen once in Start, so the drop is fixed when the boss spawns.
	/// </summary>
	public int rand; 
	

	public GameObject especialui; 
	
	public bool superarmadura;
	public bool superAreact; 
	
	/// <summary>
	/// Hits the armor can still absorb: PlayerAtk removes 1 and PlayerEspecial removes 3, Update
	/// clamps negatives to 0, and each refill sets it to 3.
	/// </summary>
	public int superarmaduraVida; 
	/// <summary>
	/// Seconds left until the armor refills; it counts down only while positive.
	/// </summary>
	public float  reativararmadura;
	public float reativararmaduracooldown; 
	
	/// <summary>
	/// 1 selects ataque and 2 selects ataqueimpacto; integer Random.Range(1,3) on refill yields
	/// only 1 or 2.
	/// </summary>
	public int atktype; 
	
	public void Start () 
	{
		// Higher layers take precedence when blending, so the attack clips on layers 2 and 3
		// override the dash on layer 1.
		GetComponent<Animation> ()["Dash_001"].layer = 1; 
		GetComponent<Animation> ()["Dash_005"].layer = 2;
		
		GetComponent<Animation> ()["Dash_008"].layer = 3; 
		
		player = GameObject.FindGameObjectWithTag("Player");
		
		rand = Random.Range (0, Itemobj.Length); 
		
		especialui = GameObject.Find("especialuienemy"); 
	 	// destinationPosition still holds its inspector value here; the launch y is a multiple of
	 	// 100 from 0 to 4900.
	 	GetComponent<Rigidbody>().velocity = new Vector3(100,Random.Range(0,50)*100,destinationPosition.z);
	}
	
	public void Update () 
	{
		
		// Reloaded every frame so the increment below builds on totals other enemies may have
		// saved.
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos"); 

		
		if(vida<=0)
		{
			vida= 0 ; 
			
			Instantiate(Itemobj[rand], target.transform.position, target.transform.rotation);
			inimigosmortos++; 
	PlayerPrefs.SetInt("inimigosmortos",inimigosmortos);
			Destroy(gameObject); 
			
		}

		
		// superAreact arms the timer only once per break, so a 5 s cooldown refills the armor
		// about 5 s later instead of restarting every frame.
		if(superarmaduraVida<=0)
		{
			if(superAreact==false)
			reativararmadura=reativararmaduracooldown; 
			
			superAreact=true; 
			
			superarmaduraVida=0; 
			
		}
		
		if(superarmaduraVida==0)
			superarmadura=false; 
		
		if(superarmaduraVida>0)
			superarmadura = true; 
		if(reativararmadura>0)
			reativararmadura-=Time.deltaTime; 
		
		// The countdown drops below 0 on the frame it expires, and that overshoot is the refill
		// trigger.
		if(reativararmadura<0)
		{
			reativararmadura = 0;
			superarmaduraVida=3; 
			superAreact =false; 
			atktype = Random.Range(1,3); 
		}
		
		
		
		if(player)
		destinationPosition = player.transform.position;
		
		pos = transform.position;
		
		// Vector2.Distance drops z, so this is the XY-plane gap: a boss at (0,0,9) and a player at
		// (3,4,0) give 5.
		if(player)
			dist = Vector2.Distance(pos, player.transform.position);
		distY = Mathf.Abs(destinationPosition.y-transform.position.y);
		distX = Mathf.Abs(destinationPosition.x-transform.position.x);
		
		vel = GetComponent<Rigidbody>().velocity; 
		
		if(controll)
		{

			if(dist>maxdist)
			{ 
				GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
			
			// Chase band; distY>0 skips the case where boss and player sit at exactly the same
			// height.
			if(distY>0 && distY<maxdist && dist>mindist && dist<maxdist)
			{
	
				GetComponent<Animation> ().CrossFade ("Dash_001");
				GetComponent<Animation> ()["Dash_001"].speed = 2 ;
			GetComponent<Rigidbody>().velocity = ( new Vector3(destinationPosition.x,destinationPosition.y,destinationPosition.z)-transform.position).normalized * moveSpeed;
				GetComponent<Animation> ().CrossFade ("Dash_001");
			if(distX>1)
			{
				// Faces along the velocity, then zeroing the quaternion's x and z keeps only the
				// turn about the vertical axis; this is skipped when the two are within 1 unit in
				// x.
				transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
				var rotX = transform.rotation;
				rotX.x = 0; 
				transform.rotation= rotX; 
				
				var rotZ = transform.rotation;
				rotZ.z = 0; 
				transform.rotation= rotZ; 
			}
			
			}
			
			
			// With mindist 2 this fires under 10 units, so it can run in the same frame as the
			// chase above; it keeps that chase velocity but zeroes its y.
			if(atktype==1 && dist<mindist*5)
			{
				var velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = 0; 
				GetComponent<Rigidbody>().velocity = velocity;
			 
				// While an attack runs the boss stays stopped, and the attack flag keeps a second
				// coroutine from starting on the next frame.
				if(attack==true)
				{
				GetComponent<Animation> ().Stop ("Dash_001");
				
					GetComponent<Rigidbody>().velocity = Vector3.zero; 
					GetComponent<Animation> ().CrossFade ("Dash_005");
					
				}
				
				if(attack==false)
					StartCoroutine(ataque());}
			
			
			if(atktype==2 && dist<mindist)
			{
				
				var velocity= GetComponent<Rigidbody>().velocity;
				velocity.y = 0; 
				GetComponent<Rigidbody>().velocity = velocity;
				
				if(attack==true)
				{
					GetComponent<Animation> ().Stop ("Dash_001");
					GetComponent<Rigidbody>().velocity = Vector3.zero; 
					GetComponent<Animation> ().CrossFade ("Dash_005");
				}
				
				if(attack==false)
					StartCoroutine(ataqueimpacto());
			}
			
			
			
		}
		
		
	}

	/// <summary>
	/// Without armor a hit stops Update's steering until Hit hands control back; with armor only
	/// superarmaduraVida drops.
	/// </summary>
	public void OnTriggerEnter(Collider coli) {
		
		if (coli.gameObject.tag == "PlayerAtk") 
		{
			
				if(superarmadura==false)
		{		controll=false; 
			
			StartCoroutine(Hit()); 
		}
			
			if(superarmadura==true)
			{
				superarmaduraVida--; 
			}
			}
		
		if (coli.gameObject.tag == "PlayerEspecial") 
		{
			if(superarmadura==false)
			{
				controll=false; 
			
				// Three Hit coroutines take 3 health, and each one restores control after 3 s.
				StartCoroutine(Hit()); 
			StartCoroutine(Hit()); 
			StartCoroutine(Hit()); 
		}
			if(superarmadura==true)
			{
				superarmaduraVida-=3; 
			}	
		}
	}


	/// <summary>
	/// Holds for 2 s with the shared UI shown, spawns atk at target, then keeps attack set for
	/// timtoattack more seconds, so the next attack can start 2 + timtoattack seconds later.
	/// </summary>
	public IEnumerator ataque () 
	{
		
		GetComponent<Rigidbody>().velocity= Vector3.zero; 
		attack =true; 
		
		if(especialui)
			especialui.active=true; 
		yield return new WaitForSeconds(2); 
		
		Instantiate(atk, target.transform.position, target.transform.rotation);
		
		yield return new WaitForSeconds(timtoattack);
		attack=false; 
		if(especialui)
			especialui.active=false; 
		
	}

	/// <summary>
	/// Plays Dash_008 at once, shows the UI and stops the boss only after 1 s, spawns atkmax at
	/// target, then clears attack after timtoattack.
	/// </summary>
	public IEnumerator ataqueimpacto () 
	{
		
	GetComponent<Animation> ().CrossFade ("Dash_008");
		attack =true; 
		
		yield return new WaitForSeconds(1); 
		
		if(especialui)
			especialui.active=true; 
		GetComponent<Rigidbody>().velocity= Vector3.zero; 
		
		Instantiate(atkmax, target.transform.position, target.transform.rotation);
		
		yield return new WaitForSeconds(timtoattack);
		attack=false; 
		if(especialui)
			especialui.active=false; 
		
	}
	
	
	
	/// <summary>
	/// Overlapping hits each run their own timer, and the first to finish sets controll back to
	/// true.
	/// </summary>
	public IEnumerator Hit()
	{
		vida--;  
		
		
		yield return new WaitForSeconds(3); 
		
		controll=true; 
	
	}

	
	/// <summary>
	/// Stronger variant of Hit: it takes 3 health and gives control back after 1 s.
	/// </summary>
	public IEnumerator HitEspecial()
	{
		vida-=3;  
		
		
		yield return new WaitForSeconds(1); 
		
		controll=true; 
	
	}
	
	public void OnDestroy()
	{
		// A boss destroyed mid-attack hides the shared UI its attack showed.
		if(attack && especialui)
			especialui.active=false; 
	}
}
