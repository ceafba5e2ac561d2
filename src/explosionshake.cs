using UnityEngine;
[System.Serializable]
public class explosionshake : MonoBehaviour {
public	GameObject cam;
public	float shakevalue;
	// Use this for initialization
	public void Start () {
	 // Needs an object tagged MainCamera with CameraShake; shakes once on spawn.
	 cam = GameObject.FindWithTag("MainCamera");
			cam.GetComponent<CameraShake>().shakeNow=true;
		cam.GetComponent<CameraShake>().shakeDist=shakevalue;
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
}
