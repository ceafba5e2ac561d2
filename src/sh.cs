/*
 * Exposes load, which switches to the scene at a build index.
 */
using UnityEngine;
[System.Serializable]
public class sh : MonoBehaviour {

	public void load (int level) {
		Application.LoadLevel(level);
	}

}
