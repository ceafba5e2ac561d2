using UnityEngine;
[System.Serializable]
public class heart : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
        // Pins the object to the z = 0 plane every frame.
        Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
	}
}
