/*
 * On every physics step, rereads the saved "Coins" count from PlayerPrefs and shows it as a whole
 * number in moedasDisplay.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class ContadorDeDinheiro : MonoBehaviour {
	public Text moedasDisplay;
	public int dinheiro;
	public void Start() {
		dinheiro = PlayerPrefs.GetInt("Coins");
	}

	public void FixedUpdate() {
		dinheiro = PlayerPrefs.GetInt("Coins");
		moedasDisplay.text = dinheiro.ToString("0");
	}

	public void Main() {}
}
