/*
 * Keeps a field of "Enemy"-tagged objects stocked and counts waves. Awake binds eight named spawn
 * points and resets the stored kill count, and Start sets the wave to 1 and saves it under "Wave".
 * Update starts the delayed Spawn coroutine when the field empties. When the count falls to aai or
 * below, it calls Spawn2 and then Waveaction. Only that second path advances the wave number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 219, 414, 3021

[System.Serializable]
public class spawnenemy2 : UnityEngine.MonoBehaviour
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

	public int aai;

	public bool Spawnbool;

	public bool Spawnbool2;

	public UnityEngine.GameObject waveobj;

	/// <summary>
	/// Current wave, starting at 1 and written to PlayerPrefs "Wave" on every change.
	/// </summary>
	public int waves;

	public virtual void Start()
	{
		waves = 1;
		UnityEngine.PlayerPrefs.SetInt("Wave", waves);
	}

	public virtual void Awake()
	{
		for (int a = 0; a < 8; a++)
		{
			// Throws unless spawnPoints has at least 8 slots and SpawnPoint0 to SpawnPoint7 exist.
			spawnPoints[a] = UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("SpawnPoint", a)).transform;
		}
		UnityEngine.PlayerPrefs.SetInt("inimigosmortos", 0);
	}

	public virtual void FixedUpdate()
	{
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
		// Spawnbool is latched by an earlier frame with enemies, so this runs once as the list
		// goes from nonempty to empty.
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
		// b now equals the enemy count; e.g. with aai 2 the refill runs on the frame the count
		// drops to 2.
		if (Spawnbool2 == true && b <= aai)
		{
			Spawn2();
			// Counting the new enemies right away keeps the refill from firing again on the next
			// frame.
			enemies = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
			Spawnbool2 = false;
			UnityEngine.Debug.Log("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");
			Waveaction();
		}
	}

	public virtual System.Collections.IEnumerator Spawn()
	{
		Spawnbool = false;
		// Spawned one at a time, each after a random wait between yieldTimeMin and yieldTimeMax
		// seconds.
		for (int a = 0; a < amountEnemies; a++)
		{
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(yieldTimeMin, yieldTimeMax));
			var enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(enemyPrefabs))];
			var spawnPoint = spawnPoints[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(spawnPoints))];
			UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);
		}
	}

	public virtual void Spawn2()
	{
		UnityEngine.Debug.Log("AA12");
		Spawnbool = false;
		// Tops up assuming aai enemies remain; e.g. 20 - 2 gives 18 new enemies.
		for (int a = 0; a < amountEnemies - aai; a++)
		{
			var enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(enemyPrefabs))];
			var spawnPoint = spawnPoints[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(spawnPoints))];
			UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);
			UnityEngine.Debug.Log("AA1");
		}
	}

	public virtual void Waveaction()
	{
		// Throws if waveobj has no Waves component.
		waveobj.GetComponent<Waves>().move = true;
		waves++;
		UnityEngine.PlayerPrefs.SetInt("Wave", waves);
	}

	public virtual void Main()
	{
	}
}
