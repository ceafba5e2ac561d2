using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnergiBallsLaucher2 : MonoBehaviour {
	
	public float kiblastvelocity;
	public GameObject[] Kiblast = new GameObject[1];
	
	public float tim;
	
	public GameObject[] target = new GameObject[3];
	
	public int max;
	
	public void Start () {
		StartCoroutine(Laucher());
	}

	public void Update () {
	
	}
	
	/// <summary>
	/// Same as the other launcher, but each ball is fired along its target's forward at
	/// kiblastvelocity; Kiblast and target need at least max entries.
	/// </summary>
	public IEnumerator Laucher() { // Spawnar algumas bolas de energia no palyer / foi feito todo um sistema de circulo que seria uma referencia de uma pedra do DBZ
		var i = 0;
		while (i < max) {
	yield return new WaitForSeconds(tim);
	GameObject kb = Instantiate(Kiblast[i], target[i].transform.position, target[i].transform.rotation);	
		
		kb.GetComponent<Rigidbody>().velocity = target[i].transform.forward * kiblastvelocity;
		
     	i += 1;
     	}
	}
}
