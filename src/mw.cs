/*
 * Fires the Kiblast prefab from set points. Laucher launches max shots from target in order, one
 * every tim seconds. Three seconds after start, AssaultRain begins dropping assaults more shots at
 * random airtarget points, and the two coroutines then run side by side.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class mw : MonoBehaviour
{
    public float kiblastvelocity;

    public GameObject Kiblast;

    public float tim;

    public GameObject[] target;

    public int max;

    public GameObject[] airtarget;

    public int assaults;

    public mw()
    {
        // Laucher indexes target by shot number, so max must not exceed target's length; three
        // slots are made here.
        this.target = new GameObject[3];
    }

    public IEnumerator Start()
    {
        this.StartCoroutine(this.Laucher());
        yield return new WaitForSeconds(3);
        this.StartCoroutine(this.AssaultRain());
    }

    public void Update()
    {
    }

    public IEnumerator Laucher()
    {
        int i = 0;
        while (i < this.max)
        {
            yield return new WaitForSeconds(this.tim);
            GameObject kb = UnityEngine.Object.Instantiate(this.Kiblast, this.target[i].transform.position, this.target[i].transform.rotation);
            // Launched shots fly along each target's forward axis at kiblastvelocity, which
            // requires a Rigidbody on Kiblast. AssaultRain sets no velocity on its shots.
            kb.GetComponent<Rigidbody>().velocity = this.target[i].transform.forward * this.kiblastvelocity;
            i++;
        }
        yield break;
    }

    public IEnumerator AssaultRain()
    {
        int i = 0;
        while (i < this.assaults)
        {
            yield return new WaitForSeconds(this.tim);
            GameObject airpoint = this.airtarget[UnityEngine.Random.Range(0, this.airtarget.Length)];
            UnityEngine.Object.Instantiate(this.Kiblast, airpoint.transform.position, airpoint.transform.rotation);
            i++;
        }
        yield break;
    }

    public void Main()
    {
    }
}
