/*
 * Runs wave spawning. Awake caches eight spawn points and zeroes the saved kill count; Start
 * launches the first Spawn2 and takes the wave limit from index 1 of the Waves component's
 * wavestoboss. FixedUpdate refreshes the live Enemy list. Update uses that list to start the next
 * wave once few enough enemies remain: it spawns enemies, signals WavesComplete and, four seconds
 * later, raises the saved Wave number.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class spawnenemybossduplo : MonoBehaviour
{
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

    public GameObject[] targetboss;

    public int[] wavestoboss;

    public GameObject[] boss;

    public void Start()
    {
        this.StartCoroutine(this.Spawn2());
        this.waves = 1;
        PlayerPrefs.SetInt("Wave", this.waves);
        this.maxwaves = this.waveobj.GetComponent<Waves>().wavestoboss[1];
    }

    public void Awake()
    {
        int i = 0;
        // Looks up objects named SpawnPoint0 to SpawnPoint7, so spawnPoints needs eight slots, and
        // each object must exist for .transform to be read.
        while (i < 8)
        {
            this.spawnPoints[i] = GameObject.Find(RuntimeServices.op_Addition("SpawnPoint", i)).transform;
            i++;
        }

        PlayerPrefs.SetInt("inimigosmortos", 0);
    }

    public void FixedUpdate()
    {
        this.inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
        this.enemies = GameObject.FindGameObjectsWithTag("Enemy");
    }

    public void Update()
    {
        // A new wave is allowed only while waves + 1 fits within maxwaves; for example, with
        // maxwaves 5, waves reaches 5 and then stops. Waveaction adds one four seconds after each
        // trigger.
        if (this.waves + 1 <= this.maxwaves)
        {
            int count = 0;
            // When enemies is empty the loop does not run and count stays 0, which passes the count <=
            // aai check for the next wave.
            while (count < this.enemies.Length)
            {
                this.ac2 = count + 1;
                // With aai at 0 or more, the first iteration always passes, so any frame with at
                // least one enemy sets Spawnbool2; it is cleared only when a wave starts.
                if (count <= this.aai)
                {
                    this.Spawnbool2 = true;
                }

                count++;
            }

            // After the loop, count equals the live enemy count, so a new wave starts only once at
            // most aai enemies remain and the previous Spawn2 has finished (spawnfunc).
            if (this.spawnfunc && this.Spawnbool2 && count <= this.aai)
            {
                // Spawn2 clears spawnfunc before its first wait, so later frames cannot start
                // another wave during its five-second delay.
                this.StartCoroutine(this.Spawn2());
                this.Spawnbool2 = false;
                Debug.Log("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");
                this.StartCoroutine(this.Waveaction());
                this.CompleteWave();
            }
        }
    }

    public IEnumerator Spawn()
    {
        this.Spawnbool = false;
        int s = 0;
        while (s < this.amountEnemies)
        {
            // Each spawn waits a random time between yieldTimeMin and yieldTimeMax, spreading
            // amountEnemies spawns over time.
            yield return new WaitForSeconds(UnityEngine.Random.Range(this.yieldTimeMin, this.yieldTimeMax));
            GameObject enemyPrefab = this.enemyPrefabs[UnityEngine.Random.Range(0, this.enemyPrefabs.Length)];
            Transform spawnPoint = this.spawnPoints[UnityEngine.Random.Range(0, this.spawnPoints.Length)];
            UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, this.Mira.rotation);
            s++;
        }
    }

    public IEnumerator Spawn2()
    {
        this.spawnfunc = false;
        Debug.Log("AA12");
        this.Spawnbool = false;
        yield return new WaitForSeconds(5);
        int i;
        // Spawns amountEnemies minus aai enemies in one frame after the delay, each a random
        // prefab at a random spawn point facing Mira's rotation; for example, 20 with aai 2 gives
        // 18.
        for (i = 0; i < this.amountEnemies - this.aai; i++)
        {
            GameObject enemyPrefab = this.enemyPrefabs[UnityEngine.Random.Range(0, this.enemyPrefabs.Length)];
            Transform spawnPoint = this.spawnPoints[UnityEngine.Random.Range(0, this.spawnPoints.Length)];
            UnityEngine.Object.Instantiate(enemyPrefab, spawnPoint.position, this.Mira.rotation);
            Debug.Log("AA1");
        }
        for (i = 0; i < this.boss.Length - this.aai; i++)
        {
            // Bosses appear only on waves equal to wavestoboss[0] or wavestoboss[1], with boss i
            // placed at targetboss i.
            if (this.waves == this.wavestoboss[0] || this.waves == this.wavestoboss[1])
            {
                UnityEngine.Object.Instantiate(this.boss[i], this.targetboss[i].transform.position, this.targetboss[i].transform.rotation);
            }
        }
        this.spawnfunc = true;
    }

    public void CompleteWave()
    {
        this.WaveCompleteObj.GetComponent<WavesComplete>().move = true;
    }

    public IEnumerator Waveaction()
    {
        yield return new WaitForSeconds(4);
        this.waveobj.GetComponent<Waves>().move = true;
        this.waves++;
        PlayerPrefs.SetInt("Wave", this.waves);
        yield break;
    }

    public void Main()
    {
    }
}
