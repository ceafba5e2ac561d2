/*
 * Cycles the object's y scale. A timer runs from 0 to 6 seconds and wraps; while it is above 3 the
 * scale grows at speed per second up to 1, and otherwise it shrinks to 0.
 */
using UnityEngine;

[System.Serializable]
public class lavaeruption : MonoBehaviour {

	public float speed;
	public bool ativo;
	public float timer;

	/// <summary>
	/// The object starts fully flattened, so the first rise begins after 3 seconds.
	/// </summary>
	void Start () {
		Vector3 scl = transform.localScale;
		scl.y = 0;
		transform.localScale = scl;
		
	}
	// Update is called once per frame
	void Update () {
		if(timer < 6){
		timer = timer + Time.deltaTime;
		}
		if(timer > 6){
		timer = 0;
		}
		if(timer > 3){
		ativo = true;
		}
		if(timer <= 3){
		ativo = false;
		}
		
		if(ativo == true){
			Vector3 scl2 = transform.localScale;
			scl2.y = transform.localScale.y + Time.deltaTime * speed;
			transform.localScale = scl2;
			
			if(transform.localScale.y > 1){
				Vector3 scl = transform.localScale;
				scl.y = 1;
				
				transform.localScale = scl;
			}
		}
		if(ativo == false){
			Vector3 scl3 = transform.localScale;
			scl3.y = transform.localScale.y - Time.deltaTime * speed;
			transform.localScale = scl3;
			
			if(transform.localScale.y < 0){
				Vector3 scl = transform.localScale;
				scl.y = 0;
				
				
				transform.localScale = scl;
			}
		}

	}
}
