/*
 * Drives one enemy that chases the player in the XY plane, halts close to them to run a charged
 * attack, and loses health to player attack triggers. Update moves the body through Rigidbody
 * velocity only while controll is true. OnTriggerEnter clears controll, and each Hit coroutine
 * restores it three seconds later. At zero health it drops the item picked in Start and raises a
 * kill count kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public class Cell : MonoBehaviour
{
    public bool controll;
    public int vida;
    public Vector3 pos;
    public Vector3 destinationPosition;
    public GameObject player;
    public float dist;
    public float maxdist;
    public float mindist;
    public int moveSpeed;
    public bool ac;
    public float distY;
    public float distX;
    public bool attack;
    public float timtoattack;
    public GameObject atk;
    public GameObject atkmax;
    public GameObject target;
    public GameObject chargeObj;
    public Vector3 vel;
    public int inimigosmortos;
    public GameObject[] Itemobj;
    public int rand;
    public GameObject especialui;
    public virtual void Start() {
        this.chargeObj.active = false;
        this.GetComponent<Animation>()["Dash_001"].layer = 1;
        this.GetComponent<Animation>()["Dash_011"].layer = 2;
        this.player = GameObject.FindGameObjectWithTag("Player");
        // Integer Random.Range excludes its upper bound, so each Cell gets a speed from 3 to 6.
        this.moveSpeed = UnityEngine.Random.Range(3, 7);
        // Index from 0 to Length-1, drawn once, so the dropped item is fixed for this Cell's life.
        this.rand = UnityEngine.Random.Range(0, Itemobj.Length);
        // Looked up by name, so the scene must have an active object called especialuienemy,
        // because GameObject.Find skips inactive objects; it is shared by every Cell. A Cell that starts
        // while another has it hidden finds none and attacks without it.
        this.especialui = UnityEngine.GameObject.Find("especialuienemy");
    }
    public virtual void Update() {
        // Re-read every frame so kills counted by other enemies are kept when this one adds its
        // own.
        this.inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
        if (this.vida <= 0) {
            this.vida = 0;
            UnityEngine.Object.Instantiate(Itemobj[rand], target.transform.position, target.transform.rotation);
            this.inimigosmortos++;
            PlayerPrefs.SetInt("inimigosmortos", this.inimigosmortos);
            UnityEngine.Object.Destroy(this.gameObject);
        }
        if (this.player) {
            this.destinationPosition = this.player.transform.position;
        }
        this.pos = this.transform.position;
        if (this.player) {
            // Vector2.Distance drops z: from (0,0,5) to (3,4,0) it gives 5.
            this.dist = UnityEngine.Vector2.Distance(this.pos, this.player.transform.position);
        }
        this.distY = Mathf.Abs((this.destinationPosition.y - this.transform.position.y));
        this.distX = Mathf.Abs((this.destinationPosition.x - this.transform.position.x));
        this.vel = this.GetComponent<Rigidbody>().velocity;
        Quaternion rotX;
        Quaternion rotZ;
        Vector3 flatVel;
        if (this.controll) {
            if (!(this.dist <= this.maxdist)) {
                this.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            // Chase band, e.g. mindist 1.5 and maxdist 10: dist 4 with distY 2 chases, but a
            // player at exactly the same height (distY 0) is not chased. Inside maxdist but
            // outside this band, the last velocity is kept.
            if (!(this.distY <= 0) && !(this.distY >= this.maxdist) && !(this.dist <= this.mindist) && !(this.dist >= this.maxdist)) {
                this.GetComponent<Animation>().CrossFade("Dash_001");
                this.GetComponent<Animation>()["Dash_001"].speed = 2;
                this.GetComponent<Rigidbody>().velocity = (new Vector3(destinationPosition.x, destinationPosition.y, destinationPosition.z) - this.transform.position).normalized * moveSpeed;
                this.GetComponent<Animation>().CrossFade("Dash_001");
                // Turns only when more than 1 unit apart horizontally; zeroing the quaternion's x
                // and z parts leaves only a turn about the y axis.
                if (!(this.distX <= 1)) {
                    this.transform.rotation = Quaternion.LookRotation((this.GetComponent<Rigidbody>().velocity - this.transform.up));
                    rotX = this.transform.rotation;
                    rotX.x = 0;
                    this.transform.rotation = rotX;
                    rotZ = this.transform.rotation;
                    rotZ.z = 0;
                    this.transform.rotation = rotZ;
                }
            }
            // Inside mindist, vertical velocity is dropped. Because ataque sets attack before its
            // first yield, only one attack starts; later frames stop, freeze and play Dash_011
            // until it ends.
            if (!(this.dist >= this.mindist)) {
                flatVel = this.GetComponent<Rigidbody>().velocity;
                flatVel.y = 0;
                this.GetComponent<Rigidbody>().velocity = flatVel;
                if (this.attack) {
                    this.GetComponent<Animation>().Stop("Dash_001");
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    this.GetComponent<Animation>().CrossFade("Dash_011");
                }
                if (!this.attack) {
                    StartCoroutine(this.ataque());
                }
            }
        }
    }
    public virtual void OnTriggerEnter(Collider coli) {
        if (coli.gameObject.tag == "PlayerAtk") {
            this.controll = false;
            StartCoroutine(this.Hit());
        }
        // Each Hit subtracts 1 before yielding, so this costs 3 health at once.
        if (coli.gameObject.tag == "PlayerEspecial") {
            this.controll = false;
            StartCoroutine(this.Hit());
            StartCoroutine(this.Hit());
            StartCoroutine(this.Hit());
        }
    }
    /// <summary>
    /// Two seconds with chargeObj and the shared UI shown, then atk spawns at target. attack stays
    /// set for another timtoattack seconds, so one cycle lasts 2 + timtoattack.
    /// </summary>
    public virtual IEnumerator ataque() {
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.attack = true;
        this.chargeObj.active = true;
        if (this.especialui) {
            especialui.active = true;
        }
        yield return new WaitForSeconds(2);
        this.chargeObj.active = false;
        UnityEngine.Object.Instantiate(atk, target.transform.position, target.transform.rotation);
        yield return new WaitForSeconds(timtoattack);
        this.attack = false;
        if (this.especialui) {
            especialui.active = false;
        }
    }
    /// <summary>
    /// Overlapping hits each restore control three seconds after their own start, so an earlier hit
    /// can end the stun before a later hit's time is up.
    /// </summary>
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
        // A Cell destroyed mid-attack hides the shared UI its attack showed.
        if (this.attack && this.especialui) {
            especialui.active = false;
        }
    }
}
