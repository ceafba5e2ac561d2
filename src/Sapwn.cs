/*
 * Declares a component whose Start and Update methods have empty bodies.
 */
using UnityEngine;
[System.Serializable]
public class Sapwn : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		
	}
}
