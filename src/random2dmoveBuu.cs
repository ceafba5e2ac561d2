/*
 * Runs one enemy that roams a bounded rectangle while the player is beyond maxdist and chases and
 * attacks inside it, with armour points that absorb some player attacks and refill after a
 * cooldown. Update flattens z, handles death and armour, then picks roaming or chasing from the
 * distance. Three attack coroutines set attack or attack2, and each flag blocks starting another;
 * ataque and ataqueimpacto reroll atktype, which chooses the next attack. The chan coroutine holds
 * change for one second, a lock shared by the edge checks and ground collisions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityScript;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public class random2dmoveBuu : MonoBehaviour
{
    public bool controll;
    public int vida;
    public Vector3 pos;
    public Vector3 destinationPosition;
    public GameObject player;
    public float dist;
    public float maxdist;
    public float mindist;
    /// <summary>
    /// Attack range. mindist is the lower bound of the chase band and, doubled, the range of the
    /// armour-refill burst.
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
    public GameObject target;
    public GameObject target1;
    public Vector3 vel;
    public int inimigosmortos;
    public GameObject[] Itemobj;
    public int rand;
    /// <summary>
    /// Recomputed from superarmaduraVida every frame, so it is true exactly while armour points
    /// remain.
    /// </summary>
    public bool superarmadura;
    /// <summary>
    /// Set while the refill countdown runs, so the countdown starts only once per emptying.
    /// </summary>
    public bool superAreact;
    public int superarmaduraVida;
    public float reativararmadura;
    public float reativararmaduracooldown;
    /// <summary>
    /// Only ataque and ataqueimpacto write it, to 1 or 2, since integer Random.Range excludes 3. 1
    /// picks the melee check and 2 the impact check; any other starting value starts no attack from
    /// Update.
    /// </summary>
    public int atktype;
    public float maxX;
    public float minX;
    public float maxY;
    public float minY;
    public float tChange;
    public float randomX;
    public float randomY;
    /// <summary>
    /// One-second lock set alongside chan; it blocks top, bottom and ground flips and restarting
    /// the timer.
    /// </summary>
    public bool change;
    /// <summary>
    /// True when the player is beyond maxdist; selects roaming over chasing.
    /// </summary>
    public bool chacerStyle;
    public GameObject frontray;
    public float raysize;
    public GameObject lrobj;
    /// <summary>
    /// Default roam bounds: a 12.2 by 8.4 rectangle centred on the origin.
    /// </summary>
    public random2dmoveBuu() {
        this.maxX = 6.1F;
        this.minX = -6.1F;
        this.maxY = 4.2F;
        this.minY = -4.2F;
    }
    public virtual void Start() {
        // Only the direction matters because the velocity is normalized; y from 1 to 25 starts the
        // roam heading upward.
        this.randomX = UnityEngine.Random.Range(-48F, 48F);
        this.randomY = UnityEngine.Random.Range(1F, 25F);
        this.GetComponent<Animation>()["Dash_001"].layer = 1;
        this.GetComponent<Animation>()["Dash_005"].layer = 2;
        this.GetComponent<Animation>()["Dash_008"].layer = 3;
        this.GetComponent<Animation>()["Dash_010"].layer = 3;
        this.GetComponent<Animation>()["Dash_011"].layer = 3;
        this.GetComponent<Animation>()["Dash_012"].layer = 3;
        this.GetComponent<Animation>()["Dash_013"].layer = 3;
        this.player = GameObject.FindGameObjectWithTag("Player");
        this.rand = UnityEngine.Random.Range(0, Itemobj.Length);
    }
    public virtual void Update() {
        Quaternion roamRotX;
        Quaternion roamRotZ;
        Vector3 clampedPosX;
        Vector3 clampedPosY;
        Quaternion chaseRotX;
        Quaternion chaseRotZ;
        Vector3 meleeVel;
        Vector3 impactVel;
        Vector3 flatPosition = this.transform.position;
        flatPosition.z = 0F;
        this.transform.position = flatPosition;
        this.inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
        if (this.vida <= 0) {
            this.vida = 0;
            UnityEngine.Object.Instantiate(Itemobj[rand], target.transform.position, target.transform.rotation);
            this.inimigosmortos++;
            PlayerPrefs.SetInt("inimigosmortos", this.inimigosmortos);
            UnityEngine.Object.Destroy(this.gameObject);
        }
        // Trace with cooldown 5: three PlayerAtk hits take armour from 3 to 0, the countdown
        // starts at 5 and superarmadura turns off, so the next PlayerAtk stuns and damages. A
        // PlayerEspecial at 2 leaves -1, which is clamped to 0 here.
        if (this.superarmaduraVida <= 0) {
            if (!this.superAreact) {
                this.reativararmadura = this.reativararmaduracooldown;
            }
            this.superAreact = true;
            this.superarmaduraVida = 0;
        }
        if (this.superarmaduraVida == 0) {
            this.superarmadura = false;
        }
        if (this.superarmaduraVida > 0) {
            this.superarmadura = true;
        }
        // Counts down only while positive; the frame that first takes it below zero triggers the
        // refill below.
        if (!(this.reativararmadura <= 0)) {
            this.reativararmadura = this.reativararmadura - Time.deltaTime;
        }
        // Restores 3 armour points; if the player is within twice mindist and no attack runs, a
        // close-range burst attack is fired at the same moment.
        if (!(this.reativararmadura >= 0)) {
            this.reativararmadura = 0;
            this.superarmaduraVida = 3;
            this.superAreact = false;
            // dist here is last frame's value, since it is recomputed further down.
            if (!(this.dist >= this.mindist * 2) && !this.attack && !this.attack2) {
                StartCoroutine(this.ataqueimpacto2());
            }
        }
        if (this.player) {
            this.destinationPosition = this.player.transform.position;
        }
        this.pos = this.transform.position;
        if (this.player) {
            this.dist = UnityEngine.Vector2.Distance(this.pos, this.player.transform.position);
        }
        this.distY = Mathf.Abs((this.destinationPosition.y - this.transform.position.y));
        this.distX = Mathf.Abs((this.destinationPosition.x - this.transform.position.x));
        this.vel = this.GetComponent<Rigidbody>().velocity;
        if (!(this.dist <= this.maxdist)) {
            this.chacerStyle = true;
        }
        else  {
            this.chacerStyle = false;
        }
        if (this.chacerStyle && this.controll) {
            // Moves along the roam heading at moveSpeed, e.g. heading (-30, 10) gives about
            // (-0.95, 0.32) times moveSpeed.
            this.GetComponent<Rigidbody>().velocity = (new Vector3(randomX, randomY, 0)).normalized * moveSpeed;
            this.GetComponent<Animation>().CrossFade("Dash_001");
            this.transform.rotation = Quaternion.LookRotation((this.GetComponent<Rigidbody>().velocity - this.transform.up));
            roamRotX = this.transform.rotation;
            roamRotX.x = 0;
            this.transform.rotation = roamRotX;
            roamRotZ = this.transform.rotation;
            roamRotZ.z = 0;
            this.transform.rotation = roamRotZ;
            // On reaching a side edge the heading is rerolled with x pointing inward; change then
            // blocks a top, bottom or ground flip for one second.
            if (this.transform.position.x >= this.maxX || (!(this.transform.position.x > this.minX))) {
                // The reroll itself ignores the lock, e.g. at x 6.2 the new randomX is negative
                // and points left.
                this.randomX = Mathf.Abs(UnityEngine.Random.Range(-48F, 48F)) * (this.transform.position.x >= this.maxX ? -1 : 1);
                this.randomY = UnityEngine.Random.Range(1F, 25F);
                if (!this.change) {
                    this.change = true;
                    StartCoroutine(this.chan());
                }
            }
            // Only the vertical heading changes: a magnitude from 0 to 25, negative at the top and
            // positive at the bottom. randomX is kept, and nothing changes while locked.
            if (this.transform.position.y >= this.maxY || (!(this.transform.position.y > this.minY))) {
                if (!this.change) {
                    this.randomY = Mathf.Abs(UnityEngine.Random.Range(-25F, 25F));
                    if (this.transform.position.y >= this.maxY) this.randomY = (-this.randomY);
                    this.change = true;
                    StartCoroutine(this.chan());
                }
            }
            // Clamping pins the body on the bound, where the checks above stay true, so headings
            // can be rerolled each frame until the body moves back inside.
            clampedPosX = this.transform.position;
            clampedPosX.x = Mathf.Clamp(this.transform.position.x, this.minX, this.maxX);
            this.transform.position = clampedPosX;
            clampedPosY = this.transform.position;
            clampedPosY.y = Mathf.Clamp(this.transform.position.y, this.minY, this.maxY);
            this.transform.position = clampedPosY;
        }
        if (!this.chacerStyle && this.controll) {
            if (!(this.dist <= this.maxdist)) {
                this.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            // The body heads straight for the player at moveSpeed while dist is strictly between
            // mindist and maxdist and distY is between 0 and maxdist.
            if (!(this.distY <= 0) && !(this.distY >= this.maxdist) && !(this.dist <= this.mindist) && !(this.dist >= this.maxdist)) {
                this.GetComponent<Animation>().CrossFade("Dash_001");
                this.GetComponent<Animation>()["Dash_001"].speed = 2;
                this.GetComponent<Rigidbody>().velocity = (new Vector3(destinationPosition.x, destinationPosition.y, destinationPosition.z) - this.transform.position).normalized * moveSpeed;
                this.GetComponent<Animation>().CrossFade("Dash_001");
                if (!(this.distX <= 1)) {
                    this.transform.rotation = Quaternion.LookRotation((this.GetComponent<Rigidbody>().velocity - this.transform.up));
                    chaseRotX = this.transform.rotation;
                    chaseRotX.x = 0;
                    this.transform.rotation = chaseRotX;
                    chaseRotZ = this.transform.rotation;
                    chaseRotZ.z = 0;
                    this.transform.rotation = chaseRotZ;
                }
            }
            // Uses separate axes: with mindist2 3, distX 2.5 and distY 2 start the melee although
            // the 2D distance is about 3.2.
            if (this.atktype == 1 && (!(this.distX >= this.mindist2) && !(this.distY > 2))) {
                meleeVel = this.GetComponent<Rigidbody>().velocity;
                meleeVel.y = 0;
                this.GetComponent<Rigidbody>().velocity = meleeVel;
                // While this attack runs the body is held still; the guard below needs both flags
                // clear to start another.
                if (this.attack && !this.attack2) {
                    this.GetComponent<Animation>().Stop("Dash_001");
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
                if (!this.attack && !this.attack2) {
                    StartCoroutine(this.ataque());
                }
            }
            // The impact check uses the full 2D distance instead.
            if (this.atktype == 2 && !(this.dist >= this.mindist2)) {
                impactVel = this.GetComponent<Rigidbody>().velocity;
                impactVel.y = 0;
                this.GetComponent<Rigidbody>().velocity = impactVel;
                if (this.attack2 && !this.attack) {
                    this.GetComponent<Animation>().Stop("Dash_001");
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
                if (!this.attack2 && !this.attack) {
                    StartCoroutine(this.ataqueimpacto());
                }
            }
        }
    }
    public virtual IEnumerator chan() {
        yield return new WaitForSeconds(1F);
        this.change = false;
    }
    /// <summary>
    /// Both heading parts are rerolled on every ground hit; the horizontal flip applies only when
    /// unlocked, otherwise the fresh random heading stands.
    /// </summary>
    public virtual void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag == "Ground") {
            this.randomX = UnityEngine.Random.Range(-48F, 48F);
            this.randomY = UnityEngine.Random.Range(1F, 25F);
            // Hitting the ground flips the horizontal heading, under the same one-second change
            // lock as the edges.
            if (!this.change) {
                this.randomX = (-this.randomX);
                this.change = true;
                StartCoroutine(this.chan());
            }
        }
    }
    /// <summary>
    /// Armour absorbs PlayerAtk and PlayerEspecial with no stun or health loss; PlayerAtkMax
    /// ignores armour and costs 2 health.
    /// </summary>
    public virtual void OnTriggerEnter(Collider coli) {
        if (coli.gameObject.tag == "PlayerAtk") {
            if (!this.superarmadura) {
                this.controll = false;
                StartCoroutine(this.Hit());
            }
            if (this.superarmadura) {
                this.superarmaduraVida--;
            }
        }
        if (coli.gameObject.tag == "PlayerAtkMax") {
            this.controll = false;
            StartCoroutine(this.Hit());
            StartCoroutine(this.Hit());
        }
        if (coli.gameObject.tag == "PlayerEspecial") {
            if (!this.superarmadura) {
                this.controll = false;
                StartCoroutine(this.Hit());
                StartCoroutine(this.Hit());
                StartCoroutine(this.Hit());
            }
            if (this.superarmadura) {
                // Can drop below zero, e.g. 2 to -1; Update clamps it to 0 and starts the refill
                // countdown.
                this.superarmaduraVida = (this.superarmaduraVida - 3);
            }
        }
    }
    /// <summary>
    /// Rerolls atktype first, so the next attack type is fixed as soon as this one starts; attack
    /// is held for 0.5 + timtoattack seconds.
    /// </summary>
    public virtual IEnumerator ataque() {
        this.GetComponent<Animation>().CrossFade("Dash_010");
        this.atktype = UnityEngine.Random.Range(1, 3);
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.attack = true;
        yield return new WaitForSeconds(0.5F);
        UnityEngine.GameObject rainatk = UnityEngine.Object.Instantiate(atk, target1.transform.position, target1.transform.rotation);
        // Parenting makes the spawned attack follow this enemy.
        rainatk.transform.parent = this.gameObject.transform;
        yield return new WaitForSeconds(timtoattack);
        this.attack = false;
    }
    public virtual IEnumerator ataqueimpacto() {
        this.GetComponent<Animation>()["Dash_013"].speed = 2;
        this.atktype = UnityEngine.Random.Range(1, 3);
        this.GetComponent<Animation>().CrossFade("Dash_014");
        this.attack2 = true;
        yield return new WaitForSeconds(0.5F);
        // Not parented, so this attack stays where it spawned.
        UnityEngine.Object.Instantiate(atkmax, target1.transform.position, target1.transform.rotation);
        yield return new WaitForSeconds(timtoattack2);
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.attack2 = false;
    }
    /// <summary>
    /// Refill burst: spawns at this enemy's own position with target's rotation and leaves atktype
    /// unchanged. It sets attack2, so both attack checks in Update wait for it.
    /// </summary>
    public virtual IEnumerator ataqueimpacto2() {
        this.GetComponent<Animation>().CrossFade("Dash_012");
        this.attack2 = true;
        yield return new WaitForSeconds(0.5F);
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        UnityEngine.Object.Instantiate(atkmax2, this.transform.position, target.transform.rotation);
        yield return new WaitForSeconds(timtoattack2);
        this.attack2 = false;
    }
    public virtual IEnumerator Hit() {
        this.vida--;
        yield return new WaitForSeconds(3);
        this.controll = true;
    }
    public virtual IEnumerator HitEspecial() {
        this.vida = (this.vida - 3);
        yield return new WaitForSeconds(1);
        this.controll = true;
    }
    public virtual void OnDestroy() {
    }
}
