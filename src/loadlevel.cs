using UnityEngine;
/// <summary>
/// Empty behaviour; attaching it has no effect at all.
/// </summary>
[System.Serializable]
public class loadlevel : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}


}
