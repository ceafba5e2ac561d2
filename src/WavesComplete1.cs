/*
 * Reads the saved "Wave" number every frame. When it matches either entry of wavestoboss and move
 * is set, it plays WaveAnim and spawns boss[0] at target's position and rotation, then clears
 * move.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class WavesComplete1 : MonoBehaviour {

    public int waves;
    public int[] wavestoboss;
    public Text wavesdiplay;
    public GameObject waveobj;
    public bool move;
    public Animator anim;

    public GameObject target;
    public GameObject[] boss;

    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update () {

        waves = PlayerPrefs.GetInt("Wave");

        if (move == false)
        {
            
        }
        // On a non-boss wave, move is left set, so the spawn fires as soon as a boss wave arrives.
        if (waves == wavestoboss[0] || waves == wavestoboss[1])
        {
            if (move == true)
            {
                anim.Play("WaveAnim", -1, 0);
                anim.SetFloat("WaveAnim", 1f);
                Instantiate(boss[0], target.transform.position, target.transform.rotation);

                move = false;
            }
        }

    }
    }
