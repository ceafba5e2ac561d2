/*
 * Moves the body at a constant speed in a randomly rolled direction every frame, turning it about
 * the y axis to face its travel. Reaching an edge of the box set by minX, maxX, minY and maxY
 * rerolls the direction toward the inside, and the position is then clamped to the box. There is
 * no player tracking, damage or control flag.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class random2dmove1 : MonoBehaviour
{
    public float maxX = 6.1f;
    public float minX = -6.1f;
    public float maxY = 4.2f;
    public float minY = -4.2f;
    public float moveSpeed;
    public float tChange;
    public float randomX;
    public float randomY;
    public bool change = false;

    void Start()
    {
        // The first heading always points upward, since randomY starts in 1 to 25.
        randomX = UnityEngine.Random.Range(-48f, 48f);
        randomY = UnityEngine.Random.Range(1f, 25f);
    }

    void Update()
    {
        
        // Only the direction of (randomX, randomY) matters: (30, 10) normalizes to about (0.95,
        // 0.32) before scaling by moveSpeed.
        GetComponent<Rigidbody>().velocity = new Vector3(randomX, randomY, 0).normalized * moveSpeed;
        GetComponent<Animation>().CrossFade("Dash_001");
        transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
        transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w);

        // At a side edge the heading is rerolled with x pointing inward. The change flag then
        // holds off a top or bottom flip for one second.
        if (transform.position.x >= maxX || transform.position.x <= minX)
        {
            randomX = Mathf.Abs(UnityEngine.Random.Range(-48f, 48f)) * (transform.position.x >= maxX ? -1 : 1);
            randomY = UnityEngine.Random.Range(1f, 25f);

            if (!change)
            {
                change = true;
                StartCoroutine(chan());
            }
        }

        if (transform.position.y >= maxY || transform.position.y <= minY)
            if (!change)
            {
                // A top or bottom edge rerolls only the vertical part, pointing it inward.
                randomY = Mathf.Abs(UnityEngine.Random.Range(-25f, 25f));
                if (transform.position.y >= maxY) randomY = -randomY;
                change = true;
                StartCoroutine(chan());
            }
        // A clamped position lies exactly on the edge, which the tests above still count, so
        // rerolls repeat until the body moves back inside.
        float x = Mathf.Clamp(transform.position.x, minX, maxX);

        transform.position = new Vector3(x, transform.position.y, transform.position.z);

        float y = Mathf.Clamp(transform.position.y, minY, maxY);

        transform.position = new Vector3(transform.position.x, y, transform.position.z);
    }

    IEnumerator chan()
    {
        yield return new WaitForSeconds(1);
        change = false;
    }
   
}
