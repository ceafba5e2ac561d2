using UnityEngine;
using System.Collections;


/// <summary>
/// Ground enemy like enemy but with no orientation rays and no LeftSide/RightSide shifts. Hits deal
/// damage at once and the enemy adds itself to the saved kill count when killed.
/// </summary>
[System.Serializable]
public class enemy2 : MonoBehaviour
{
	//bool ligado
	public bool controll;
	//inimigo 
	public int vida;
	/// <summary>
	/// Patrol centre. Never changes after Start.
	/// </summary>
	public Vector3 inicialpos;
	//movimento 
	public int maxmov;
	public int speed;
	/// <summary>
	/// Pause countdown. Any value above zero keeps both direction flags cleared.
	/// </summary>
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

	//numero de mortos
	public int inimigosmortos;
	

	/// <summary>
	/// Initial rightward push of speed.
	/// </summary>
	public void Start() {
			
			inicialpos = transform.position;
				
			GetComponent<Rigidbody> ().velocity = new Vector3 (speed,0,0);
				
		}
	
	
	/// <summary>
	/// Reads the saved kill count each frame; OnDestroy reads it again when it adds the kill.
	/// </summary>
	public void Update () {
		
		// SALVAR INIMIGOS MORTOS
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");		
		
		//saber se morreu
		if (vida <= 0){
			
			vida = 0;
			// Deferred destroy. OnDestroy then records the kill.
			Destroy(gameObject);
			
		}
		
		// controll false freezes the enemy. Only HitEspecial sets it back to true.
		if (controll == true) {

		
		//MOVIMENTAÇÃO

		GetComponent<Animation>().Play("Gyo");


		//MOVIMENTAÇÃO
		
		if (attack == false) {

			//pac man
			if (stoped == false && movR == true) 
				if(!(transform.position.x <= inicialpos.x+maxmov))
					{	
						// Past inicialpos.x + maxmov, begin the timestopc pause.
						Parado();
					
					}
			
			if (stoped == false && movL == true) 
				if(!(transform.position.x >= inicialpos.x-maxmov))
					{	
						Parado();
					
					}
				
				
			//VIRAR DIREITA MOVIMENTO
			if (movR == true) {
				
					transform.localScale = new Vector3 (-1,1,1);
										
					GetComponent<Rigidbody> ().velocity = new Vector3 (speed,0,0);
					// The look rotation is flattened to yaw by zeroing its x and z components.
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
			
			// Parado
			// timer
		
			
			if (timestop > 0) {//se timer for maior que 0
				
				stoped = true;
				timestop -= Time.deltaTime;
			
			}
		
			if (timestop < 0) {//se timer for menor que 0, zerar
				
				// Snaps the countdown to exactly zero so the equality test below resumes movement.
				timestop = 0;
				stoped = false;
			}
		
		
			if (stoped == true) {
			
				if(movL == true) movL = false;
				if(movR == true) movR = false;
			}
		
			if (timestop == 0) {//se timer for igual a 0, pode andar
				
				// Chooses the direction back toward the patrol range once the pause ends.
				if(!(transform.position.x >= inicialpos.x-maxmov)) movR = true;
				if(!(transform.position.x <= inicialpos.x+maxmov)) movL = true;
			}
			
		
			}
	
		//ATAQUE
		RaycastHit hit = new RaycastHit ();
		
		// Ray attack is gated by attack to avoid overlapping ataque coroutines.
		if (Physics.Raycast (frontray.transform.position, frontray.transform.forward, out hit, raysize) && hit.collider.tag == "Player" && attack == false)
			
			StartCoroutine (ataque ());
		
		//While raio de visão
		Debug.DrawRay (frontray.transform.position, frontray.transform.forward * raysize, Color.green);

		
		
			
		}	
		
	}
		
	
	public void OnTriggerEnter(Collider coli) {
		
		
		if (coli.gameObject.tag == "PlayerAtk") {
				
				//AQUI O PLAYER
				Hit();
								
			}	
				
		// A special hit deals 3 damage at once and sets controll to false; HitEspecial restores it
		// after 1 s.
		if (coli.gameObject.tag == "PlayerEspecial") {
				
				//AQUI O PLAYER
				controll = false;
				StartCoroutine(HitEspecial());
								
			}	
		
	}
	
	
	/// <summary>
	/// Spawns atk at target, then blocks repeat attacks and patrol for 4 seconds.
	/// </summary>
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
	
	
	public IEnumerator HitEspecial () {
		
		vida -=3;

		yield return new WaitForSeconds (1);
		
		controll = true;
	
	}
	
	
	public void OnDestroy() {
			
		if (vida > 0) return;
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos") + 1;
		PlayerPrefs.SetInt("inimigosmortos", inimigosmortos);
	}


}
