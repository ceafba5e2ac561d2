/*
 * From start, spawns a copy of Kiblast[0] every tim seconds at the next target's position and
 * rotation, max times in all.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class EnergiBallsLaucher3 : MonoBehaviour {
	public float kiblastvelocity;
	public GameObject[] Kiblast = new GameObject[1];
	public float tim;
	public GameObject[] target = new GameObject[3];
	public int max;
	public void Start() {
		StartCoroutine(Laucher());
	}

	public void Update() {}

	public IEnumerator Laucher() {
		int i = 0;
		while (i < max) {
			yield return new WaitForSeconds(tim);
			// i runs from 0 to max-1, so target must hold at least max entries.
			Instantiate(Kiblast[0], target[i].transform.position, target[i].transform.rotation);
			i++;
		}
	}

	public void Main() {}
}
