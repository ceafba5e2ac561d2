using UnityEngine;
[System.Serializable]
public class changeColor : MonoBehaviour {
public	Color basecolor;
public	Material colora;
public	Color newcolor;
public	GameObject Player;
    // Use this for initialization
    public void Start () {
    
    }

    // Update is called once per frame
    public void Update () 
	{
     // Renderer.material gives this renderer its own material copy; the tint is set every frame.
     GetComponent<Renderer>().material.SetColor("_TintColor", newcolor);

	}
	
}
