/*
 * Refresh reloads the currently loaded scene by its build index.
 */
using UnityEngine;

[System.Serializable]
public class refresh : MonoBehaviour {



	public void Refresh () {
		Application.LoadLevel(Application.loadedLevel);
	}

}
