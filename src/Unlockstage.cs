/*
 * Reads saved chapter progress from PlayerPrefs and, for chapter buttons 2 through 6, makes each
 * button clickable and blanks its unlock text once the chapter before it reaches its threshold.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Unlockstage : MonoBehaviour
{
    public int[] chapters;

    public int[] valuetocomplete;

    public GameObject[] chaptersobj;

    public Text[] texttounlock;

    public void Start()
    {
        // Keys are "ChaptersUnlocked" joined with the index, such as "ChaptersUnlocked3", and a
        // missing key reads as 0; index 0 is skipped, and chapters must be at least as long as
        // chaptersobj.
        for (int i = 1; i < this.chaptersobj.Length; i++)
        {
            this.chapters[i] = PlayerPrefs.GetInt(RuntimeServices.op_Addition("ChaptersUnlocked", i));
        }

        // Each check gates button n+1 on chapter n with >=; for example, chapters[1] = 5 with
        // valuetocomplete[1] = 5 unlocks button 2. The locked branch leaves the text untouched,
        // and every array is indexed up to 6.
        if (this.chapters[1] >= this.valuetocomplete[1])
        {
            this.chaptersobj[2].GetComponent<Button>().interactable = true;
            this.texttounlock[2].text = " ";
        }
        else
        {
            this.chaptersobj[2].GetComponent<Button>().interactable = false;
        }

        if (this.chapters[2] >= this.valuetocomplete[2])
        {
            this.chaptersobj[3].GetComponent<Button>().interactable = true;
            this.texttounlock[3].text = " ";
        }
        else
        {
            this.chaptersobj[3].GetComponent<Button>().interactable = false;
        }

        if (this.chapters[3] >= this.valuetocomplete[3])
        {
            this.chaptersobj[4].GetComponent<Button>().interactable = true;
            this.texttounlock[4].text = " ";
        }
        else
        {
            this.chaptersobj[4].GetComponent<Button>().interactable = false;
        }

        if (this.chapters[4] >= this.valuetocomplete[4])
        {
            this.chaptersobj[5].GetComponent<Button>().interactable = true;
            this.texttounlock[5].text = " ";
        }
        else
        {
            this.chaptersobj[5].GetComponent<Button>().interactable = false;
        }
        
        if (this.chapters[5] >= this.valuetocomplete[5])
        {
            this.chaptersobj[6].GetComponent<Button>().interactable = true;
            this.texttounlock[6].text = " ";
        }
        else
        {
            this.chaptersobj[6].GetComponent<Button>().interactable = false;
        }
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
