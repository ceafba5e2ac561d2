/*
 * Drives one enemy each frame: it pins the body to z = 0, counts kills in PlayerPrefs, drops an
 * item and destroys itself once vida reaches zero, and refills an armour counter to 3 after a
 * cooldown. While controll is true, distance picks the mode. Beyond maxdist the body wanders
 * inside a fixed box; otherwise it heads for the player and starts one of two attack coroutines.
 * Those coroutines set and clear the attack and attack2 locks and reroll atktype to pick the next
 * attack. OnTriggerEnter turns player hits into armour loss, or into Hit coroutines that take vida
 * and suspend control.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class random2dmove : MonoBehaviour
{
    public bool controll = false;
    public int vida;
    public Vector3 pos;
    public Vector3 destinationPosition = new Vector3(0, 0, 0);
    public GameObject player;
    public float dist;
    public float maxdist;
    public float mindist;
    public float mindist2;
    public int moveSpeed;
    public bool ac = false;
    public float distY;
    public float distX;
    /// <summary>
    /// Locks: attack is held by ataque, and attack2 by ataqueimpacto or ataqueimpacto2. While
    /// either is true, no new attack starts.
    /// </summary>
    public bool attack;
    public bool attack2;
    public float timtoattack;
    public float timtoattack2;
    public GameObject atk;
    public GameObject atkmax;
    public GameObject atkmax2;
    public GameObject target;
    public Vector3 vel;
    public int inimigosmortos;
    public GameObject[] Itemobj;
    public int rand;

    public bool superarmadura = false;
    public bool superAreact = false;
    public int superarmaduraVida;
    /// <summary>
    /// Seconds left before the armour counter is refilled. With reativararmaduracooldown at 0 it
    /// stays at 0, which neither counts down nor triggers the refill.
    /// </summary>
    public float reativararmadura = 0;
    public float reativararmaduracooldown;

    /// <summary>
    /// Selects the next attack: 1 for ataque, 2 for ataqueimpacto. The attack coroutines reroll it
    /// to 1 or 2. Any other value set in the inspector means neither attack starts while the player
    /// is within maxdist.
    /// </summary>
    public int atktype;

    public float maxX = 6.1f;
    public float minX = -6.1f;
    public float maxY = 4.2f;
    public float minY = -4.2f;
    public float tChange;
    public float randomX;
    public float randomY;
    public bool change = false;
    public bool chacerStyle = false;

    public GameObject frontray;
    public float raysize;
    public GameObject lrobj;

    void Start()
    {
        randomX = UnityEngine.Random.Range(-48f, 48f);
        randomY = UnityEngine.Random.Range(1f, 25f);
        // Higher layers take priority in the legacy Animation component, so the attack clips on
        // layers 2 and 3 override the Dash_001 movement loop while they play.
        GetComponent<Animation>()["Dash_001"].layer = 1;
        GetComponent<Animation>()["Dash_005"].layer = 2;
        GetComponent<Animation>()["Dash_008"].layer = 3;
        GetComponent<Animation>()["Dash_011"].layer = 3;
        GetComponent<Animation>()["Dash_012"].layer = 3;

        player = GameObject.FindGameObjectWithTag("Player");
        // The drop is chosen once here, in 0 to Itemobj.Length - 1. Itemobj needs at least one
        // entry because the death branch indexes it.
        rand = UnityEngine.Random.Range(0, Itemobj.Length);
    }

    void Update()
    {
        
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

        // The kill count is read from PlayerPrefs every frame, so kills added by other enemies in
        // between are kept when this one adds its own.
        inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
        if (vida <= 0)
        {
            vida = 0;
            Instantiate(Itemobj[rand], target.transform.position, target.transform.rotation);
            inimigosmortos = inimigosmortos + 1;
            PlayerPrefs.SetInt("inimigosmortos", inimigosmortos);
            UnityEngine.Object.Destroy(gameObject);
        }

        // The first frame at zero or below starts the cooldown, and superAreact keeps it from
        // restarting each frame. A negative count, such as 2 - 3 = -1 after a PlayerEspecial hit,
        // is clamped back to 0.
        if (superarmaduraVida <= 0)
        {
            if (!superAreact) reativararmadura = reativararmaduracooldown;
            superAreact = true;
            superarmaduraVida = 0;
        }

        if (superarmaduraVida == 0) superarmadura = false;
        if (superarmaduraVida > 0) superarmadura = true;

        if (reativararmadura > 0) reativararmadura -= Time.deltaTime;
        // Only a drop below zero restores the armour to 3. When the player is within twice mindist
        // (mindist 1.5 gives 3 units) and no attack runs, the enemy also answers with the heavy
        // area attack.
        if (reativararmadura < 0)
        {
            reativararmadura = 0;
            superarmaduraVida = 3;
            superAreact = false;
            if (dist < mindist * 2 && !attack && !attack2) StartCoroutine(ataqueimpacto2());
        }


        if(player) destinationPosition = player.transform.position;
        
        pos = transform.position;
        if (player) dist = Vector2.Distance(pos, (player.transform.position));
        distY = Mathf.Abs(destinationPosition.y - transform.position.y);
        distX = Mathf.Abs(destinationPosition.x - transform.position.x);
        vel = GetComponent<Rigidbody>().velocity;

        if (dist > maxdist) chacerStyle = true;
        else chacerStyle = false;

        if (chacerStyle && controll == true)
        {
            // Normalizing makes the speed independent of the rolled numbers. For example, (30, 10)
            // becomes about (0.95, 0.32), and with moveSpeed 4 the velocity is about (3.8, 1.3).
            GetComponent<Rigidbody>().velocity = new Vector3(randomX, randomY, 0).normalized * moveSpeed;
            GetComponent<Animation>().CrossFade("Dash_001");
            transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
            transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
            transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w);

            // At a side edge a new heading is rolled with its x pointing back inward, each frame
            // the enemy is on the edge. The change flag then blocks a top, bottom or ground flip
            // for one second.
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
                    // At a top or bottom edge the vertical direction is rerolled in -25 to 25 and
                    // pointed inward. Only y changes here, so horizontal travel continues.
                    randomY = Mathf.Abs(UnityEngine.Random.Range(-25f, 25f));
                    if (transform.position.y >= maxY) randomY = -randomY;
                    change = true;
                    StartCoroutine(chan());
                }
            // Clamping puts the body exactly on maxX, minX, maxY or minY. The >= and <= tests
            // above still count that as an edge, so rerolls repeat until the body moves back
            // inside.
            float x = Mathf.Clamp(transform.position.x, minX, maxX);

                transform.position = new Vector3(x, transform.position.y, transform.position.z);

            float y = Mathf.Clamp(transform.position.y, minY, maxY);

                transform.position = new Vector3(transform.position.x, y, transform.position.z);
        }

        if (!chacerStyle && controll == true)
        {
            if (dist > maxdist) GetComponent<Rigidbody>().velocity = Vector3.zero;


            // Chases only when the player is between mindist and maxdist and not at exactly the
            // same height. Outside this band the block leaves the velocity as it was.
            if (distY > 0 && distY < maxdist && dist > mindist && dist < maxdist)
            {
                GetComponent<Animation>().CrossFade("Dash_001");
                GetComponent<Animation>()["Dash_001"].speed = 2;
                GetComponent<Rigidbody>().velocity = (new Vector3(destinationPosition.x, destinationPosition.y,destinationPosition.z) - transform.position).normalized * moveSpeed;
                GetComponent<Animation>().CrossFade("Dash_001");
                // The body turns to face only when the horizontal gap exceeds 1 unit. Nearer than
                // that, it keeps its earlier facing.
                if (distX > 1)
                {
                    transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
                    transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
                    transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w);
                }
            }

            if (atktype == 1 && distX < mindist2 && distY <= 2)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, GetComponent<Rigidbody>().velocity.z);
                // atktype is rerolled as soon as ataque starts, so this freeze applies only while
                // the new roll is still 1.
                if (attack == true && attack2 == false)
                {
                    GetComponent<Animation>().Stop("Dash_001");
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                }

                if (attack == false && attack2 == false) StartCoroutine(ataque());
            }

            if (atktype == 2 && dist < mindist)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, GetComponent<Rigidbody>().velocity.z);
                if (attack2 == true && attack == false)
                {
                    GetComponent<Animation>().Stop("Dash_001");
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                }

                if (attack2 == false && attack == false) StartCoroutine(ataqueimpacto());
            }
        }
    }

    IEnumerator chan()
    {
        yield return new WaitForSeconds(1);
        change = false;
    }

    void OnCollisionEnter(Collision col)
    {
        // Bouncing off ground rerolls the heading upward, with x flipped at most once a second.
        if (col.gameObject.tag == "Ground")
        {
            randomX = UnityEngine.Random.Range(-48f, 48f);
            randomY = UnityEngine.Random.Range(1f, 25f);

            if (!change)
            {
                randomX = -randomX;
                change = true;
                StartCoroutine(chan());
            }
        }
    }


    void OnTriggerEnter(Collider coli)
    {

        if (coli.gameObject.tag == "PlayerAtk")
        {

            if (superarmadura == false)
            {
                controll = false;
                StartCoroutine(Hit());
            }

            if (superarmadura == true) superarmaduraVida = superarmaduraVida - 1;
        }

        if (coli.gameObject.tag == "PlayerAtkMax")
        {
            controll = false;
            StartCoroutine(Hit());
            StartCoroutine(Hit());
        }

        // With armour up, this hit takes 3 from the counter instead of vida, which empties a full
        // counter of 3 at once.
        if (coli.gameObject.tag == "PlayerEspecial")
        {
            if (superarmadura == false)
            {
                controll = false;
                StartCoroutine(Hit());
                StartCoroutine(Hit());
                StartCoroutine(Hit());
            }

            if (superarmadura == true) superarmaduraVida = superarmaduraVida - 3;
        }
    }

    /// <summary>
    /// The lock lasts 0.5 + timtoattack seconds, so with timtoattack 1 no new attack starts for 1.5
    /// seconds. The int upper bound is excluded, so atktype becomes 1 or 2. The atk prefab appears
    /// at target's pose.
    /// </summary>
    IEnumerator ataque()
    {
        GetComponent<Animation>().CrossFade("Dash_005");
        atktype = UnityEngine.Random.Range(1, 3);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        attack = true;
        yield return new WaitForSeconds(.5f);
        Instantiate(atk, target.transform.position, target.transform.rotation);
        yield return new WaitForSeconds(timtoattack);
        attack = false;
    }

    IEnumerator ataqueimpacto()
    {
        GetComponent<Animation>().CrossFade("Dash_011");
        atktype = UnityEngine.Random.Range(1, 3);
        attack2 = true;
        yield return new WaitForSeconds(.5f);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        Instantiate(atkmax, target.transform.position, target.transform.rotation);
        yield return new WaitForSeconds(timtoattack2);
        attack2 = false;
    }

    /// <summary>
    /// Started only by the armour refill. It leaves atktype as it is and spawns atkmax2 at the
    /// body's own position with target's rotation.
    /// </summary>
    IEnumerator ataqueimpacto2()
    {
        GetComponent<Animation>().CrossFade("Dash_012");
        attack2 = true;
        yield return new WaitForSeconds(.5f);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        Instantiate(atkmax2, transform.position, target.transform.rotation);
        yield return new WaitForSeconds(timtoattack2);
        attack2 = false;
    }

    /// <summary>
    /// vida drops as soon as StartCoroutine is called, since a coroutine runs up to its first yield
    /// at once. Each Hit restores control on its own 3-second timer, so an earlier one can end the
    /// stun sooner after a later hit.
    /// </summary>
    IEnumerator Hit()
    {
        vida = vida - 1;
        yield return new WaitForSeconds(3);
        controll = true;
    }
    IEnumerator HitEspecial()
    {
        vida = vida - 3;
        yield return new WaitForSeconds(1);
        controll = true;
    }
    void OnDestroy()
    {
        
    }
}
