/*
 * Waits tim seconds after Start, then loads the scene at the build index in level.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class loadScene1 : MonoBehaviour {
	public float tim;
	
	public int level;
	// Use this for initialization
	
	public void Start () {
		StartCoroutine (load());

	}
	
	public IEnumerator load () {
		yield return new WaitForSeconds (tim);
		Application.LoadLevel(level);
	}
}
