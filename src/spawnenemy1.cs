/*
 * Keeps a field of "Enemy"-tagged objects stocked from eight scene spawn points. FixedUpdate
 * refreshes the enemy list, and Update compares its length with two thresholds. A field that
 * empties after enemies existed starts the Spawn coroutine, which releases amountEnemies one by
 * one after random delays. A count at or below aai calls Spawn2, which places amountEnemies - aai
 * at once. Each spawned enemy gets a random prefab, a random spawn point and Mira's rotation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 219, 414, 3021

[System.Serializable]
public class spawnenemy1 : UnityEngine.MonoBehaviour
{
	public int GameMode;

	public UnityEngine.Transform[] spawnPoints;

	public UnityEngine.GameObject[] enemyPrefabs;

	public UnityEngine.GameObject[] enemyPrefabs2;

	public int amountEnemies = 20;

	public float yieldTimeMin;

	public float yieldTimeMax;

	public int inimigosmortos;

	public UnityEngine.Transform Mira;

	public UnityEngine.GameObject[] enemies;

	public int ac;

	public int ac2;

	/// <summary>
	/// Low-water mark: once the count drops to this or below, Spawn2 tops the field back up toward
	/// amountEnemies.
	/// </summary>
	public int aai;

	public bool Spawnbool;

	public bool Spawnbool2;

	public virtual void Start()
	{
	}

	public virtual void Awake()
	{
		// Throws unless spawnPoints has at least 8 slots and objects named SpawnPoint0 to
		// SpawnPoint7 exist in the scene.
		for (int a = 0; a < 8; a++)
		{
			spawnPoints[a] = UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("SpawnPoint", a)).transform;
		}
		UnityEngine.PlayerPrefs.SetInt("inimigosmortos", 0);
	}

	public virtual void FixedUpdate()
	{
		// Enemies are searched by tag once per physics step, so Update may see a list up to one
		// step old; a wave trigger searches again, so the next Update counts the new wave.
		inimigosmortos = UnityEngine.PlayerPrefs.GetInt("inimigosmortos");
		enemies = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
	}

	public virtual void Update()
	{
		int a = 0;
		while (a < enemies.Length)
		{
			ac = a + 1;
			if (a == 0)
			{
				Spawnbool = true;
			}
			a++;
		}
		// After the loop a equals enemies.Length, and Spawnbool was latched true by an earlier
		// frame with enemies, so this fires when the list first goes from nonempty to empty.
		if (Spawnbool == true && a == 0)
		{
			StartCoroutine(Spawn());
			Spawnbool = false;
			UnityEngine.Debug.Log("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");
		}
		int b = 0;
		while (b < enemies.Length)
		{
			ac2 = b + 1;
			if (b <= aai)
			{
				Spawnbool2 = true;
			}
			b++;
		}
		// Example: with amountEnemies 20 and aai 3, the frame the count falls to 3 calls Spawn2,
		// which adds 17.
		if (Spawnbool2 == true && b <= aai)
		{
			Spawn2();
			enemies = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
			Spawnbool2 = false;
			UnityEngine.Debug.Log("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");
		}
	}

	public virtual System.Collections.IEnumerator Spawn()
	{
		Spawnbool = false;
		for (int a = 0; a < amountEnemies; a++)
		{
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(yieldTimeMin, yieldTimeMax));
			// The integer Range excludes its upper bound, so every index is valid, but an empty
			// prefab array throws.
			var enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(enemyPrefabs))];
			var spawnPoint = spawnPoints[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(spawnPoints))];
			UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);
		}
	}

	public virtual void Spawn2()
	{
		UnityEngine.Debug.Log("AA12");
		Spawnbool = false;
		// When aai is at least amountEnemies the loop runs zero times.
		for (int a = 0; a < amountEnemies - aai; a++)
		{
			var enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(enemyPrefabs))];
			var spawnPoint = spawnPoints[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(spawnPoints))];
			UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);
			UnityEngine.Debug.Log("AA1");
		}
	}

	public virtual void Main()
	{
	}
}
