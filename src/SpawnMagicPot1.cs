/*
 * Keeps enemy waves coming: Awake binds four named spawn points and zeroes the shared kill count,
 * FixedUpdate caches the tagged enemies, and Update reads that cache to decide when to spawn. A
 * staggered wave of amountEnemies starts once the count falls to zero. An instant top-up of
 * amountEnemies - aai fires when aai or fewer enemies remain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class SpawnMagicPot1 : MonoBehaviour {
	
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
	
	public void Start () {
		
	}
	public void Awake (){
		
		// spawnPoints must hold at least four slots, filled from SpawnPointMagicPot0 through
		// SpawnPointMagicPot3.
		for(int i=0;i<4;i++){
			
			spawnPoints[i]= GameObject.Find("SpawnPointMagicPot"+i).transform;		
			
		}	
		
		PlayerPrefs.SetInt("inimigosmortos",0);
	}
	
	public void FixedUpdate()
	{
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
		// Update reads this array, so the enemy count lags by up to one physics step; a top-up
		// searches again, so the next Update counts its new spawns.
		enemies = GameObject.FindGameObjectsWithTag("Enemy"); 
	}
	
	public void Update () {
		int inimigos=0;
		for(;inimigos<enemies.Length;inimigos++)
		{
			ac=inimigos+1; 
			// Spawnbool is armed only on a frame with at least one enemy, so the wave below fires
			// when the count later drops to zero.
			if(inimigos==0){
			Spawnbool=true; }
		}
		if(Spawnbool==true && inimigos==0)
		{
			
			StartCoroutine(Spawn());
			Spawnbool=false; 
			print("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk"); 
		}
		
		
		int count=0;
		for(;count<enemies.Length;count++)
		{
			ac2=count+1; 
			if(count<=aai)
				
			{
				Spawnbool2=true; 
			}
		}
		// The loop leaves count equal to enemies.Length: with amountEnemies 20 and aai 5, having 1
		// to 5 enemies left spawns 15 at once.
		if(Spawnbool2==true && count<=aai)
		{
			
			Spawn2();
			enemies = GameObject.FindGameObjectsWithTag("Enemy"); 
			Spawnbool2=false; 
			print("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk"); 
		}
		
	}
	
	
	
	/// <summary>
	/// Spawns one enemy at a time, with a random pause between yieldTimeMin and yieldTimeMax after
	/// each.
	/// </summary>
	public IEnumerator Spawn ()
	{
			Spawnbool=false; 
			 for(var i=0; i<amountEnemies; i++)
    		 {
		 	var enemyPrefab = enemyPrefabs[Random.Range(0, enemyPrefabs.Length)];
		     var spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
			
			Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);

         	yield return new WaitForSeconds(Random.Range(yieldTimeMin, yieldTimeMax));
			}	
	}
	
	
	public void Spawn2 ()
	{
		print("AA12"); 
			// Clearing Spawnbool means the staggered wave needs another frame with enemies to
			// re-arm.
			Spawnbool=false; 
			 for(var i=0; i<(amountEnemies-aai); i++)
    		 {
		 	var enemyPrefab = enemyPrefabs[Random.Range(0, enemyPrefabs.Length)];
		     var spawnPoint =spawnPoints[Random.Range(0, spawnPoints.Length)];
			

			Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);
			print("AA1"); 

			}	
	}
	
}
