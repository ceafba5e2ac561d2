using UnityEngine;

/// <summary>
/// The chapter menu's carousel. minButtonNum is the index of the chapter button nearest to the
/// menu's centre; missinoschapters reads it, plus 1, as the chapter selected.
/// </summary>
[System.Serializable]
public class asas : MonoBehaviour
{
	public int minButtonNum;
	public Transform[] buttons;
	public Transform center;

	void Update () {
		for (int i = 0; i < buttons.Length; i++) {
			if (Vector3.Distance(buttons[i].position, center.position) < Vector3.Distance(buttons[minButtonNum].position, center.position)) {
				minButtonNum = i;
			}
		}
	}
}
