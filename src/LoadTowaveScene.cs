/*
 * Finds the object named Intersticial at start and destroys it one second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LoadTowaveScene : MonoBehaviour
{
	public GameObject intersti;
	
	public IEnumerator  Start (){
		intersti = GameObject.Find("Intersticial");
		
		yield return new WaitForSeconds(1);
		Destroy(intersti);
		Debug.Log("Destroy ad");
	}
	}
