/*
 * Lets the user spin obj about the y axis by holding the left mouse button on a Player-tagged
 * collider and dragging. When the button is released, obj eases back to its starting rotation.
 */
using UnityEngine;

[System.Serializable]
public class rotate1 : MonoBehaviour {

	public Vector3 rot;
	public bool selecionado;
	public GameObject obj;
	public float mousemov;
	public float  mouseinicialpos;
	public float mousemove;
	public float speed;
	public float speed1;
	public Quaternion inicialrotation;

	// Use this for initialization
	void Start () {
		inicialrotation = obj.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		// mousemove holds the drag direction: 1 if the last hit position lies right of the press
		// point, -1 if left, unchanged if equal.
		if(mousemov > mouseinicialpos){
			mousemove = 1;
		}
		if(mousemov < mouseinicialpos){
			mousemove = -1;
		}
		
		if(Input.GetMouseButtonDown(0)){
			mouseinicialpos = Input.mousePosition.x;
		}
		if(Input.GetMouseButtonUp(0)){
			selecionado = false;
		}
		
		if(selecionado == false){
			// Slerp with a per-frame fraction: with speed1 5 at 60 frames per second, each frame
			// closes about 8% of the remaining angle, so the return slows as it nears the start.
			obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, inicialrotation, Time.deltaTime * speed1);
		}
		
		if(Input.GetMouseButton(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)){
				if(hit.collider.gameObject.tag == "Player"){
					selecionado = true;
					mousemov = Input.mousePosition.x;
				}
			}
		}
		
		if(selecionado == true){
			obj.transform.Rotate(new Vector3(0, -Input.GetAxis("Mouse X"), 0) * Time.deltaTime * speed);
		}
		
		
	}
	
}
