/*
 * Patrols along x between inicialpos.x - maxmov and inicialpos.x + maxmov, spawns atk when a
 * forward ray hits the Player, and destroys itself at zero vida. Crossing a bound calls Parado to
 * load the timestop timer, which clears the movement flags while it runs. When the timer is
 * exactly 0, the bound check picks the opposite direction. An attack pauses the patrol block for 4
 * s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemy1 : MonoBehaviour
{
	//inimigo (voador)
	public int vida;
	public Vector3 inicialpos;
	//movimento 
	public int maxmov;
	public int speed;
	public float timestop;
	public float timestopc;
	public bool movL;
	public bool movR;
	public bool stoped;
	public bool attack = false;
	
	
	//linecast
	
	public GameObject frontray;
	public float raysize;
	
	public GameObject target;
	public GameObject atk;
	
	public void Start() {
			
			inicialpos = transform.position;
				
			// Neither movement flag is set yet, so the body drifts right until it leaves the
			// range; the timer is 0 then, so the opposite flag is set with no pause.
			GetComponent<Rigidbody> ().velocity = new Vector3 (speed,0,0);
				
		}
	
	
	public void Update () {
		
		//saber se morreu
		if (vida <= 0){
			
			vida = 0;
			Destroy(gameObject);
			
		}
				
		GetComponent<Animation>().Play("Nave_Voo_001");
		
		//MOVIMENTAÇÃO
		
		if (attack == false) {

			//pac man
			if (stoped == false && movR == true) 
				if(!(transform.position.x <= inicialpos.x+maxmov))
					{	
						// Example: inicialpos.x 0, maxmov 5, moving right to x 5.2 loads
						// timestopc; when the timer ends x is still past 5, so movL is chosen.
						Parado();
					
					}
			if (stoped == false && movL == true) 
				if(!(transform.position.x >= inicialpos.x-maxmov))
					{	
						Parado();
					
					}
			
				
				//MOVIMENTO
						
						
			//VIRAR DIREITA MOVIMENTO
			if (movR == true) {
				
					transform.localScale = new Vector3 (-1,1,1);
										
					GetComponent<Rigidbody> ().velocity = new Vector3 (speed,0,0);
					transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody> ().velocity - transform.forward);
				
					Quaternion rotx = transform.rotation;
					rotx.x = 0;
					transform.rotation = rotx;
				
					Quaternion rotz = transform.rotation;
					rotz.z = 0;
					transform.rotation = rotz;
			}
			
			//VIRAR ESQUERDA MOVIMENTO
			if (movL == true) {
				
					transform.localScale = new Vector3 (1,1,1);
										
					GetComponent<Rigidbody> ().velocity = new Vector3 (-speed,0,0);
					transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody> ().velocity - transform.forward);
				
					Quaternion rotx = transform.rotation;
					rotx.x = 0;
					transform.rotation = rotx;
				
					Quaternion rotz = transform.rotation;
					rotz.z = 0;
					transform.rotation = rotz;
			}
			
			// Pacman
			// timer
			if (timestop > 0) {//se timer for maior que 0
				
				stoped = true;
				timestop -= Time.deltaTime;
			
			}
		
			// Clamping an overshoot to exactly 0 lets the equality test below resume movement.
			if (timestop < 0) {//se timer for menor que 0, zerar
				
				timestop = 0;
				stoped = false;
			}
		
		
			if (stoped == true) {
			
				if(movL == true) movL = false;
				if(movR == true) movR = false;
			}
		
			if (timestop == 0) {//se timer for igual a 0, pode andar
				
				if(!(transform.position.x >= inicialpos.x-maxmov)) movR = true;
				if(!(transform.position.x <= inicialpos.x+maxmov)) movL = true;
			}
			
		
			}
	
		//ATAQUE
		RaycastHit hit = new RaycastHit ();
		
		// While attack is true the patrol block is skipped and the last velocity stays in effect.
		if (Physics.Raycast (frontray.transform.position, frontray.transform.forward, out hit, raysize) && hit.collider.tag == "Player" && attack == false)
			
			StartCoroutine (ataque ());
		
		//While raio de visão
		Debug.DrawRay (frontray.transform.position, frontray.transform.forward * raysize, Color.green);
		
		}	
		
	
	public void OnTriggerEnter(Collider coli) {
		
		if (coli.gameObject.tag == "PlayerAtk") {
				
				//AQUI O PLAYER
				Hit();
								
			}	
	}
	
	
	public IEnumerator ataque() {

		attack = true;
		Instantiate(atk,target.transform.position,target.transform.rotation);		
			
		yield return new WaitForSeconds (4);

		attack = false;
			
	}
	
	
	public void Parado () {
		
		timestop = timestopc;
		
	}
	
	public void Hit () {
		
		vida -=1;
		
	}
}
