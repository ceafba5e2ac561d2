/*
 * Keeps the camera on a player found by its "Player" tag. It snaps to the player's x and eases y
 * toward the player's y minus zzz only when far away. It clamps x and y into the limit fields and
 * forces z to zz.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[System.Serializable]
public class cameralimits : MonoBehaviour {
    public float xleftLimit;
    public float xrightLimit;
    public float yleftLimit;
    public float yrightLimit;

    public float zz;
    public float zzz;

    public Transform player;
    public float distancia;
    public int find;
    void Start()
    {
        find = 0;
    }
    void FixedUpdate()
    {
        // Update sets find to 1 once a player exists, so this search stops after the first
        // successful lookup.
        if (find < 1 && player == null)
        {
            GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
            if (playerObject != null)
                player = playerObject.transform;
        }
    }
    void Update()
    {

        if (player)
        {
            find = 1;
           



            // Measured in 3D before x is snapped, so gaps in x and z also count toward the
            // threshold of 5.
            distancia =  Vector3.Distance(transform.position, player.transform.position);
            transform.position = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);
            if (distancia > 5)
            {
                // The blend factor is Time.deltaTime, so at 60 fps about 1/60 of a gap of 6 (0.1)
                // closes this frame.
                transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, player.transform.position.y - zzz, 1 * Time.deltaTime), transform.position.z);
            }
        }

        // Runs even without a player, so the camera is always held inside the limits.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, xleftLimit, xrightLimit), Mathf.Clamp(transform.position.y, yleftLimit, yrightLimit), zz);
    }
}
