/*
 * Destroys its own GameObject tempopradestruir seconds after Start, with an unset value of 0
 * treated as 1 second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DESTROYobjectsTime : MonoBehaviour
{
	public float tempopradestruir;
	
	public void  Start (){
		
		if(tempopradestruir == 0)
			tempopradestruir = 1;
		
		StartCoroutine("Tempodestroir");
	}
	
	public IEnumerator Tempodestroir (){
		yield return new WaitForSeconds(tempopradestruir);
		Destroy(this.gameObject);
		
	}
	}
