/*
 * Compares the saved wave with the last wavestoboss entry. On a match, it waits two seconds, then
 * waits until no Enemy-tagged objects remain. It then shows the animator's object, increments the
 * saved chapters-unlocked count for the stage level and loads scene level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StageFinish : MonoBehaviour 
{
	public GameObject waveobj;
	public int waves;
	public int[] finalwave;
	public int finalwave1;
	public bool move;
	public Animator anim;
	public GameObject[] enemies;
	public bool func;
	public int level;
	public int level1;
	public int chaU;
	public GameObject stage;
	public int ativo;
	
	void Start()
	{
		waves = PlayerPrefs.GetInt("Wave");
		finalwave = waveobj.GetComponent<Waves>().wavestoboss;
		stage = GameObject.Find("definestage");
		level1 = stage.GetComponent<defineStage>().stagelevel;
		chaU = PlayerPrefs.GetInt("ChaptersUnlocked"+level1);
	}
	
	void FixedUpdate()
	{
		// Update reads the enemy list from the most recent physics step.
		enemies = GameObject.FindGameObjectsWithTag("Enemy");

	}
	
	void Update()
	{
		waves = PlayerPrefs.GetInt("Wave");
		finalwave1 = finalwave[finalwave.Length -1];
		if (waves == finalwave1){
			// ativo is set to 1 as soon as the coroutine starts, so it is not started again during
			// the wait.
			if (ativo == 0 && func == false)StartCoroutine(ativar());
			
			if (enemies.Length == 0 && func == true){
			anim.gameObject.active = true;
			StartCoroutine(Load());
			}
		}
		
	}
	
	IEnumerator ativar()
	{
	ativo = 1;
	yield return new WaitForSeconds(2);
	func = true;
	}
	
	IEnumerator Load()
	{
	// Clearing func stops Update from starting Load again during the three-second wait.
	func = false;
	chaU +=1;
	PlayerPrefs.SetInt("ChaptersUnlocked"+level1,chaU);
	yield return new WaitForSeconds(3);
	Application.LoadLevel(level);
	}
}
