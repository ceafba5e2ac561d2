/*
 * When move is set, writes the saved "Wave" number into the text, restarts the WaveAnim state from
 * its first frame and clears move, so the display updates once per request.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
[System.Serializable]
public class Waves1 : MonoBehaviour {

    public int waves;
    public Text wavesdiplay;
    public GameObject waveobj;
    public bool move;
    public Animator anim;


	
	// Update is called once per frame
	void Update () {
        if (move == false)
        {
            
        }
        if (move == true)
        {
            waves = PlayerPrefs.GetInt("Wave");

            wavesdiplay.text = waves.ToString("0");
            


            anim.Play("WaveAnim", -1, 0);
            anim.SetFloat("WaveAnim", 1f);
            move = false;
        }

	}
    }
