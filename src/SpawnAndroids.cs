/*
 * At start, instantiates the first two androids prefabs at the positions and rotations of the
 * matching targets, so both arrays need at least two entries.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnAndroids : MonoBehaviour
{
    public GameObject[] targets;

    public GameObject[] androids;

    public void Start()
    {
        for (int i = 0; i < 2; i++)
        {
            UnityEngine.Object.Instantiate(this.androids[i], this.targets[i].transform.position, this.targets[i].transform.rotation);
        }
    }

    public void Main()
    {
    }
}
