/*
 * Shows and hides a pause panel while freezing or resuming time; each OpenMenu call flips both
 * together, so panel visibility and pause stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PauseMenu : MonoBehaviour {


	public GameObject MenuUI;
	public bool paused;



	public void Start () {

		MenuUI.active = false; 
	}
	public void OpenMenu (){
		MenuUI.active = !MenuUI.active;

		Pause(); 
	}
	
	public void Refresh (){
		
		OpenMenu(); 
	}
	
	public void Menu()
	{
		// timeScale is global and survives the scene load, so it is reset first.
		Time.timeScale=1; 
		Application.LoadLevel("Menu");
	}
	
	public void Pause()
	{
		paused = !paused;
		
		if(paused == true)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
		
	}
	
}
