/*
 * Keeps this object on target's position, and on its rotation when rot is set, finding the
 * Player-tagged object while target is empty.
 */
using UnityEngine;

[System.Serializable]
public class parentiador : MonoBehaviour {

	public Transform target;  // object that is at a distance
	public bool rot;
	public int find;
	
	void Start(){
	}
	
	void Update(){

		if(find < 1 && target == null){
			GameObject playerObj = GameObject.FindWithTag ("Player");
			if(playerObj != null){
				target = playerObj.transform;
			}
		}
		if(target != null){
			// Once set, find stops the search, so a destroyed target is not replaced.
			find = 1;
			gameObject.transform.position = target.transform.position ;
			if(rot == true){
				gameObject.transform.rotation = target.transform.rotation;
			}
			
		}
		
	}
	
	
}
