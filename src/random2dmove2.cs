/*
 * Drives one enemy each frame: it counts kills in PlayerPrefs, drops an item and destroys itself
 * once vida reaches zero, and refills an armour counter to 3 after a cooldown. While controll is
 * true, distance picks the mode. Beyond maxdist the body wanders inside a fixed box; otherwise it
 * heads for the player and starts one of two attack coroutines. Those coroutines set and clear the
 * attack and attack2 locks, reroll atktype, and show the especialui object while they run.
 * OnTriggerEnter turns player hits into armour loss or into Hit coroutines that take vida and
 * suspend control.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class random2dmove2 : MonoBehaviour
{
    public bool controll = false;
    public int vida;
    public Vector3 pos;
    public Vector3 destinationPosition = new Vector3(0, 0, 0);
    public GameObject player;
    public float dist;
    public float maxdist;
    public float mindist;
    public int moveSpeed;
    public bool ac = false;
    public float distY;
    public float distX;
    /// <summary>
    /// Locks: attack is held by ataque and attack2 by ataqueimpacto. While either is true, no new
    /// attack starts.
    /// </summary>
    public bool attack;
    public bool attack2;
    public float timtoattack;
    public float timtoattack2;
    public GameObject atk;
    public GameObject atkmax;
    public GameObject target;
    public Vector3 vel;
    public int inimigosmortos;
    public GameObject[] Itemobj;
    public int rand;
    public GameObject especialui;

    public bool superarmadura = false;
    public bool superAreact = false;
    public int superarmaduraVida;
    public float reativararmadura = 0;
    public float reativararmaduracooldown;

    /// <summary>
    /// Selects the next attack: 1 for ataque, 2 for ataqueimpacto. Both reroll it to 1 or 2, so
    /// other inspector values start no attack.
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
        // Higher layers take priority in the legacy Animation component, so the attack clips
        // override the Dash_001 loop while they play.
        GetComponent<Animation>()["Dash_001"].layer = 1;
        GetComponent<Animation>()["Dash_005"].layer = 2;
        GetComponent<Animation>()["Dash_008"].layer = 3;
        GetComponent<Animation>()["Dash_011"].layer = 3;

        player = GameObject.FindGameObjectWithTag("Player");
        rand = UnityEngine.Random.Range(0, Itemobj.Length);

        // GameObject.Find returns only active objects, so an active object with this name must
        // exist at Start. The attack coroutines use especialui without a null check.
        especialui = GameObject.Find("especialuienemy");
    }

    void Update()
    {
        // Reading the count every frame keeps kills added by other enemies when this one adds its
        // own.
        inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
        if (vida <= 0)
        {
            vida = 0;
            Instantiate(Itemobj[rand], target.transform.position, target.transform.rotation);
            inimigosmortos = inimigosmortos + 1;
            PlayerPrefs.SetInt("inimigosmortos", inimigosmortos);
            UnityEngine.Object.Destroy(gameObject);
        }

        // The first frame at zero or below starts the cooldown, and superAreact stops it from
        // restarting. A count of 2 - 3 = -1 is clamped back to 0.
        if (superarmaduraVida <= 0)
        {
            if (!superAreact) reativararmadura = reativararmaduracooldown;
            superAreact = true;
            superarmaduraVida = 0;
        }

        if (superarmaduraVida == 0) superarmadura = false;
        if (superarmaduraVida > 0) superarmadura = true;

        if (reativararmadura > 0) reativararmadura -= Time.deltaTime;
        if (reativararmadura < 0)
        {
            reativararmadura = 0;
            superarmaduraVida = 3;
            superAreact = false;
        }


        if (player) destinationPosition = player.transform.position;

        pos = transform.position;
        if (player) dist = Vector2.Distance(pos, (player.transform.position));
        distY = Mathf.Abs(destinationPosition.y - transform.position.y);
        distX = Mathf.Abs(destinationPosition.x - transform.position.x);
        vel = GetComponent<Rigidbody>().velocity;

        if (dist > maxdist) chacerStyle = true;
        else chacerStyle = false;

        if (chacerStyle && controll == true)
        {
            // Normalizing fixes the speed at moveSpeed: (30, 10) becomes about (0.95, 0.32) before
            // scaling.
            GetComponent<Rigidbody>().velocity = new Vector3(randomX, randomY, 0).normalized * moveSpeed;
            GetComponent<Animation>().CrossFade("Dash_001");
            transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
            transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
            transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w);

            // At a side edge the heading is rerolled with x pointing inward. The change flag then
            // blocks a top or bottom flip for one second.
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
                    // A vertical edge rerolls only the y direction, pointing it inward.
                    randomY = Mathf.Abs(UnityEngine.Random.Range(-25f, 25f));
                    if (transform.position.y >= maxY) randomY = -randomY;
                    change = true;
                    StartCoroutine(chan());
                }
            float x = Mathf.Clamp(transform.position.x, minX, maxX);

            transform.position = new Vector3(x, transform.position.y, transform.position.z);

            float y = Mathf.Clamp(transform.position.y, minY, maxY);

            transform.position = new Vector3(transform.position.x, y, transform.position.z);
        }

        if (!chacerStyle && controll == true)
        {
            if (dist > maxdist) GetComponent<Rigidbody>().velocity = Vector3.zero;


            // Chases only when the player is between mindist and maxdist and not at exactly the
            // same height. Outside this band the velocity is left as it was.
            if (distY > 0 && distY < maxdist && dist > mindist && dist < maxdist)
            {
                GetComponent<Animation>().CrossFade("Dash_001");
                GetComponent<Animation>()["Dash_001"].speed = 2;
                GetComponent<Rigidbody>().velocity = (new Vector3(destinationPosition.x, destinationPosition.y, destinationPosition.z) - transform.position).normalized * moveSpeed;
                GetComponent<Animation>().CrossFade("Dash_001");
                if (distX > 1)
                {
                    transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);
                    transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
                    transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w);
                }
            }

            // Attack 1 fires when the horizontal gap is below three times mindist, with at most 2
            // units vertically. For example, mindist 1.5 gives 4.5 units.
            if (atktype == 1 && distX < mindist * 3 && distY <= 2)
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
                // While attack2 is set and the roll kept atktype at 2, this block stops Dash_001
                // and Dash_005 and cross-fades Dash_011 every frame the player stays within
                // mindist. ataqueimpacto itself stops Dash_011 when it starts.
                if (attack2 == true && attack == false)
                {
                    GetComponent<Animation>().Stop("Dash_001");
                    GetComponent<Animation>().Stop("Dash_005");
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Animation>().CrossFade("Dash_011");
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
        
        // With armour up, this hit takes 3 from the counter instead of vida, emptying a full
        // counter at once.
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
    /// The lock lasts 0.3 + timtoattack seconds, so with timtoattack 1 it lasts 1.3 seconds, and
    /// especialui is shown for that whole span. The int upper bound is excluded, so atktype becomes
    /// 1 or 2.
    /// </summary>
    IEnumerator ataque()
    {
        GetComponent<Animation>().CrossFade("Dash_005");
        atktype = UnityEngine.Random.Range(1, 3);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        attack = true;
        especialui.active = true;
        yield return new WaitForSeconds(.3f);
        Instantiate(atk, target.transform.position, target.transform.rotation);
        yield return new WaitForSeconds(timtoattack);
        attack = false;
        especialui.active = false;
    }

    /// <summary>
    /// Same 0.3 + timtoattack2 lock as ataque, but especialui is shown only after the wait,
    /// together with the atkmax spawn.
    /// </summary>
    IEnumerator ataqueimpacto()
    {
        GetComponent<Animation>().Stop("Dash_011");
        atktype = UnityEngine.Random.Range(1, 3);
        attack2 = true;
        yield return new WaitForSeconds(.3f);
        especialui.active = true;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        Instantiate(atkmax, target.transform.position, target.transform.rotation);
        yield return new WaitForSeconds(timtoattack2);
        especialui.active = false;
        attack2 = false;
    }

    /// <summary>
    /// vida drops as soon as StartCoroutine is called. Each Hit restores control on its own
    /// 3-second timer, so an earlier one can end the stun sooner after a later hit.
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
