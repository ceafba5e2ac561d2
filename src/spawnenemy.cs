/*
 * Runs waves of enemies. Awake binds eight spawn points and zeroes the kill count, and Start
 * launches the first batch and stores wave 1. FixedUpdate caches every Enemy-tagged object. While
 * waves + 1 stays within maxwaves, Update starts the next batch once few enough enemies remain and
 * the previous Spawn2 has finished. Each trigger also advances the wave number after 4 seconds and
 * flags the wave-complete object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class spawnenemy : MonoBehaviour {
	
	public int GameMode;
	public Transform[] spawnPoints;
	public GameObject[] enemyPrefabs;
	public GameObject[] enemyPrefabs2;
	public int amountEnemies = 20;
	public float yieldTimeMin;
	public float yieldTimeMax;
	public int inimigosmortos;
	public Transform Mira;
	public GameObject[] enemies;
	public int ac;
	public int ac2;
	public int aai;
	public bool Spawnbool;
	public bool Spawnbool2;
	public GameObject waveobj;
	public int waves;
	public GameObject WaveCompleteObj;
	public bool spawnfunc;
	public int maxwaves;
	public GameObject targetboss;
	public int[] wavestoboss;
	public GameObject[] boss;


	// Use this for initialization
	void Start () {
		StartCoroutine(Spawn2());
		waves = 1;
		PlayerPrefs.SetInt("Wave", waves);
		maxwaves = waveobj.GetComponent<Waves>().wavestoboss[1];

	}

	void Awake () {
		for (int i = 0; i < 8; i++) {
			// Needs scene objects SpawnPoint0 to SpawnPoint7 and a spawnPoints array with at least
			// eight slots.
			spawnPoints[i] = GameObject.Find("SpawnPoint" + i).transform;
		}
		PlayerPrefs.SetInt("inimigosmortos", 0);
	}

	void FixedUpdate () {

		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
		enemies = GameObject.FindGameObjectsWithTag ("Enemy");
	}
	
	// Update is called once per frame

	void Update () {

		if(waves + 1 <= maxwaves){
		int i = 0;
		for (; i < enemies.Length; i++) {
			ac2 = i + 1;
			if(i <= aai){
				Spawnbool2 = true;
			}
		}
		if(spawnfunc == true){
		// After the loop i equals the enemy count, so with aai 2 the trigger waits until 2 or
		// fewer enemies remain.
		if(Spawnbool2 == true && i <= aai){

			// Spawn2 clears spawnfunc before its first yield, so this block cannot fire again
			// until that batch is placed.
			StartCoroutine(Spawn2());
				Spawnbool2 = false;
				Debug.Log("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");
			StartCoroutine(Waveaction());
				CompleteWave();

		}
		}
	}
	}
	
	IEnumerator Spawn () {//VELHO
		
		Spawnbool = false;
		
			for (int i = 0; i < amountEnemies; i += 1) {
				GameObject enemyPrefab = enemyPrefabs [Random.Range (0, enemyPrefabs.Length)];
				Transform spawnPoint = spawnPoints [Random.Range (0, spawnPoints.Length)];
				
				Instantiate (enemyPrefab, spawnPoint.position, Mira.rotation);
		
			yield return new WaitForSeconds (Random.Range(yieldTimeMin, yieldTimeMax));

		}

		

	}

	IEnumerator Spawn2 () {
		spawnfunc = false;
		Debug.Log ("AA12");
		Spawnbool = false;
		yield return new WaitForSeconds (5f);

		// Spawns amountEnemies minus aai enemies at once: 20 minus 2 gives 18.
		for(int i = 0; i < amountEnemies - aai; i += 1){
			GameObject enemyPrefab = enemyPrefabs [Random.Range (0, enemyPrefabs.Length)];
			Transform spawnPoint = spawnPoints [Random.Range (0, spawnPoints.Length)];
			
			Instantiate (enemyPrefab, spawnPoint.position, Mira.rotation);
			Debug.Log ("AA1");
		}
		// Waveaction raises waves after 4 seconds and this check runs after 5, so it sees the new
		// wave number.
		if(waves == wavestoboss[0] || waves == wavestoboss[1]){
			Instantiate (boss[0], targetboss.transform.position, targetboss.transform.rotation);
		}
		spawnfunc = true;

	}

	public void CompleteWave () {
		WaveCompleteObj.GetComponent<WavesComplete>().move = true;
	}

	IEnumerator Waveaction(){
		
		yield return new WaitForSeconds(4);
		
		waveobj.GetComponent<Waves>().move = true;
		
		waves = waves + 1;
		
		PlayerPrefs.SetInt("Wave", waves);
	}
	


}
