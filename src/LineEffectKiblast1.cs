/*
 * When the object is created, restarts the FadeBlackBg animation from its first frame and sets
 * func on the LineEffectUI component of the EspecialUI object.
 */
using UnityEngine;
[System.Serializable]
public class LineEffectKiblast1 : MonoBehaviour {
	public GameObject especialui;
	public GameObject FadeBlackBg;
	public void Start() {
		FadeBlackBg = GameObject.Find("FadeBlackBg");
		FadeBlackBg.GetComponent<Animator>().Play("FadeBlackBg", -1, 0);
		FadeBlackBg.GetComponent<Animator>().SetFloat("FadeBlackBg", 1);
		especialui = GameObject.Find("EspecialUI");
		especialui.GetComponent<LineEffectUI>().func = true;
	}

	public void Main() {}
}
