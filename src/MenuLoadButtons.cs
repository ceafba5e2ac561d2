/*
 * Button handlers that quit the application or load a scene by build index.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuLoadButtons : MonoBehaviour {
	public void Quit()
	{
		Application.Quit();
	}
	public void load(int cena)
	{
	    Application.LoadLevel(cena); 
	}
}
