/*
 * When enabled, replays the FadeBlackBg animation from its start with its FadeBlackBg float set to
 * 1, then sets func on the LineEffectUI of the EspecialUIEnemy object.
 */
using System;
using UnityEngine;

[Serializable]
public class LineEffectKiblast : MonoBehaviour
{
    public GameObject especialui;

    public GameObject FadeBlackBg;

    public void Start()
    {
        this.FadeBlackBg = GameObject.Find("FadeBlackBg");
        this.FadeBlackBg.GetComponent<Animator>().Play("FadeBlackBg", -1, 0f);
        this.FadeBlackBg.GetComponent<Animator>().SetFloat("FadeBlackBg", 1f);
        this.especialui = GameObject.Find("EspecialUIEnemy");
        this.especialui.GetComponent<LineEffectUI>().func = true;
    }

    public void Main()
    {
    }
}
