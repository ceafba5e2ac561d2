/*
 * Each frame shows only the character image matching the saved selection; while func is set, panel
 * stays visible until tim passes maxtim, then it hides and func clears.
 */
using UnityEngine;

[System.Serializable]
public class LineEffectUI : MonoBehaviour {
	
	public bool func;
	public float tim;
	public float maxtim;
	
	public GameObject panel;
	
	public GameObject[] imgchar;
	
	public int selectchar;

	public void Start () {
	selectchar = PlayerPrefs.GetInt("PlayerSelecionado");
	}

	public void Update () {
		for (var i = 1; i < imgchar.Length; i++) {
			if (i == selectchar)imgchar[i].active = true;
			else imgchar[i].active = false;
		}
		if (func) {
			tim += Time.deltaTime;
			panel.active = true;
		}
		if (tim > maxtim) tim = 0;
		if (tim == 0) {
			panel.active = false;
			func = false;
		}
	}
}
