/*
 * Counts wave announcements in wavestoboss instead of comparing against a wave number. On each
 * request it shows wavetext[0] and the saved wave number, and on every fifth it shows wavetext[1]
 * with a blank number. It then restarts WaveAnim and clears move.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
[System.Serializable]
public class WavesArena : MonoBehaviour {

    public int waves;
    public Text wavesdiplay;
    public GameObject waveobj;
    public GameObject[] wavetext;
    public int wavestoboss;
    public bool move;
    public Animator anim;
 

    // Use this for initialization
    void Start ()
    {

        waves = PlayerPrefs.GetInt("Wave");
    }
	
	// Update is called once per frame
	void Update () {

        // The reset happens at the start of the frame after the count reaches 5. Starting from 0,
        // the first four requests count 1 to 4 and show the number. The fifth shows wavetext[1],
        // and the next frame resets the count to 0, so the cycle repeats.
        if (wavestoboss == 5)
            wavestoboss = 0;


        if (move == false)
        {
            
        }
        if (move == true)
        {
            wavestoboss++;
            waves = PlayerPrefs.GetInt("Wave");
            if (wavestoboss != 5)
            {
                wavetext[0].active = true;
                wavetext[1].active = false;
            }

            if (wavestoboss == 5)
            {

                wavetext[1].active = true;
                wavetext[0].active = false;
            }
            
            if (wavestoboss == 5)
                wavesdiplay.text = string.Empty;
            else
                wavesdiplay.text = waves.ToString("0");


            anim.Play("WaveAnim", -1, 0);
            anim.SetFloat("WaveAnim", 1f);
            move = false;
        }

	}
    }
