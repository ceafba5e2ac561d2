/*
 * Drives a simpler boss than RaditzBoss, with the same chase band, item drop and PlayerPrefs kill
 * count. It has no armor, fires a single attack inside mindist, and rolls its move speed per
 * instance. Every PlayerAtk or PlayerEspecial trigger suspends steering and costs health through
 * Hit coroutines, which hand control back after 3 s. The attack flag set by ataque keeps Update
 * from starting another attack while one runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


[System.Serializable]
public class RaditzBoss1 : MonoBehaviour {
	
	public bool controll;
	
	public int vida; 
	public Vector3 pos;
	
	public Vector3 destinationPosition;
	public GameObject player;
	
	public float dist;
	public float maxdist;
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
	public int rand; 
	

	public GameObject especialui; 
	public void Start () 
	{
		GetComponent<Animation> ()["Dash_001"].layer = 1; 
		GetComponent<Animation> ()["Dash_005"].layer = 2;
		player = GameObject.FindGameObjectWithTag("Player");
		
		// Integer Random.Range excludes the max, so the speed is 3, 4, 5 or 6.
		moveSpeed = Random.Range(3,7);
		
		rand = Random.Range (0, Itemobj.Length); 
		
		especialui = GameObject.Find("especialuienemy"); 
		
	}
	
	public void Update () 
	{
		
		// Reloaded each frame so the death increment builds on totals saved by other enemies.
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos"); 

		
		if(vida<=0)
		{
			vida= 0 ; 
			
			Instantiate(Itemobj[rand], target.transform.position, target.transform.rotation);
			inimigosmortos++; 
	PlayerPrefs.SetInt("inimigosmortos",inimigosmortos);
			Destroy(gameObject); 
			
		}
		
		
		if(player)
		destinationPosition = player.transform.position;
		
		pos = transform.position;
		
		if(player)
			dist = Vector2.Distance(pos, player.transform.position);
		distY = Mathf.Abs(destinationPosition.y-transform.position.y);
		distX = Mathf.Abs(destinationPosition.x-transform.position.x);
		
		vel = GetComponent<Rigidbody>().velocity; 
		
		if(controll)
		{

			// Out of range the boss parks instead of chasing.
			if(dist>maxdist)
			{ 
				GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
			
			if(distY>0 && distY<maxdist && dist>mindist && dist<maxdist)
			{
	
				GetComponent<Animation> ().CrossFade ("Dash_001");
				GetComponent<Animation> ()["Dash_001"].speed = 2 ;
			GetComponent<Rigidbody>().velocity = ( new Vector3(destinationPosition.x,destinationPosition.y,destinationPosition.z)-transform.position).normalized * moveSpeed;
				GetComponent<Animation> ().CrossFade ("Dash_001");
			if(distX>1)
			{
				// Zeroing x and z of the look rotation leaves only yaw; this is skipped when boss
				// and player are within 1 unit in x.
				transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
				var rotX = transform.rotation;
				rotX.x = 0; 
				transform.rotation= rotX; 
				
				var rotZ = transform.rotation;
				rotZ.z = 0; 
				transform.rotation= rotZ; 
			}
			
			}
			
			
			// Inside mindist the vertical velocity is dropped, and the boss stands still and
			// attacks.
			if(dist<mindist)
			{
				var velocity = GetComponent<Rigidbody>().velocity;
				velocity.y = 0; 
				GetComponent<Rigidbody>().velocity = velocity;
			 
				if(attack==true)
				{
				GetComponent<Animation> ().Stop ("Dash_001");
				
					GetComponent<Rigidbody>().velocity = Vector3.zero; 
					GetComponent<Animation> ().CrossFade ("Dash_005");
					
				}
				
				if(attack==false)
					StartCoroutine(ataque());
			}
			
			
		}
		
		
	}

	/// <summary>
	/// Hits always land because there is no armor check; PlayerEspecial starts three Hit coroutines
	/// for 3 damage.
	/// </summary>
	public void OnTriggerEnter(Collider coli) {

		if (coli.gameObject.tag == "PlayerAtk") 
		{
			controll=false; 
			StartCoroutine(Hit()); 
			}
		
		if (coli.gameObject.tag == "PlayerEspecial") 
		{
			controll=false; 
			
			StartCoroutine(Hit()); 
			StartCoroutine(Hit()); 
			StartCoroutine(Hit()); 
		}
	}


	/// <summary>
	/// The boss is locked for 2 + timtoattack seconds in total, and atk spawns at target after the
	/// first 2.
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
	/// Each overlapping hit has its own timer, and the first to finish restores control.
	/// </summary>
	public IEnumerator Hit()
	{
		vida--;  
		
		
		yield return new WaitForSeconds(3); 
		
		controll=true; 
	
	}

	
	/// <summary>
	/// Takes 3 health and gives control back after 1 s.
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
