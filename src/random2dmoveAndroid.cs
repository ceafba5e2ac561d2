/*
 * Drives an enemy on a flat plane. Each frame it pins z to 0, handles death and the super-armour
 * cycle, then either wanders in a random direction inside fixed x/y bounds while the player is
 * beyond maxdist, or chases and attacks when closer. Player attack triggers cost health or armour
 * points. The attack coroutines share the attack and attack2 flags, so a new attack starts only
 * when neither is set. On death it drops an item picked at start and raises the saved
 * "inimigosmortos" count.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class random2dmoveAndroid : MonoBehaviour
{
    /// <summary>
    /// Cleared when a hit lands and set again by Hit three seconds later; Update moves and attacks
    /// only while it is true.
    /// </summary>
    public bool controll;

    /// <summary>
    /// Lowered by Hit, one point per call; at 0 or below, Update drops the item and destroys the
    /// enemy.
    /// </summary>
    public int vida;

    public Vector3 pos;

    public Vector3 destinationPosition;

    public GameObject player;

    /// <summary>
    /// Planar distance to the player; Vector2.Distance ignores z.
    /// </summary>
    public float dist;

    /// <summary>
    /// Beyond this distance the enemy wanders; within it, the chase and attack branch runs.
    /// </summary>
    public float maxdist;

    /// <summary>
    /// Lower bound of the chase distance; twice this value is the range for the burst when armour
    /// returns.
    /// </summary>
    public float mindist;

    /// <summary>
    /// Attack range: for type 1 it is compared with the x gap, and for type 2 with the full planar
    /// distance.
    /// </summary>
    public float mindist2;

    public int moveSpeed;

    public bool ac;

    public float distY;

    public float distX;

    public bool attack;

    public bool attack2;

    public float timtoattack;

    public float timtoattack2;

    public GameObject atk;

    public GameObject atkmax;

    public GameObject atkmax2;

    /// <summary>
    /// Spawn point for the dropped item and for the ataque and ataqueimpacto prefabs.
    /// </summary>
    public GameObject target;

    public Vector3 vel;

    public int inimigosmortos;

    public GameObject[] Itemobj;

    /// <summary>
    /// Index into Itemobj, rolled once in Start.
    /// </summary>
    public int rand;

    /// <summary>
    /// Follows superarmaduraVida: true while it is above 0. While true, PlayerAtk and
    /// PlayerEspecial hits drain armour points instead of health.
    /// </summary>
    public bool superarmadura;

    public bool superAreact;

    public int superarmaduraVida;

    /// <summary>
    /// Countdown in seconds until armour returns. It is loaded from reativararmaduracooldown when
    /// armour breaks; with a cooldown of 0 it never goes negative, so armour never returns.
    /// </summary>
    public float reativararmadura;

    public float reativararmaduracooldown;

    /// <summary>
    /// Selects the next attack. Each attack start rerolls it with Random.Range(1, 3), whose integer
    /// upper bound is exclusive, giving 1 or 2; any other value runs neither attack.
    /// </summary>
    public int atktype;

    /// <summary>
    /// Wander box. While wandering, position is clamped into it every frame.
    /// </summary>
    public float maxX = 6.1f;

    public float minX = -6.1f;

    public float maxY = 4.2f;

    public float minY = -4.2f;

    public float tChange;

    /// <summary>
    /// Wander direction; it is normalized before use, so only the ratio counts. For example, (30,
    /// 10) gives a path rising about 18 degrees.
    /// </summary>
    public float randomX;

    public float randomY;

    /// <summary>
    /// Set while chan's one-second timer runs, blocking further turn picks guarded by it.
    /// </summary>
    public bool change;

    /// <summary>
    /// True when dist exceeds maxdist, which selects wandering over chasing.
    /// </summary>
    public bool chacerStyle;

    public GameObject frontray;

    public float raysize;

    public GameObject lrobj;

    public void Start()
    {
        // The first direction goes either way in x, while y always points upward, between 1 and
        // 25.
        this.randomX = UnityEngine.Random.Range(-48f, 48f);
        this.randomY = UnityEngine.Random.Range(1f, 25f);
        // Legacy Animation lets higher layers take priority, so the attack clips on layer 3 play
        // over the dash on layer 1.
        this.GetComponent<Animation>()["Dash_001"].layer = 1;
        this.GetComponent<Animation>()["Dash_005"].layer = 2;
        this.GetComponent<Animation>()["Dash_008"].layer = 3;
        this.GetComponent<Animation>()["Dash_014"].layer = 3;
        this.GetComponent<Animation>()["Dash_015"].layer = 3;
        // Stays null without a Player-tagged object; Update guards its player reads for that case.
        this.player = GameObject.FindGameObjectWithTag("Player");
        // The integer range gives 0 to Length - 1, so Itemobj needs at least one entry for the
        // drop at death.
        this.rand = UnityEngine.Random.Range(0, this.Itemobj.Length);
    }

    public void Update()
    {
        // Pinning z keeps physics on the play plane.
        Vector3 position = this.transform.position;
        position.z = 0f;
        this.transform.position = position;
        // Re-read every frame so kills by other enemies are counted before this one adds its own.
        this.inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
        if (this.vida <= 0)
        {
            this.vida = 0;
            UnityEngine.Object.Instantiate(this.Itemobj[this.rand], this.target.transform.position, this.target.transform.rotation);
            this.inimigosmortos++;
            PlayerPrefs.SetInt("inimigosmortos", this.inimigosmortos);
            // Destroy takes effect at the end of the frame, so the rest of this Update still runs.
            UnityEngine.Object.Destroy(this.gameObject);
        }
        if (this.superarmaduraVida <= 0)
        {
            // superAreact makes only the first frame of a break load the countdown, so it is not
            // reset every frame while armour stays at 0.
            if (!this.superAreact)
            {
                this.reativararmadura = this.reativararmaduracooldown;
            }
            this.superAreact = true;
            this.superarmaduraVida = 0;
        }
        if (this.superarmaduraVida == 0)
        {
            this.superarmadura = false;
        }
        if (this.superarmaduraVida > 0)
        {
            this.superarmadura = true;
        }
        // Ticks only while positive and stops at the first negative value, which the next block
        // turns into restored armour.
        if (this.reativararmadura > 0f)
        {
            this.reativararmadura -= Time.deltaTime;
        }
        // When the countdown goes below zero, armour comes back with 3 points; a player within
        // twice mindist also triggers the area burst, unless an attack is running.
        if (this.reativararmadura < 0f)
        {
            this.reativararmadura = 0f;
            this.superarmaduraVida = 3;
            this.superAreact = false;
            if (this.dist < this.mindist * 2f && !this.attack && !this.attack2)
            {
                this.StartCoroutine(this.ataqueimpacto2());
            }
        }
        // Without a player, destinationPosition and dist keep their last values.
        if (this.player)
        {
            this.destinationPosition = this.player.transform.position;
        }
        this.pos = this.transform.position;
        if (this.player)
        {
            this.dist = Vector2.Distance(this.pos, this.player.transform.position);
        }
        this.distY = Mathf.Abs(this.destinationPosition.y - this.transform.position.y);
        this.distX = Mathf.Abs(this.destinationPosition.x - this.transform.position.x);
        this.vel = this.GetComponent<Rigidbody>().velocity;
        if (this.dist > this.maxdist)
        {
            this.chacerStyle = true;
        }
        else
        {
            this.chacerStyle = false;
        }
        if (this.chacerStyle && this.controll)
        {
            // Velocity is reset every frame to the fixed wander direction at moveSpeed, so
            // collisions cannot bend the path for long.
            this.GetComponent<Rigidbody>().velocity = new Vector3(this.randomX, this.randomY, 0f).normalized * this.moveSpeed;
            this.GetComponent<Animation>().CrossFade("Dash_001");
            // Looks along the velocity, then zeroes the quaternion's x and z parts so that only
            // the turn about the vertical axis is kept.
            this.transform.rotation = Quaternion.LookRotation(this.GetComponent<Rigidbody>().velocity - this.transform.up);
            Quaternion rotation = this.transform.rotation;
            rotation.x = 0f;
            this.transform.rotation = rotation;
            Quaternion rotation2 = this.transform.rotation;
            rotation2.z = 0f;
            this.transform.rotation = rotation2;
            // Touching the x bounds picks a new direction with x pointing inward; change then
            // holds off a top, bottom or ground flip for one second through chan.
            if (this.transform.position.x >= this.maxX || this.transform.position.x <= this.minX)
            {
                this.randomX = Mathf.Abs(UnityEngine.Random.Range(-48f, 48f)) * (this.transform.position.x >= this.maxX ? -1f : 1f);
                this.randomY = UnityEngine.Random.Range(1f, 25f);
                if (!this.change)
                {
                    this.change = true;
                    this.StartCoroutine(this.chan());
                }
            }
            // At the top, randomY is forced downward, and at the bottom upward, while randomX is
            // kept; this runs only when no turn is pending.
            if (this.transform.position.y >= this.maxY || this.transform.position.y <= this.minY)
            {
                if (!this.change)
                {
                    this.randomY = Mathf.Abs(UnityEngine.Random.Range(-25f, 25f));
                    if (this.transform.position.y >= this.maxY) this.randomY = -this.randomY;
                    this.change = true;
                    this.StartCoroutine(this.chan());
                }
            }
            // Clamping leaves the enemy exactly on the edge, so the x check above keeps rerolling
            // the direction each frame until it moves back inside.
            float x = Mathf.Clamp(this.transform.position.x, this.minX, this.maxX);
            Vector3 position2 = this.transform.position;
            position2.x = x;
            this.transform.position = position2;
            float y = Mathf.Clamp(this.transform.position.y, this.minY, this.maxY);
            Vector3 position3 = this.transform.position;
            position3.y = y;
            this.transform.position = position3;
        }
        if (!this.chacerStyle && this.controll)
        {
            if (this.dist > this.maxdist)
            {
                this.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            // Chases only when dist lies between mindist and maxdist and the y gap is non-zero,
            // heading straight at the player at moveSpeed with the dash playing at double speed.
            if (this.distY > 0f && this.distY < this.maxdist && this.dist < this.maxdist && this.dist > this.mindist)
            {
                this.GetComponent<Animation>().CrossFade("Dash_001");
                this.GetComponent<Animation>()["Dash_001"].speed = 2f;
                this.GetComponent<Rigidbody>().velocity = (new Vector3(this.destinationPosition.x, this.destinationPosition.y, this.destinationPosition.z) - this.transform.position).normalized * this.moveSpeed;
                this.GetComponent<Animation>().CrossFade("Dash_001");
                // Turns only when the x gap exceeds 1 unit, so the model does not spin while
                // directly above or below the player.
                if (this.distX > 1f)
                {
                    this.transform.rotation = Quaternion.LookRotation(this.GetComponent<Rigidbody>().velocity - this.transform.up);
                    Quaternion rotation3 = this.transform.rotation;
                    rotation3.x = 0f;
                    this.transform.rotation = rotation3;
                    Quaternion rotation4 = this.transform.rotation;
                    rotation4.z = 0f;
                    this.transform.rotation = rotation4;
                }
            }
            // Type 1 fires when the x gap is under mindist2 and the y gap is at most 2. Vertical
            // velocity is zeroed so the enemy slides level, and ataque starts only when neither
            // attack flag is set.
            if (this.atktype == 1 && this.distX < this.mindist2 && this.distY <= 2f)
            {
                Vector3 velocity = this.GetComponent<Rigidbody>().velocity;
                velocity.y = 0f;
                this.GetComponent<Rigidbody>().velocity = velocity;
                if (this.attack && !this.attack2)
                {
                    this.GetComponent<Animation>().Stop("Dash_001");
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
                if (!this.attack && !this.attack2)
                {
                    this.StartCoroutine(this.ataque());
                }
            }
            // Type 2 uses the full planar distance instead of the x and y gaps.
            if (this.atktype == 2 && this.dist < this.mindist2)
            {
                Vector3 velocity2 = this.GetComponent<Rigidbody>().velocity;
                velocity2.y = 0f;
                this.GetComponent<Rigidbody>().velocity = velocity2;
                if (this.attack2 && !this.attack)
                {
                    this.GetComponent<Animation>().Stop("Dash_001");
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
                if (!this.attack2 && !this.attack)
                {
                    this.StartCoroutine(this.ataqueimpacto());
                }
            }
        }
    }

    /// <summary>
    /// Lifts the change block after one second, allowing the next turn pick.
    /// </summary>
    public IEnumerator chan()
    {
        yield return new WaitForSeconds(1);
        this.change = false;
        
    }

    /// <summary>
    /// Every ground contact rerolls the direction with y pointing upward, but x is mirrored only
    /// when no turn is pending.
    /// </summary>
    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Ground")
        {
            this.randomX = UnityEngine.Random.Range(-48f, 48f);
            this.randomY = UnityEngine.Random.Range(1f, 25f);
            if (!this.change)
            {
                this.randomX = -this.randomX;
                this.change = true;
                this.StartCoroutine(this.chan());
            }
        }
    }

    public void OnTriggerEnter(Collider coli)
    {
        if (coli.gameObject.tag == "PlayerAtk")
        {
            // A hit without armour costs one health and control for three seconds. With armour it
            // costs one armour point, which can reach 0 here while superarmadura stays true until
            // the next Update.
            if (!this.superarmadura)
            {
                this.controll = false;
                this.StartCoroutine(this.Hit());
            }
            if (this.superarmadura)
            {
                this.superarmaduraVida--;
            }
        }
        if (coli.gameObject.tag == "PlayerAtkMax")
        {
            // Two Hit calls take two health at once whatever the armour state, since each lowers
            // vida before its first wait.
            this.controll = false;
            this.StartCoroutine(this.Hit());
            this.StartCoroutine(this.Hit());
        }
        if (coli.gameObject.tag == "PlayerEspecial")
        {
            if (!this.superarmadura)
            {
                this.controll = false;
                this.StartCoroutine(this.Hit());
                this.StartCoroutine(this.Hit());
                this.StartCoroutine(this.Hit());
            }
            if (this.superarmadura)
            {
                // Can go below zero, for example from 1 to -2; Update then clamps it to 0 and
                // starts the cooldown.
                this.superarmaduraVida -= 3;
            }
        }
    }

    public IEnumerator ataque()
    {
        this.GetComponent<Animation>().CrossFade("Dash_014");
        // The type is rerolled as the attack begins, so the next approach may use the other
        // attack.
        this.atktype = UnityEngine.Random.Range(1, 3);
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.attack = true;
        yield return new WaitForSeconds(0.5f);
        // The prefab appears after a 0.5 s wind-up, and attack stays set for timtoattack more
        // seconds, blocking both attack branches.
        UnityEngine.Object.Instantiate(this.atk, this.target.transform.position, this.target.transform.rotation);
        yield return new WaitForSeconds(this.timtoattack);
        this.attack = false;
    }

    public IEnumerator ataqueimpacto()
    {
        this.atktype = UnityEngine.Random.Range(1, 3);
        this.GetComponent<Animation>().CrossFade("Dash_015");
        this.attack2 = true;
        yield return new WaitForSeconds(1);
        // Velocity is zeroed only after the one-second wind-up, not at the start.
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        UnityEngine.Object.Instantiate(this.atkmax, this.target.transform.position, this.target.transform.rotation);
        yield return new WaitForSeconds(this.timtoattack2);
        this.attack2 = false;
    }

    public IEnumerator ataqueimpacto2()
    {
        this.GetComponent<Animation>().CrossFade("Dash_016");
        this.attack2 = true;
        yield return new WaitForSeconds(0.5f);
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Spawned at the enemy's own position with target's rotation. Setting attack2 blocks both
        // regular attacks until it ends.
        UnityEngine.Object.Instantiate(this.atkmax2, this.transform.position, this.target.transform.rotation);
        yield return new WaitForSeconds(this.timtoattack2);
        this.attack2 = false;
    }

    public IEnumerator Hit()
    {
        // Health drops as soon as the coroutine starts. Each Hit restores control on its own
        // timer, so with hits at 0 s and 2 s control returns at 3 s while the second is still
        // pending.
        this.vida--;
        yield return new WaitForSeconds(3);
        this.controll = true;
    }

    public IEnumerator HitEspecial()
    {
        this.vida -= 3;
        yield return new WaitForSeconds(1);
        this.controll = true;
    }

    public void OnDestroy()
    {
    }

    public void Main()
    {
    }
}
