/*
 * release flips apertado and fires the Animator trigger for the new state: "Pressed" when it
 * becomes set, "Normal" when cleared, so successive calls alternate.
 */
using System;
using UnityEngine;

[Serializable]
public class releasebooton : MonoBehaviour
{
    public bool apertado;

    public void Start()
    {
    }

    public void release()
    {
        this.apertado = !this.apertado;
        if (!this.apertado)
        {
            this.gameObject.GetComponent<Animator>().SetTrigger("Normal");
        }
        if (this.apertado)
        {
            this.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
        }
    }

    public void Main()
    {
    }
}
