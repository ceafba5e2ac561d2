/*
 * Does nothing until another script sets move to true. It then reads the saved "Wave" number and
 * shows wavetext[0] for an ordinary wave, wavetext[1] for the wave in wavestoboss[0] and
 * wavetext[2] for the one in wavestoboss[1]. On boss waves the number is blanked. It then restarts
 * WaveAnim and clears move, so each request runs once. wavestoboss needs two entries and wavetext
 * needs three.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
[System.Serializable]
public class Waves : MonoBehaviour {

    public int waves;
    public Text wavesdiplay;
	public GameObject waveobj;
    public GameObject[] wavetext;
    public int[] wavestoboss;
    public bool move;
    public Animator anim;


    // Use this for initialization
    void Start ()
    {

        waves = PlayerPrefs.GetInt("Wave");
    }
	
	// Update is called once per frame
	void Update () {
        if (move == false)
        {
            
        }
        if (move == true)
        {
            waves = PlayerPrefs.GetInt("Wave");

            if (waves != wavestoboss[0])
                wavetext[0].active = true;

            if (waves != wavestoboss[1])

                wavetext[0].active = true;

            if (waves == wavestoboss[0])
            {

                wavetext[1].active = true;
                wavetext[0].active = false;
            }

            else
                wavetext[1].active = false;


            if (waves == wavestoboss[1])
            {

                wavetext[2].active = true;
                wavetext[0].active = false;
            }
            else
                wavetext[2].active = false;


            if (waves == wavestoboss[0] || waves == wavestoboss[1])
                wavesdiplay.text = string.Empty;
            else
                wavesdiplay.text = waves.ToString("0");

            anim.Play("WaveAnim", -1, 0);
            anim.SetFloat("WaveAnim", 1f);
            move = false;
        }

	}
    }
