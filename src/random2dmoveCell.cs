/*
 * Drives an enemy that wanders inside a fixed rectangle until the Player-tagged object comes
 * within maxdist, then chases it and runs one of two timed attacks chosen by atktype. Update is
 * the hub: it handles death and the item drop, counts down the armour refill timer, and picks
 * wander or chase each frame. The coroutines it starts hold the attack, attack2 and change flags
 * while they run. Trigger hits from player attack objects either spend armour points or start Hit,
 * which lowers vida and suspends controll.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class random2dmoveCell : MonoBehaviour {

	/// <summary>
	/// Movement is applied only while true; Hit clears it and later sets it again.
	/// </summary>
	public bool controll;
	/// <summary>
	/// At zero or below, Update spawns an item, counts a kill and destroys this object.
	/// </summary>
	public int vida;
	public Vector3 pos;
	public Vector3 destinationPosition;
	public GameObject player;
	public float dist;
	public float maxdist;
	public float mindist;
	public float mindist2;
	public int moveSpeed;      
	public bool ac;
    public float distY;
    public float distX;
	/// <summary>
	/// attack is held by ataque and attack2 by both impact coroutines; a new attack starts only
	/// when both are false.
	/// </summary>
	public bool attack;
	public bool attack2;
	public float timtoattack;
	public float timtoattack2;
	public GameObject atk;
	public GameObject atkmax;
	public GameObject atkmax2;
	public GameObject target;
	public GameObject chargeObj;
	public Vector3 vel;
	public int inimigosmortos;
	public GameObject[] Itemobj;
	public int rand;
	public bool superarmadura;
	public bool superAreact;
	/// <summary>
	/// While above zero, superarmadura is set and basic and special hits subtract from this instead
	/// of vida.
	/// </summary>
	public int superarmaduraVida;
	public float reativararmadura;
	public float reativararmaduracooldown;
	/// <summary>
	/// 1 selects ataque and 2 selects ataqueimpacto; each of those coroutines rerolls it to 1 or 2.
	/// </summary>
	public int atktype;
	public float maxX = 6.1f;
	public float minX = -6.1f;
	public float maxY = 4.2f;
	public float minY = -4.2f;
	public float tChange;
	public float randomX;
	public float randomY;
	/// <summary>
	/// Set while chan runs, so direction flips happen at most once per second.
	/// </summary>
	public bool change;
	public bool chacerStyle;
    public GameObject frontray;
    public float raysize;
     public GameObject lrobj;
	

     
   
    // Use this for initialization
    public void Start (){
		
		// randomY starts between 1 and 25, so the first wander heading always points upward.
		randomX = Random.Range (-48F, 48F);	
		randomY = Random.Range (1F , 25F);
        
        GetComponent<Animation>()["Dash_001"].layer = 1;
        GetComponent<Animation>()["Dash_005"].layer = 2;
        GetComponent<Animation>()["Dash_008"].layer = 3;
        GetComponent<Animation>()["Dash_010"].layer = 3;
        GetComponent<Animation>()["Dash_011"].layer = 3;
		GetComponent<Animation>()["Dash_012"].layer = 3;
       	player = GameObject.FindGameObjectWithTag("Player");
		// Integer Range excludes the max, so any index of Itemobj can be chosen; Itemobj must hold
		// at least one prefab for the death drop.
		rand = Random.Range(0, Itemobj.Length); // min included, max excluded
		chargeObj.active = false;
      
    }
    
    // Update is called once per frame
    public void Update () {
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;

		// Reloaded each frame so the increment below builds on the latest stored count.
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");

		if (vida <= 0) {//se o personsagem morrer 
			vida = 0;
			Instantiate (Itemobj[rand], target.transform.position, target.transform.rotation);
			inimigosmortos++;
		
			PlayerPrefs.SetInt("inimigosmortos",inimigosmortos);
			Destroy (gameObject);
		} 

		// Empty armour starts the refill countdown once, guarded by superAreact; over-subtraction
		// is clamped back, e.g. 1 minus 3 gives -2, reset to 0.
		if (superarmaduraVida <= 0) {
			if(superAreact == false)
				(reativararmadura) = (reativararmaduracooldown);
				superAreact = true;
			superarmaduraVida =0;
		} 

		if(superarmaduraVida == 0){
			superarmadura = false;
		}

		if(superarmaduraVida > 0){
			superarmadura = true;
		}

		// Armour refill timer. When it drops below zero, armour resets to 3 points and, if the
		// player is within twice mindist and no attack runs, the area attack ataqueimpacto2 fires.
		if((reativararmadura) >0)
			(reativararmadura) -= Time.deltaTime;

		if((reativararmadura) <0){
		(reativararmadura) =0;
			superarmaduraVida =3;
			superAreact = false;
			if(dist < mindist*2 && attack == false && attack2 == false){
			StartCoroutine (ataqueimpacto2 ());
			}
		}

		if(player)
		destinationPosition = player.transform.position;
	   	pos = transform.position;
			
		// Vector2 conversion drops z, so dist is measured in the x-y plane; it keeps its last
		// value if the player is gone.
		if(player)
	   	dist = Vector2.Distance(pos, player.transform.position);
	
		distY = Mathf.Abs(destinationPosition.y - transform.position.y);
		distX = Mathf.Abs(destinationPosition.x - transform.position.x);
		vel = GetComponent<Rigidbody>().velocity;
		
		// Example: with maxdist 5, dist 7 selects wandering and dist 5 selects chasing.
		if (dist <= maxdist){
			chacerStyle = false;
		}
		else{
			chacerStyle = true;
			
		}
		
	
		if(chacerStyle == true && controll == true){
			// Normalizing fixes the speed at moveSpeed; e.g. (30, 10, 0) becomes about (0.95,
			// 0.32, 0) times moveSpeed.
			GetComponent<Rigidbody>().velocity = new Vector3 (randomX, randomY, 0).normalized * moveSpeed;
			GetComponent<Animation>().CrossFade("Dash_001");
			transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
			var rot = transform.rotation;
			rot.x = 0;
			transform.rotation = rot;
			rot = transform.rotation;
			rot.z = 0;
			transform.rotation = rot;
			

			// At a side edge x is rerolled pointing inward; the change flag then blocks a top,
			// bottom or ground flip for one second (see chan).
			if(transform.position.x >= maxX || transform.position.x <= minX){
				// Example: at x = 6.3 with a roll of 20, randomX becomes -20, heading back left.
				randomX = Mathf.Abs(Random.Range (-48F, 48F)) * (transform.position.x >= maxX ? -1 : 1);	
				randomY = Random.Range (1F , 25F);
				
				 if(change == false){
					change = true;
					StartCoroutine (chan());
				}
				
			}
			// At the top the new y is negated so the heading points down.
			if(transform.position.y >= maxY || transform.position.y <= minY){
				 if(change == false){
				randomY = Mathf.Abs(Random.Range(-25F,25F));
					if(transform.position.y >= maxY) randomY = -randomY;
					change = true;
					 StartCoroutine (chan());
				}
			}
			
			var pos2 = transform.position;
			pos2.x = Mathf.Clamp(transform.position.x, minX, maxX);
			transform.position = pos2;
			
			var pos3 = transform.position;
			pos3.y = Mathf.Clamp(transform.position.y, minY, maxY);
			transform.position = pos3;
			
		}
		
		if(chacerStyle == false && controll == true){

			if (dist >maxdist) {
				
				GetComponent<Rigidbody>().velocity = Vector3.zero;		 
			}
		
			// Steering runs only between mindist and maxdist; at closer range this block leaves
			// velocity unchanged.
			if(distY >0 && distY < maxdist && dist > mindist && dist < maxdist){
				GetComponent<Animation>().CrossFade("Dash_001");
				 GetComponent<Animation>()["Dash_001"].speed = 2;
				GetComponent<Rigidbody>().velocity = (new Vector3(destinationPosition.x, destinationPosition.y,destinationPosition.z) - transform.position).normalized * moveSpeed;
				GetComponent<Animation>().CrossFade("Dash_001");
				if(distX > 1)
				{
					
					 	transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
						
					var rot = transform.rotation;
					rot.x = 0;
					transform.rotation = rot;
					rot = transform.rotation;
					rot.z = 0;
					transform.rotation = rot;


					
					}
				
				}
			
				// Charged attack starts when the horizontal gap is under mindist2 and the vertical
				// gap is at most 2; vertical velocity is zeroed first.
				if(atktype == 1){
					if (distX < mindist2 && distY <=2) { 
						var velocity = GetComponent<Rigidbody>().velocity;
						velocity.y = 0;
						this.GetComponent<Rigidbody>().velocity = velocity;
						if(attack == true){
							if (attack2 == false) {
								GetComponent<Animation>().Stop("Dash_001");
								GetComponent<Rigidbody>().velocity = Vector3.zero;
							}
						}

						if(attack == false && attack2 ==false){
							StartCoroutine (ataque ());
						}


					}
				}	

					if(atktype == 2){

				if(dist < mindist2 ){ 
					var velocity = GetComponent<Rigidbody>().velocity;
					velocity.y = 0;
					this.GetComponent<Rigidbody>().velocity = velocity;

					
					if(attack2 == true){
						if (attack == false) {
							GetComponent<Animation>().Stop("Dash_001");
							GetComponent<Rigidbody>().velocity = Vector3.zero;
						}
					}
					// Only one attack at a time: both flags must be clear.
					if(attack2 == false && attack ==false){
						StartCoroutine (ataqueimpacto ());
					}
				}
				 }		
				}
			

		}
//Update end
	
	public IEnumerator chan (){
		yield return new WaitForSeconds (1);
	
			change = false;

	
	}

	/// <summary>
	/// Ground contact rerolls the heading, always upward in y; outside the change window the x sign
	/// is also flipped and the window opens.
	/// </summary>
	public void OnCollisionEnter (Collision col){
	
		if(col.gameObject.tag =="Ground"){

				randomX = Random.Range (-48F, 48F);	
		randomY = Random.Range (1F , 25F);
			if(change == false){
				randomX = -randomX;
					change = true;
					StartCoroutine (chan());
				}
		}
	}

	 /// <summary>
	 /// Damage by tag: PlayerAtk costs 1 and PlayerEspecial 3, taken from armour if it is up, else
	 /// from vida via Hit; PlayerAtkMax always takes 2 from vida.
	 /// </summary>
	 public void OnTriggerEnter (Collider coli) {
	 		
     if(coli.gameObject.tag == "PlayerAtk"){//simples 
	
		           if(superarmadura ==false){
					controll = false;
					StartCoroutine (Hit ());
		
		
		           }
		     if(superarmadura == true){//atk simples = -1 vida super armadura
			superarmaduraVida--;

		
			}
     }

	 if(coli.gameObject.tag == "PlayerAtkMax"){// mais ataques max = -2 vidas
		
		controll = false;
		StartCoroutine (Hit ());
		StartCoroutine (Hit());

	}

	if(coli.gameObject.tag == "PlayerEspecial"){ //mais especial = -3 vidas

		           if(superarmadura ==false){
			controll = false;
		StartCoroutine (Hit());
		StartCoroutine (Hit());
		StartCoroutine (Hit());
		           }
		  if(superarmadura == true){
			// Armour can go negative here, e.g. 2 - 3 = -1; Update clamps it to 0.
			superarmaduraVida -=3;

		
			}
	}
	 }

	/// <summary>
	/// Stops, shows chargeObj for a 2-second charge, spawns atk at target, then keeps attack set
	/// for timtoattack more seconds.
	/// </summary>
	public IEnumerator ataque () {
		
		GetComponent<Animation>().CrossFade("Dash_011");
		// Int Range(1, 3) yields 1 or 2.
		atktype = Random.Range(1, 3); 
		GetComponent<Rigidbody>().velocity = Vector3.zero;
			attack = true;
			chargeObj.active = true;
			yield return new WaitForSeconds(2);
			chargeObj.active = false;
			Instantiate (atk,target.transform.position, target.transform.rotation);
			yield return new WaitForSeconds(timtoattack);
			attack = false;
			

		 }
	public IEnumerator ataqueimpacto () {

		atktype = Random.Range(1, 3); 
		GetComponent<Animation>().CrossFade("Dash_010");
			attack2 = true;
			
		yield return new WaitForSeconds(0.5f);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		
			Instantiate (atkmax,target.transform.position, target.transform.rotation);
			yield return new WaitForSeconds(timtoattack2);
			attack2 = false;

		
	}
	
	/// <summary>
	/// Fired by the armour refill: spawns atkmax2 at this enemy's own position and leaves atktype
	/// unchanged.
	/// </summary>
	public IEnumerator ataqueimpacto2 () {
		GetComponent<Animation>().CrossFade("Dash_012");
			attack2 = true;

		yield return new WaitForSeconds(0.5f);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		
			Instantiate (atkmax2,transform.position, target.transform.rotation);
			yield return new WaitForSeconds(timtoattack2);
			attack2 = false;

		
	}
	
	 /// <summary>
	 /// vida drops at once because the coroutine runs up to its first yield inside StartCoroutine;
	 /// with overlapping hits, controll returns 3 seconds after the earliest Hit.
	 /// </summary>
	 public IEnumerator Hit (){
			vida--;
		yield return new WaitForSeconds(3);
		controll = true;
	}
	public IEnumerator HitEspecial (){
			vida-=3 ;
		yield return new WaitForSeconds(1);
		controll = true;
	}
	
	public void OnDestroy (){
	
		
	

	}
}
