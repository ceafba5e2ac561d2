using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnergiBallsLaucher1 : MonoBehaviour {
	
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
	/// Spawns one ball per target at tim intervals; max must not exceed the lengths of Kiblast or
	/// target.
	/// </summary>
	public IEnumerator Laucher() { // Spawnar algumas bolas de energia no palyer / foi feito todo um sistema de circulo que seria uma referencia de uma pedra do DBZ
		var i = 0;
		while (i < max) {
	yield return new WaitForSeconds(tim);
	Instantiate(Kiblast[i], target[i].transform.position, target[i].transform.rotation);	
     	i += 1;
     	}
	}
}
