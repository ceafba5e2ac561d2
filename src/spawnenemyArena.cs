/*
 * Runs an arena mode of repeating waves whose enemy and boss pools grow over time. Start launches
 * the first Spawn2 coroutine, which waits five seconds and places amountEnemies - aai enemies from
 * the first spawninwaveinimigos prefabs. Update clamps both pool sizes to their arrays. Once the
 * previous Spawn2 has finished and the tagged enemy count is at most aai, it starts the next
 * Spawn2, a Waveaction that raises the counters four seconds later, and the wave-complete signal.
 * Every fourth triggered wave adds a boss and widens both pools by one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 219, 414, 3021

[System.Serializable]
public class spawnenemyArena : UnityEngine.MonoBehaviour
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

	public int waves;

	public UnityEngine.GameObject WaveCompleteObj;

	public bool spawnfunc;

	public int maxwaves;

	public UnityEngine.GameObject targetboss;

	public int[] wavestoboss;

	public UnityEngine.GameObject[] boss;

	public int numerodeinimigos;

	public int numerodebosses;

	/// <summary>
	/// Number of leading enemyPrefabs entries eligible for random picks; clamped in Update and
	/// raised by one at each boss wave.
	/// </summary>
	public int spawninwaveinimigos;

	public int spawninwavebosses;

	/// <summary>
	/// Waves since the last boss; Waveaction adds one, and Spawn2 resets it to 0 after placing a
	/// boss.
	/// </summary>
	public int wavenewenemy;

	public virtual void Start()
	{
		StartCoroutine(Spawn2());
		waves = 1;
		UnityEngine.PlayerPrefs.SetInt("Wave", waves);
	}

	public virtual void Awake()
	{
		for (int a = 0; a < 8; a++)
		{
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
		// Recomputed every frame so the clamps below follow the current array sizes.
		numerodeinimigos = UnityScript.Lang.Extensions.get_length(enemyPrefabs);
		numerodebosses = UnityScript.Lang.Extensions.get_length(boss);
		if (spawninwaveinimigos > numerodeinimigos)
		{
			spawninwaveinimigos = numerodeinimigos;
		}
		if (spawninwavebosses > numerodebosses)
		{
			spawninwavebosses = numerodebosses;
		}
		int a = 0;
		while (a < enemies.Length)
		{
			ac2 = a + 1;
			if (a <= aai)
			{
				Spawnbool2 = true;
			}
			a++;
		}
		// spawnfunc is false while a Spawn2 runs, so a low count during its five-second wait
		// cannot queue another wave.
		if (spawnfunc && Spawnbool2 == true && a <= aai)
		{
			// StartCoroutine runs Spawn2 up to its first yield at once, so spawnfunc is already
			// false before this Update returns.
			StartCoroutine(Spawn2());
			Spawnbool2 = false;
			UnityEngine.Debug.Log("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");
			// Waveaction waits four seconds and Spawn2 five, so the counters are raised before
			// this wave's enemies appear.
			StartCoroutine(Waveaction());
			CompleteWave();
		}
	}

	public virtual System.Collections.IEnumerator Spawn()
	{
		Spawnbool = false;
		for (int a = 0; a < amountEnemies; a++)
		{
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(yieldTimeMin, yieldTimeMax));
			var enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, spawninwaveinimigos)];
			var spawnPoint = spawnPoints[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(spawnPoints))];
			UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);
		}
	}

	public virtual System.Collections.IEnumerator Spawn2()
	{
		spawnfunc = false;
		UnityEngine.Debug.Log("AA12");
		Spawnbool = false;
		yield return new UnityEngine.WaitForSeconds(5);
		for (int a = 0; a < amountEnemies - aai; a++)
		{
			// With spawninwaveinimigos at 0 the integer Range returns 0, so only the first prefab
			// is used.
			var enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, spawninwaveinimigos)];
			var spawnPoint = spawnPoints[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(spawnPoints))];
			UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);
			UnityEngine.Debug.Log("AA1");
		}
		// Example: with wavenewenemy starting at 0, the fourth triggered wave's Waveaction sets it
		// to 4 one second before this check, so that wave gets a boss at targetboss.
		if (wavenewenemy == 4)
		{
			var bossPrefab = boss[UnityEngine.Random.Range(0, spawninwavebosses)];
			UnityEngine.Object.Instantiate(bossPrefab, targetboss.transform.position, targetboss.transform.rotation);
			// These may now exceed the arrays; the next Update clamps them back.
			spawninwaveinimigos = spawninwaveinimigos + 1;
			spawninwavebosses = spawninwavebosses + 1;
			wavenewenemy = 0;
		}
		// Reopens Update's trigger only after the wave and any boss are placed.
		spawnfunc = true;
	}

	public virtual void CompleteWave()
	{
		// Set at trigger time, ahead of both the four- and five-second delays.
		WaveCompleteObj.GetComponent<WavesComplete>().move = true;
	}

	public virtual System.Collections.IEnumerator Waveaction()
	{
		yield return new UnityEngine.WaitForSeconds(4);
		waveobj.GetComponent<WavesArena>().move = true;
		waves++;
		wavenewenemy++;
		// Saved after the increment, so "Wave" holds the new number.
		UnityEngine.PlayerPrefs.SetInt("Wave", waves);
	}

	public virtual void Main()
	{
	}
}
