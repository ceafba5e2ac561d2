using UnityEngine;

[System.Serializable]
public class invisibilidade : MonoBehaviour {

	public bool invisi;
	public int layer1;

	// Use this for initialization
	void Start () {
		// Saves the starting layer, so turning invisibility off puts the object back where it
		// began.
		layer1 = gameObject.layer;
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, so a layer changed elsewhere is overwritten while this script
		// runs.
		if(invisi == true){
			gameObject.layer = 15;
		}
		if(invisi == false){
			gameObject.layer = layer1;
		}
	}

}
