using UnityEngine;
using System.Collections;

[System.Serializable]
public class random2dmovefreeza1 : MonoBehaviour {
	public bool controll;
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
	public bool attack;
	public bool attack2;
	public float timtoattack;
	public float timtoattack2;
	public GameObject atk;
	public GameObject atkmax;
	public GameObject atkmax2; 
	public GameObject target;
	public Vector3 vel;
	
	public int inimigosmortos;
	
	public GameObject[] Itemobj;
	public int rand;
	
	public bool superarmadura;
	public bool superAreact;
	public int superarmaduraVida;
	public float reativararmadura;
	public float reativararmaduracooldown;
	
	public int atktype;
	
	public float maxX = 6.1f;
	public float minX = -6.1f;
	public float maxY = 4.2f;
	public float minY = -4.2f;
	
	public float tChange;
	public float randomX;
	public float randomY;
	public bool change;
	
	public bool chacerStyle;
	
	public GameObject frontray;
	public float raysize;
	
	public GameObject lrobj;
	
	public void Start () {
		
	// Wander direction is normalized before use, so these ranges set only direction; randomY
	// starting at 1 makes the first wander always head upward.
	randomX = Random.Range (-48f, 48f); // moveSpeed
	randomY = Random.Range (1f, 25f); // moveSpeed
	
	// Higher layers override lower ones, so GodSlap on layer 3 wins over the attack clips on layer
	// 2 and the dash on layer 1.
	GetComponent<Animation>() ["Dash_001"].layer = 1; // Setar se a animação seria para o player todo ou só para partes do corpo
		GetComponent<Animation>() ["AngryBlast"].layer = 2; // Setar se a animação seria para o player todo ou só para partes do corpo
		GetComponent<Animation>() ["BigDeathBall"].layer = 2; // Setar se a animação seria para o player todo ou só para partes do corpo
		GetComponent<Animation>() ["GodSlap"].layer = 3; // Setar se a animação seria para o player todo ou só para partes do corpo
		player = GameObject.FindGameObjectWithTag("Player");
		// Drop is picked once at spawn; an empty Itemobj makes Random.Range return 0 and the drop
		// on death then fails.
		rand = Random.Range(0, Itemobj.Length);
	}
	
	public void Update () {
	    transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		// Reread every frame because other enemies also write this shared kill counter.
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
	    
	    	    // Funcão para setar se caso o monstro esteja morto, destrói o ojbeto
	    if (vida <= 0) {
	     	vida = 0;
	    	Instantiate(Itemobj[rand], target.transform.position, target.transform.rotation);
	    	inimigosmortos++;
	    	PlayerPrefs.SetInt("inimigosmortos" , inimigosmortos);
	    	Destroy (this.gameObject);
    	}
    	
    	if (superarmaduraVida <= 0) {
    		
    		// The guard stops the cooldown from restarting every frame while armour stays broken;
    		// superAreact marks the countdown as armed.
    		if (!superAreact) reativararmadura = reativararmaduracooldown;
    		superAreact = true;
    		superarmaduraVida = 0;
    		
    	}
    	
    	if (superarmaduraVida == 0) superarmadura = false;
    	if (superarmaduraVida > 0) superarmadura = true;
    	
    	// Decrements past zero into a negative value, which is what triggers the refill below
    	// exactly once.
    	if (reativararmadura > 0) reativararmadura -= Time.deltaTime;
    	
    	// Refill to 3 armour; the GodSlap counterattack fires only when the player is closer than
    	// twice mindist and no attack runs.
    	if (reativararmadura < 0) {
    	
    		   reativararmadura = 0;
    		
    		   superarmaduraVida = 3;
    		   
    		   superAreact = false;
    		   
    		   if (!(dist >= mindist*2) && !attack && !attack2) StartCoroutine(ataqueimpacto2());
    	
    	}
    	
	    if(player) destinationPosition = player.transform.position;
	    
	    // pegando a posição atual do monstro	    
	    pos = transform.position;
	    
	    // pega a distancia
	    if(player) dist = Vector2.Distance(pos, player.transform.position);
	    
	    distY = Mathf.Abs(destinationPosition.y - transform.position.y);
	    distX = Mathf.Abs(destinationPosition.x - transform.position.x);
	    
	    vel = GetComponent<Rigidbody>().velocity;
	    
	    
	    
	    // Outside maxdist the boss wanders; inside it chases, so a far player is never pursued
	    // directly.
	    if (!(dist <= maxdist)) chacerStyle = true;
	    else chacerStyle = false;
	    if (chacerStyle && controll) {
	    	GetComponent<Rigidbody>().velocity = new Vector3(randomX, randomY, 0).normalized * moveSpeed;
    		GetComponent<Animation>().CrossFade ("Dash_001");
    		// Subtracting transform.up tilts the look vector; x and z of the quaternion are then
    		// zeroed so the model only yaws. Zeroing raw quaternion components leaves it
    		// unnormalized.
    		transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
    		
				Quaternion rotation = transform.rotation;
			rotation.x = 0;
			transform.rotation = rotation;
				rotation = transform.rotation;
			rotation.z = 0;
			transform.rotation = rotation;
    		    	
	    	// On hitting a side edge a new random heading is drawn with x pointing inward; the
	    	// change flag plus chan() then hold off a top, bottom or ground flip for one second.
	    	if (transform.position.x >= maxX || transform.position.x <= minX) {
	    		
	    		randomX = Mathf.Abs(Random.Range (-48f, 48f)) * (transform.position.x >= maxX ? -1 : 1); // se o objeto bater a velocidade no x será alterada
				randomY = Random.Range (1f, 25f); // se o objeto bater a velocidade no y será alterada
				
				if(!change) {
					
      			  change=true;  // Apenas para mudar uma velocidade no randomX e randomY, que é velocidade no X e velocidade no Y
      			  StartCoroutine(chan()); // Função para alterar uma velocidade a cada 1 segundo, pois algumas vezes ele se teletransportava pra fora da screen
      			  
				}
	    		
			
	    	}
	    	if (transform.position.y >= maxY || transform.position.y <= minY) if(!change) {
				
				// Unlike the X edge, this draws a full ±25 range and does not touch randomX.
				randomY = Mathf.Abs(Random.Range (-25f, 25f));
				if (transform.position.y >= maxY) randomY = -randomY; // Caso a velocidade randomica caia no máximo do Y ela mudara o valor negativo para positivo e vice e versa no area da screen / a algo do tamanho da tela
      			change=true; // Apenas para mudar uma velocidade no randomX e randomY, que é velocidade no X e velocidade no Y
      			StartCoroutine(chan()); // Função para alterar uma velocidade a cada 1 segundo, pois algumas vezes ele se teletransportava pra fora da screen
      		
			}
			
			// Limita o X a dois pontos, maximo e minimo
			
			Vector3 position = transform.position;
			position.x = Mathf.Clamp (transform.position.x, minX, maxX);
			transform.position = position;
			
			// Limita o Y a dois pontos, maximo e minimo
			
			position = transform.position;
			position.y = Mathf.Clamp (transform.position.y, minY, maxY);
			transform.position = position;
	    
	    }
	    
	    
	    if (!chacerStyle && controll) {
	        
	        // Unreachable here since this branch requires dist <= maxdist.
	        if (!(dist <= maxdist))  GetComponent<Rigidbody>().velocity = Vector3.zero; // Caso o player fique fora do range o monstro ira parar de se mover
	        
	             // Chase only between mindist and maxdist and with some vertical gap; at distY
	             // exactly 0 the boss does not chase.
	             if (!(distY <= 0) && !(distY >= maxdist) && !(dist <= mindist) && !(dist >= maxdist)) { // se o monstro sair do range de "mindist" ele ira começar a andar
		GetComponent<Animation>().CrossFade ("Dash_001"); // Fazendo com que a animação de correr na mesma velocidade desse objeto tenha mais velocidade
		GetComponent<Animation>()["Dash_001"].speed = 2; // Setando velocidade da animação
	       		
	    	// Fazendo com que o movimento do objeto tenha uma certa velocidade, indo em direção do player
	    	
	    GetComponent<Rigidbody>().velocity = (new Vector3(destinationPosition.x,destinationPosition.y,destinationPosition.z) - transform.position).normalized * moveSpeed; // fazendo com que o monstro em si se mova em direção do player
	    GetComponent<Animation>().CrossFade ("Dash_001");
	       
	          if (!(distX <= 1)) {
	    		
    		transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
    		
				Quaternion rotation = transform.rotation;
			rotation.x = 0;
			transform.rotation = rotation;
				rotation = transform.rotation;
			rotation.z = 0;
			transform.rotation = rotation;
    		
	}
	       
	          }
	       
	       
	       
	       // fazendo com que se o monstro chegue perto do player ele para de se mover
	       if (atktype == 1 && !(distX >= mindist2) && !(distY > 2)) { // caso o player entre no minrange dele, faz com que ele ataque
		 Vector3 velocity = GetComponent<Rigidbody>().velocity;
		 velocity.y = 0;
		 GetComponent<Rigidbody>().velocity = velocity; // faz com que o monstro so se mova no eixo do x
	      
	      if (attack && !attack2) { // Não pode fazer dois ataques de uma vez
	      	
	      	GetComponent<Animation>().Stop("Dash_001"); // Desativa a animação de movimento
	      	
	      	GetComponent<Rigidbody>().velocity = Vector3.zero; // faz com que o monstro pare de ter velocidade quando ele encosta no player
	      	
	      }
	      // attack and attack2 together gate both coroutines, so only one attack runs at a time.
	      if (!attack && ! attack2) StartCoroutine(ataque()); // funcao de ataque
	       
	       }
	       
	       if (atktype == 2 && !(dist >= mindist2)) {
		 Vector3 velocity = GetComponent<Rigidbody>().velocity;
		 velocity.y = 0;
		 GetComponent<Rigidbody>().velocity = velocity; // faz com que o monstro so se mova no eixo do x
	      
	      if (attack2 && !attack) { // Não pode fazer dois ataques de uma vez
	      	
	      	GetComponent<Animation>().Stop("Dash_001"); // Desativa a animação de movimento
	      	
	      	GetComponent<Rigidbody>().velocity = Vector3.zero; // faz com que o monstro pare de ter velocidade quando ele encosta no player
	      	
	      }
	      if (!attack2 && !attack) StartCoroutine(ataqueimpacto()); // funcao de ataque IMPACTO
	       
	       }
		
	}
	
	}
	
	/// <summary>
	/// Clears change after one second, re-enabling edge and ground direction flips.
	/// </summary>
	public IEnumerator chan () { // Função para alterar uma velocidade a cada 1 segundo, pois algumas vezes ele se teletransportava pra fora da screen
	         yield return new WaitForSeconds(1);
	         change=false;

	}
	
	/// <summary>
	/// Ground contact redraws the heading with randomY at least 1 then flips X, bouncing the boss
	/// back upward.
	/// </summary>
	public void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "Ground") {

		randomX = Random.Range (-48f, 48f); // se o objeto bater a velocidade no x será alterada
				randomY = Random.Range (1f, 25f); // se o objeto bater a velocidade no y será alterada
		
			if(!change) {
				
				  randomX = -randomX; // Caso a velocidade randomica caia no máximo do X ela mudara o valor negativo para positivo e vice e versa no area da screen / a algo do tamanho da tela
      			  change=true; // Apenas para mudar uma velocidade no randomX e randomY, que é velocidade no X e velocidade no Y
      			  StartCoroutine(chan()); // Função para alterar uma velocidade a cada 1 segundo, pois algumas vezes ele se teletransportava pra fora da screen
      			  
				}
			
}
	}
	
	public void OnTriggerEnter(Collider coli) {  
        
       // Quando o monstro for acertado pela bomba, o mesmo ira perder 1 de vida
       if (coli.gameObject.tag == "PlayerAtk") {
       // Without armour a normal hit stuns for 3 seconds and costs 1 life; with armour it only
       // removes 1 armour point.
       if (!superarmadura) {
       	  controll = false;
       	  StartCoroutine(Hit());
       }
       if (superarmadura) superarmaduraVida--;
    }
    
    // Quando o monstro for acertado pela bomba MAX / ATAQUE TWO, o mesmo ira perder 2 de vida
    if (coli.gameObject.tag == "PlayerAtkMax") {
    	
    	  // Max attacks ignore armour and cost 2 life.
    	  controll = false;
    	StartCoroutine(Hit());
    	    	StartCoroutine(Hit());
    }
    
     if (coli.gameObject.tag == "PlayerEspecial") {
    	if (!superarmadura) {
    	  controll = false;
    	StartCoroutine(Hit());
    	    	StartCoroutine(Hit());
    	    	    	StartCoroutine(Hit());
    }
    	// A special strips all 3 armour points at once; when unarmoured it costs 3 life instead.
    	if (superarmadura) superarmaduraVida -= 3;
    }
      
	}	

	public IEnumerator ataque () { // Metodo de ataque maior


	GetComponent<Animation>().CrossFade ("AngryBlast");
	 	 // Next attack type is chosen when an attack starts; Range(1,3) yields only 1 or 2.
	 	 atktype = Random.Range (1, 3);
	 	 GetComponent<Rigidbody>().velocity = Vector3.zero;
	attack = true;
	yield return new WaitForSeconds(0.5f);
	// Instanciando uma bomba, foi colocado 0.5 segundo de delay para ele fazer calculos de comparação de raio de ataque
        GameObject child = Instantiate(atk, target.transform.position, target.transform.rotation);
	// Parented so the spawned attack follows the boss; it is placed on the boss, not on target.
	child.transform.parent = transform;
	child.transform.position = transform.position;

	yield return new WaitForSeconds (timtoattack);
	attack = false;
	
	
	}

	public IEnumerator ataqueimpacto () { // Metodo de ataque impacto
	 	 atktype = Random.Range (1, 3);
	 	 GetComponent<Animation>().CrossFade ("BigDeathBall"); // Nome da animação
	attack2 = true;
	yield return new WaitForSeconds(0.5f);
 
		 GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Instanciando a bomba de delay 1 (MAX)
	
        GameObject child = Instantiate(atkmax, target.transform.position, target.transform.rotation);
		child.transform.parent = transform;
	child.transform.position = transform.position; // Fazendo a bomba que o monstro solta ficar no lugar do monstro
	
	yield return new WaitForSeconds (timtoattack2);
	attack2 = false;
	}
	
	public IEnumerator ataqueimpacto2 () { // Metodo de ataque impacto
       	 GetComponent<Animation>()["GodSlap"].speed = 2;
	 GetComponent<Animation>().CrossFade ("GodSlap"); // Nome da animação
	attack2 = true;
	yield return new WaitForSeconds(0.5f);
 
		 GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Instanciando a bomba de delay 1 (MAX)
	
        Instantiate(atkmax2, transform.position, target.transform.rotation);
	
	yield return new WaitForSeconds (timtoattack2);
	attack2 = false;
	}

	public IEnumerator Hit() {
	// Each running Hit restarts control after 3 seconds, so stacked hits return control when the
	// first finishes.
	vida--;
	yield return new WaitForSeconds(3);
	controll = true;
	}
	
	public IEnumerator HitEspecial() {
	vida -= 3;
	yield return new WaitForSeconds(1);
	controll = true;
	}
	
	public void OnDestroy() {
	}
}
