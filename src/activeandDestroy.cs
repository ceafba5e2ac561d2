/*
 * At start, finds the object named Intersticial, activates obj after tim seconds, then destroys
 * the found object one second after that.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class activeandDestroy : MonoBehaviour
{
	public float tim;
	public GameObject obj;
	public GameObject interst;
	
	// Use this for initialization
	public IEnumerator  Start (){
		interst = GameObject.Find("Intersticial");
		
		yield return new WaitForSeconds(tim);
		obj.active = true;
		yield return new WaitForSeconds(1);
		Destroy(interst);
	}
	}
