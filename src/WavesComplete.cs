/*
 * When move is set, shows "Wave N Complete" using the saved "Wave" number. It restarts WaveAnim
 * and calls Spawn2 on the SpawnMagicPot component of spawnPot. It then clears move so this happens
 * once per request.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
[System.Serializable]
public class WavesComplete : MonoBehaviour {

    public int waves;
    public Text wavesdiplay;
    public GameObject waveobj;
    public bool move;
    public Animator anim;


    public GameObject spawnPot;

    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update () {
        if (move == false)
        {
            
        }
        if (move == true)
        {
            waves = PlayerPrefs.GetInt("Wave");

            wavesdiplay.text = "Wave " + waves.ToString("0") + " Complete";
            anim.Play("WaveAnim", -1, 0);
            anim.SetFloat("WaveAnim", 1f);

            spawnPot.GetComponent<SpawnMagicPot>().Spawn2();
            move = false;
        }

	}
    }
