/*
 * Holds a stagelevel value set in the inspector; its methods do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class defineStage : MonoBehaviour
{
    public int stagelevel;

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
