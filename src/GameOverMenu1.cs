/*
 * Shows the last run's kills and waves from PlayerPrefs beside the stored bests, raising and
 * saving each best whenever the last run beat it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameOverMenu1 : MonoBehaviour {
	
	public int inimigosmortos;
	public int waves;
	
	public int bestinimigosmortos;
	public int bestwaves;
	
	public Text inimigosmortosUi;
	public Text wavesUi;
	
	public Text bestinimigosmortosUi;
	public Text bestwavesUi;

	public void Start () {
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
		waves = PlayerPrefs.GetInt("Wave");
		
		bestinimigosmortos = PlayerPrefs.GetInt("inimigosmortosBestResult1");
		bestwaves = PlayerPrefs.GetInt("WaveBestResult1");
		
		inimigosmortosUi.text = inimigosmortos.ToString ();
		wavesUi.text = waves.ToString ();
		
		// Strict comparison, so a tie writes nothing; e.g. best 12 and run 15 stores and shows 15.
		if (bestinimigosmortos < inimigosmortos) {
			bestinimigosmortos = inimigosmortos;
			PlayerPrefs.SetInt("inimigosmortosBestResult1" , bestinimigosmortos);
		}
		
		if (bestwaves < waves) {
			bestwaves = waves;
			PlayerPrefs.SetInt("WaveBestResult1", bestwaves);
		}
		
		// The best texts are filled after the checks, so they show any new record.
		bestinimigosmortosUi.text = bestinimigosmortos.ToString ();
		bestwavesUi.text = bestwaves.ToString ();
	}

	public void Update () {

	}
}
