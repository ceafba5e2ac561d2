/*
 * Launches its Rigidbody forward at spd for one second and halts it, then three seconds later
 * spawns effect at its spot and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KiblastGranade : MonoBehaviour {
	
	public float spd;
	public GameObject effect;
	
	public void Start () {
		StartCoroutine(Throw());
	}

	public void Update () {

	}
	
	 public IEnumerator Throw () {
	 GetComponent<Rigidbody>().velocity = transform.forward * spd;
	yield return new WaitForSeconds(1);
	GetComponent<Rigidbody>().velocity = Vector3.zero;
	yield return new WaitForSeconds(3);
	Instantiate(effect,  transform.position, transform.rotation);
	 Destroy(gameObject);
	}
}
