/*
 * Chases the Player-tagged object when it is between mindist and maxdist away, stops when it is
 * farther, and attacks when it is closer than mindist. Steering happens only while controll is
 * true. Each player hit takes health and clears controll, and Hit restores it after 1 s. At zero
 * health it drops the item picked in Start and adds one to the saved kill count.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemyfinder : MonoBehaviour
{

	//bool ligado

	public bool controll;
	//inimigo 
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

	public bool attack = false;
	public float timtoattack;

	public GameObject atk;
	public GameObject atkmax;

	public GameObject target;

	public Vector3 vel;

	public int inimigosmortos;

	public GameObject[] Itemobj;
	public int rand;



	public void Start () {
	
		player = GameObject.FindGameObjectWithTag("Player");

		GetComponent<Animation>()["Dash_001"].layer=1 ;
		GetComponent<Animation>()["Dash_005"].layer=2 ;
		GetComponent<Animation>()["Dash_008"].layer=3 ;
	
		// The drop is picked once. The int overload excludes the upper bound, so with three items
		// rand is 0, 1 or 2.
		rand = Random.Range(0, Itemobj.Length);
	
	}
	
	
	public void Update () {

		//impedir o z de mudar
		transform.position = transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		// SALVAR INIMIGOS MORTOS
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");

		//saber se morreu
		if (vida <= 0){
			
			vida = 0;
			Instantiate(Itemobj[rand],target.transform.position,target.transform.rotation);
			inimigosmortos++;
			PlayerPrefs.SetInt("inimigosmortos", inimigosmortos);
			Destroy(gameObject);
			
		}


		
		if(player) destinationPosition = player.transform.position;
		
		pos = transform.position;
		// Converting to Vector2 drops z, so dist is measured in the x-y plane while the chase
		// velocity uses the full 3D difference.
		if(player) dist = Vector2.Distance(pos, player.transform.position);
		
		distY = Mathf.Abs (destinationPosition.y - transform.position.y);
		distX = Mathf.Abs (destinationPosition.x - transform.position.x);
		
		vel = GetComponent<Rigidbody>().velocity;
		
		if (controll == true) {

				//parado longe
				if (dist > maxdist)
				{
					GetComponent<Rigidbody>().velocity = Vector3.zero;
				}
			
				//seguir eixo Y
				if ((distY > 0) && (distY < maxdist)&& (dist > mindist)&& (dist < maxdist))
				{
					GetComponent<Animation>().CrossFade ("Dash_001");
					GetComponent<Animation>()["Dash_001"].speed = 2;


					// Example: mindist 2, maxdist 10, player 6 away gives moveSpeed toward it. At
					// equal height distY is 0, this branch is skipped and the old velocity stays.
					GetComponent<Rigidbody> ().velocity = (new Vector3 (destinationPosition.x, destinationPosition.y, destinationPosition.z) - transform.position).normalized * moveSpeed;

			   	   if (distX > 1)
			   		{
						transform.rotation = Quaternion.LookRotation (GetComponent<Rigidbody> ().velocity - transform.up);

						Quaternion rotx = transform.rotation;
						rotx.x = 0;
						transform.rotation = rotx;

						Quaternion rotz = transform.rotation;
						rotz.z = 0;
						transform.rotation = rotz;
				}
				}

				//seguir localização tipo X
			if (dist < mindist) {

					Vector3 stopY = GetComponent<Rigidbody> ().velocity;
					stopY.y = 0;
			
					GetComponent<Rigidbody> ().velocity = stopY;
					if (attack) {
						GetComponent<Animation> ().CrossFade ("Dash_008");
					GetComponent<Animation>()["Dash_008"].speed = 2;
				}

					if (!attack)
						StartCoroutine (ataque ());
					
					}


	}
}
	

	public void OnTriggerEnter(Collider coli) {

		if (coli.gameObject.tag == "PlayerAtk") {
				
				//AQUI O PLAYER
			controll = false;
			// Heavier tags start two or three Hits at once; the first to finish restores controll
			// even if a later hit came in.
			StartCoroutine(Hit());

				

		}	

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
	
	public IEnumerator Hit () {
		
		vida -=1;

		yield return new WaitForSeconds (1);
		
		controll = true;
	
	}
	
	public IEnumerator HitEspecial () {
		
		vida -=3;
		
		yield return new WaitForSeconds (1);
		
		controll = true;
		
	}

	
	/// <summary>
	/// Two atk spawns 0.5 s apart. attack is then cleared before atkmax spawns in the same resume,
	/// so a new attack can start next frame.
	/// </summary>
	public IEnumerator ataque() {
			
		attack = true;

		yield return new WaitForSeconds (0.5f);

		Instantiate(atk,target.transform.position,target.transform.rotation);		
		yield return new WaitForSeconds (0.5f);
		
		Instantiate(atk,target.transform.position,target.transform.rotation);		
		yield return new WaitForSeconds (0.5f);
		
		attack = false;
		
		Instantiate (atkmax ,target.transform.position, target.transform.rotation);
			
	}

	public void OnDestroy() {
		
	}
		

}
