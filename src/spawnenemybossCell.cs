/*
 * Runs a fixed number of waves that lead to boss encounters. Start launches the first Spawn2 and
 * reads maxwaves from the Waves component on waveobj. While waves + 1 is at most maxwaves, Update
 * starts a new wave once the previous Spawn2 has finished and the tagged enemy count is at most
 * aai. Each Spawn2 waits five seconds and places amountEnemies - aai enemies. It also spawns
 * bosses when waves matches one of the first two entries of wavestoboss. Waveaction raises waves
 * four seconds after a trigger, so those checks see the new number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 219, 414, 3021

[System.Serializable]
public class spawnenemybossCell : UnityEngine.MonoBehaviour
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

	/// <summary>
	/// Spawn anchors matched to boss by index; the second boss wave uses index 2, so both arrays
	/// need at least three entries.
	/// </summary>
	public UnityEngine.GameObject[] targetboss;

	public int[] wavestoboss;

	public UnityEngine.GameObject[] boss;

	public virtual void Start()
	{
		StartCoroutine(Spawn2());
		waves = 1;
		UnityEngine.PlayerPrefs.SetInt("Wave", waves);
		// Read from the Waves component's own wavestoboss, not from this class's field; the two
		// can differ.
		maxwaves = waveobj.GetComponent<Waves>().wavestoboss[1];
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
		// Example: maxwaves 6 allows triggers while waves is 5 or less; the trigger at wave 5
		// raises it to 6, and no further wave starts.
		if (waves + 1 <= maxwaves)
		{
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
			// spawnfunc stays false from the start of a Spawn2 until its end, which blocks a
			// second trigger during the five-second wait.
			if (spawnfunc && Spawnbool2 == true && a <= aai)
			{
				StartCoroutine(Spawn2());
				Spawnbool2 = false;
				UnityEngine.Debug.Log("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");
				StartCoroutine(Waveaction());
				CompleteWave();
			}
		}
	}

	public virtual System.Collections.IEnumerator Spawn()
	{
		Spawnbool = false;
		for (int a = 0; a < amountEnemies; a++)
		{
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(yieldTimeMin, yieldTimeMax));
			var enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(enemyPrefabs))];
			var spawnPoint = spawnPoints[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(spawnPoints))];
			UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);
		}
	}

	public virtual System.Collections.IEnumerator Spawn2()
	{
		spawnfunc = false;
		UnityEngine.Debug.Log("AA12");
		Spawnbool = false;
		// The Spawn2 started in Start resumes here after Start has already set waves to 1.
		yield return new UnityEngine.WaitForSeconds(5);
		for (int a = 0; a < amountEnemies - aai; a++)
		{
			var enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(enemyPrefabs))];
			var spawnPoint = spawnPoints[UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(spawnPoints))];
			UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, Mira.rotation);
			UnityEngine.Debug.Log("AA1");
		}
		// Checked five seconds after the trigger, one second after Waveaction has raised waves.
		if (waves == wavestoboss[0])
		{
			// Spawns boss[d] at targetboss[d] for d below boss.Length - 1 - aai; e.g. three bosses
			// with aai 0 give indices 0 and 1.
			for (int d = 0; d < UnityScript.Lang.Extensions.get_length(boss) - 1 - aai; d++)
			{
				UnityEngine.Object.Instantiate(boss[d], targetboss[d].transform.position, targetboss[d].transform.rotation);
			}
		}
		if (waves == wavestoboss[1])
		{
			// Always index 2, independent of aai; if this wavestoboss[1] equals maxwaves, the last
			// triggered wave brings this boss.
			UnityEngine.Object.Instantiate(boss[2], targetboss[2].transform.position, targetboss[2].transform.rotation);
		}
		// Reopens Update's trigger once regular enemies and bosses are placed.
		spawnfunc = true;
	}

	public virtual void CompleteWave()
	{
		WaveCompleteObj.GetComponent<WavesComplete>().move = true;
	}

	public virtual System.Collections.IEnumerator Waveaction()
	{
		yield return new UnityEngine.WaitForSeconds(4);
		// Throws if waveobj has no Waves component.
		waveobj.GetComponent<Waves>().move = true;
		waves++;
		UnityEngine.PlayerPrefs.SetInt("Wave", waves);
	}

	public virtual void Main()
	{
	}
}
