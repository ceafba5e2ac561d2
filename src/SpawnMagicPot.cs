using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnMagicPot : MonoBehaviour {
	
	public int GameMode;
	public Transform[] spawnPoints; //Where these enemies spawn from.
	public GameObject[] enemyPrefabs; //What enemies will we use
	public GameObject[] enemyPrefabs2; //What enemies will we use
	public int amountEnemies = 20; //How many enemies will we spawn per wave
	public float yieldTimeMin; //Min time to wait inbetween spawning
	public float yieldTimeMax; //Max time to wait inbetween spawning
	
	public int inimigosmortos;
	
	public Transform Mira;
	
	public GameObject[] enemies;
	
	public int ac;
	public int ac2;
	
	public int aai;
	
	public bool Spawnbool;
	public bool Spawnbool2;
	

	public void Start () 
	{
	}
	
	
	public void Awake() {
			   	// Exactly four points named SpawnPointMagicPot0 to 3 must exist, and spawnPoints
			   	// needs length 4 or more. The kill counter resets per scene here.
			   	for(var i = 0; i < 4; i++) spawnPoints[i] = GameObject.Find("SpawnPointMagicPot" + i).transform;

	   	PlayerPrefs.SetInt("inimigosmortos", 0);	   
   	}
	
	public void FixedUpdate() {
	// The enemy list refreshes only at the physics rate, so Update may read a list up to one fixed
	// step old.
	inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
	}
	
	public void Update() {
		var i = 0;
		for(; i<enemies.Length; i++) {
			
			// ac ends as the enemy count; Spawnbool is set when at least one enemy exists.
			ac = i+1;
			if (i == 0) Spawnbool = true;
		}
		// After the loop i equals the count, so this clears Spawnbool only when no enemies remain.
		if (Spawnbool == true) if (i == 0) {
		Spawnbool = false;
		Debug.Log("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");
		}
		
		var ii = 0;
		for(; ii<enemies.Length; ii++) {
			
			ac2 = ii+1;
			if (ii <= aai) Spawnbool2 = true;
		}
		
		// Spawnbool2 clears whenever the count is at or below aai.
		if (Spawnbool2 == true) if (ii <= aai) Spawnbool2 = false;
	}
	
	public IEnumerator Spawn () { // Função para spawnar
		Spawnbool = false;
        for (var i = 0; i < amountEnemies; i++) { //Number of enemies we will spawn. "amountEnemies" None change
        // Waits a random time in yieldTimeMin to yieldTimeMax before each spawn, spreading the
        // wave out.
        yield return new WaitForSeconds(Random.Range(yieldTimeMin, yieldTimeMax)); // This code means that it will wait a certain amount of time before spawning the next enemy
        GameObject enemy = enemyPrefabs[Random.Range(0, enemyPrefabs.Length)]; // Setting the monster's type
        Transform randomSpawn = spawnPoints[Random.Range(0, spawnPoints.Length)]; //Randomly get spawn point
        Instantiate(enemy, randomSpawn.position, Mira.rotation); // Instantiate the monster
        }
	}
	
	public void Spawn2 () { // Função para spawnar
		Debug.Log("AA12");
		
		Spawnbool = false;
		// Spawns all at once, topping up to amountEnemies minus aai; nothing spawns if aai is
		// amountEnemies or more.
		for (var i = 0; i < amountEnemies-aai; i++) { //Number of enemies we will spawn. "amountEnemies" None change
        GameObject enemy = enemyPrefabs[Random.Range(0, enemyPrefabs.Length)]; // Setting the monster's type
        Transform randomSpawn = spawnPoints[Random.Range(0, spawnPoints.Length)]; //Randomly get spawn point
        Instantiate(enemy, randomSpawn.position, Mira.rotation); // Instantiate the monster
        Debug.Log("AA1");
	       }
	}
}
