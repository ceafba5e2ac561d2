/*
 * Copies the saved kill count and wave number from PlayerPrefs into two UI texts at start.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameOverMenu : MonoBehaviour {
	
	public int inimigosmortos;
	public int waves;
	
	public Text inimigosmortosUi;
	public Text wavesUi;

	public void Start () {
		// Keys that were never saved read as 0.
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
		waves = PlayerPrefs.GetInt("Wave");
		
		inimigosmortosUi.text = inimigosmortos.ToString ();
		wavesUi.text = waves.ToString ();
	}

	public void Update () {

	}
}
