/*
 * Shows the game-over menu once no Player-tagged object remains, after saving the current level
 * index, and offers Menu and Refresh buttons to load the Menu scene or reload this level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameOver1 : MonoBehaviour {
	
	public GameObject player;
	public GameObject GameOverMenu;
	
	public bool find;
	
	public int currentstage;

	public IEnumerator Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		// Until this wait ends, a missing player cannot open the menu.
		yield return new WaitForSeconds(1);
		find = true;
		
		currentstage = Application.loadedLevel;
		PlayerPrefs.SetInt("LeveleToLoad", currentstage);
	}

	public void Update () {
		if (player == null) player = GameObject.FindGameObjectWithTag("Player");
		if (find && player == null) GameOverMenu.active = true;
	}
	
	public void Menu () {
	Application.LoadLevel("Menu");
	}
	
		public void Refresh () {
	Application.LoadLevel(Application.loadedLevel);
	}

}
