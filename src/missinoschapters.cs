/*
 * Loads saved chapter progress once, then each frame shows only the unlock label and progress
 * counter for the chapter picked by the controller's asas component.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class missinoschapters : MonoBehaviour
{
    public GameObject chapeterscontroller;

    public int minButtonNum;

    public Text[] texttounlock;

    public Text[] texttounlockCont;

    public int[] valuetocomplete;

    public int[] ChapterUnlock;

    public void Start()
    {
        // Indices 1 to 6 are used here and in Update, so ChapterUnlock, valuetocomplete and both
        // Text arrays need seven entries.
        for (int i = 1; i < 7; i++)
        {
            this.ChapterUnlock[i] = PlayerPrefs.GetInt(RuntimeServices.op_Addition("ChaptersUnlocked", i));
        }
    }

    public void Update()
    {
        // Shifted by one, so a controller value of 0 selects chapter 1.
        this.minButtonNum = this.chapeterscontroller.GetComponent<asas>().minButtonNum + 1;
        for (int i = 1; i < 7; i++)
        {
            if (this.minButtonNum == i)
            {
                this.texttounlock[i].gameObject.active = true;
            }
            else
            {
                this.texttounlock[i].gameObject.active = false;
            }
        }
        for (int i = 1; i < 7; i++)
        {
            if (this.minButtonNum == i)
            {
                // The counter reads progress/target, for example "2/5". The check below hides it
                // once progress reaches the target, so at exactly 2 of 2 it ends the frame hidden
                // even though it was activated here.
                if (this.ChapterUnlock[i] <= this.valuetocomplete[i])
                {
                    this.texttounlockCont[i].gameObject.active = true;
                }
                this.texttounlockCont[i].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.ChapterUnlock[i], "/"), this.valuetocomplete[i]);
            }
            else
            {
                this.texttounlockCont[i].gameObject.active = false;
            }
            if (this.ChapterUnlock[i] >= this.valuetocomplete[i])
            {
                this.texttounlockCont[i].gameObject.active = false;
            }
        }
    }

    public void Main()
    {
    }
}
