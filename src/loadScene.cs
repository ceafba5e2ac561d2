/*
 * After waiting tim seconds, loads the scene whose build index Start reads from the PlayerPrefs
 * key LeveleToLoad.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class loadScene : MonoBehaviour {
public	float tim;
public	int level;
	// Use this for initialization
	
public void Start () {
		StartCoroutine (load());
		level = PlayerPrefs.GetInt("LeveleToLoad");
	}
	
	public IEnumerator load () {
		yield return new WaitForSeconds (tim);
		Application.LoadLevel(level);
	}

}
