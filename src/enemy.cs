using UnityEngine;
using System.Collections;




/// <summary>
/// Ground enemy that patrols inside inicialpos.x ± maxmov, pauses at each edge, attacks when the
/// front ray hits the Player and counts itself in the saved kill total when killed.
/// </summary>
[System.Serializable]
public class enemy : MonoBehaviour
{
	//bool ligado
	public bool controll;
	//inimigo 
	public int vida;
	/// <summary>
	/// Patrol centre. Set in Start and moved 10 units by LeftSide or RightSide collisions.
	/// </summary>
	public Vector3 inicialpos;
	//movimento 
	public int maxmov;
	public int speed;
	/// <summary>
	/// Pause countdown in seconds. Any value above zero holds the enemy still and clears movL and
	/// movR.
	/// </summary>
	public float timestop;
	/// <summary>
	/// Pause length copied into timestop by Parado each time an edge is reached.
	/// </summary>
	public float timestopc;
	public bool movL;
	public bool movR;
	public bool stoped;
	public bool attack = false;
	
	
	//linecast
	
	public GameObject frontray;
	
	//Raio de visão
	public float raysize;
	/// <summary>
	/// Range of the ray that looks for the "Left" and "Right" orientation markers, separate from
	/// the attack range raysize.
	/// </summary>
	public float raysize2;
	
	public GameObject target;
	public GameObject atk;

	//numero de mortos
	public int inimigosmortos;
	

	/// <summary>
	/// Gives the enemy a rightward push of speed before Update takes over the velocity.
	/// </summary>
	public void Start() {
			
			// guarda posição inicial
			inicialpos = transform.position;
				
			GetComponent<Rigidbody> ().velocity = new Vector3 (speed,0,0);
				
		}
	
	
	/// <summary>
	/// Reloads the kill count every frame; OnDestroy reads it again when it adds the kill, so it does
	/// not overwrite counts from other enemies.
	/// </summary>
	public void Update () {
		
		//impedir o z de mudar
		transform.position = transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		// SALVAR INIMIGOS MORTOS
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");		
		
		//saber se morreu
		if (vida <= 0){
			
			// Clamps health at zero. Destroy only takes effect at the end of the frame, so the
			// rest of Update still runs this frame.
			vida = 0;
			Destroy(gameObject);
			
		}
		
		// While controll is false (after a heavy hit) the enemy neither animates, patrols, attacks
		// nor turns, until Hit sets it back.
		if (controll == true) {

		
		//MOVIMENTAÇÃO

		GetComponent<Animation>().Play("Gyo");


		//MOVIMENTAÇÃO
		
		if (attack == false) {

			// inimigo é parado arolta da posição inicial da range de movimento
			if (stoped == false && movR == true) 
				if(!(transform.position.x <= inicialpos.x+maxmov))
					{	
						// Walked past the right edge, so start a pause. Example: inicialpos.x 5
						// and maxmov 3 give a right edge at 8.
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
					// Subtracting forward biases the look direction. Zeroing the x and z
					// quaternion parts below leaves only yaw, so the model never tilts.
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
			if (timestop > 0) {
				
				// While the countdown runs, stoped stays true and the block below clears both
				// directions, so the body keeps whatever velocity it had.
				stoped = true;
				timestop -= Time.deltaTime;
			
			}
		
			if (timestop < 0) {
				
				// Snaps an overshot countdown to exactly zero, because the resume check below
				// tests for equality with 0.
				timestop = 0;
				stoped = false;
			}
		
		
			if (stoped == true) {
			
				if(movL == true) movL = false;
				if(movR == true) movR = false;
			}
		
			if (timestop == 0) {
				
				// After a pause the enemy heads back toward the centre. A position left of the
				// range starts movR and a position right of it starts movL.
				if(!(transform.position.x >= inicialpos.x-maxmov)) movR = true;
				if(!(transform.position.x <= inicialpos.x+maxmov)) movL = true;
			}
			
		
			}
	
		//ATAQUE
		RaycastHit hit = new RaycastHit ();
		
		// The attack needs the Player within raysize along frontray's forward, and attack false so
		// only one ataque coroutine runs at a time.
		if (Physics.Raycast (frontray.transform.position, frontray.transform.forward, out hit, raysize) && hit.collider.tag == "Player" && attack == false)
			
			StartCoroutine (ataque ());
		
		//While raio de visão
		Debug.DrawRay (frontray.transform.position, frontray.transform.forward * raysize, Color.green);
		
		//MUDAR LADO DE ORIENTAÇÃO
		if (Physics.Raycast (frontray.transform.position, frontray.transform.forward, out hit, raysize2) && hit.collider.name == "Left") {
				
			transform.localScale = new Vector3 (-1,1,1);
		}
			
		if (Physics.Raycast (frontray.transform.position, frontray.transform.forward, out hit, raysize2) && hit.collider.name == "Right") {
				
			transform.localScale = new Vector3 (1,1,1);
		}
		
		//While raio de visão
		Debug.DrawRay (frontray.transform.position, frontray.transform.forward * raysize2, Color.yellow);
		
		
			
		}	
		
	}
	
	
	public void OnCollisionEnter(Collision col) {
		
		// wait is local and reset on every collision. It only stops both branches firing in the
		// same call.
		int wait = 0;
			
			
		//random1 || esq
		if (wait == 0 && col.gameObject.name == "LeftSide") {
				
			// Hitting LeftSide shifts the whole patrol range 10 units right.
			inicialpos.x = (inicialpos.x + 10);
				
			wait = 1;
				
		}
			
		//random1 || dir
		if (wait == 0 && col.gameObject.name == "RightSide") {
			    				 
			inicialpos.x = (inicialpos.x - 10); 
           
			wait = 1;
				
		}
		
	}
	
	public void OnTriggerEnter(Collider coli) {
		
		if (coli.gameObject.tag == "PlayerAtk") {
				
				//AQUI O PLAYER
				StartCoroutine(Hit());
								
			}	
				
		// A strong attack disables control and queues two Hit coroutines for 2 damage. The first
		// to finish after 3 s turns control back on.
		if (coli.gameObject.tag == "PlayerAtkMax") {
				
				//AQUI O PLAYER
				controll = false;
				StartCoroutine(Hit());
				StartCoroutine(Hit());				
								
			}	
				
		if (coli.gameObject.tag == "PlayerEspecial") {
				
				//AQUI O PLAYER
				controll = false;
				StartCoroutine(Hit());
				StartCoroutine(Hit());
				StartCoroutine(Hit());
								
			}	
		
	}
	
	
	/// <summary>
	/// Spawns one atk at target's pose, then blocks new attacks and patrol for 4 seconds.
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
	
	/// <summary>
	/// Deals 1 damage now and gives control back 3 seconds later.
	/// </summary>
	public IEnumerator Hit () {
		
		vida -=1;

		yield return new WaitForSeconds (3);
		
		controll = true;
	
	}
	
	
	public IEnumerator HitEspecial () {
		
		vida -=3;

		yield return new WaitForSeconds (1);
		
		controll = true;
	
	}
	
	
	
	/// <summary>
	/// Runs on any destroy, including scene unload; only a destroy at vida 0 (a death) adds one to the
	/// saved count.
	/// </summary>
	public void OnDestroy() {
			
		if (vida > 0) return;
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos") + 1;
		PlayerPrefs.SetInt("inimigosmortos", inimigosmortos);
	}


}
