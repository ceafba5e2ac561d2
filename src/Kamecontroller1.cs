/*
 * Drives a player character kept on the z = 0 plane. Each frame Update reads cross-platform input
 * and, while controll is true, moves the Rigidbody, checks the ground with raycasts, and handles
 * jump, dash, flight, ki blasts, the melee combo, the special attack and the transformation
 * charge. Outside that block it handles ki charging, ki clamping and the drain of transformed
 * forms. Timed effects run as coroutines that set shared flags (dash, nocombo, controll, istance,
 * transformado), which Update reads on later frames. Hits and pickups arrive through
 * OnTriggerEnter, which starts damage coroutines that take control away for a fixed time.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class Kamecontroller1 : MonoBehaviour {

 //vida
 public float vida;
 public float maxvida;
   
 //Sistema Ki
 public float Ki;
 /// <summary>
 /// Seconds the Attack button has been held; past 0.2 s it counts as ki charging instead of a tap.
 /// </summary>
 public float Kichargefunc;
 /// <summary>
 /// Form index 0 to 3, used to pick entries of auras and auradash; raised only by TransformSSJ and
 /// reset to 0 when Ki goes below zero.
 /// </summary>
 public int SSJform;
 public float[] barsofki;
 /// <summary>
 /// Seconds Especial has been held, capped at 2; releasing at exactly 2 attempts a transformation.
 /// </summary>
 public float transformCharge;
 public float kichargespeed;
 public float kimax;
 

 //Efeitos visuais
 public GameObject[] auras;
 public GameObject transformedEffect;
 public GameObject rotki;

 //Movimentaçăo
 public bool controll;
 public int speed;
 public int jumpforce;
 public int fallingforce;
 public int rotspeed;
 public float dir;
 public int dir1;
 public float dirUp;
 /// <summary>
 /// Last nonzero direction, so dash and istan still push sideways when no horizontal input is held.
 /// </summary>
 public int lastdir;

 //Checar Chăo
 public GameObject Downray;
 public float raysize;
 public bool grounded;
 public bool naRampa;

 //Dash
 public float doubletaptimer;
 public float doubletCooldown;
 public int dashforce;
 public bool dash;
 public GameObject[] auradash;

 //Voo
 public bool voando;
 public float voandolowki;

 //Ataque
 public float atktimer;
 public float atkcooldown;
 public float Extimer;
 public float Excooldown;
 public float kiblastCharge;
 public float kiblastChargeMax;
 public GameObject kiblastObj;
 public GameObject kiblastMaxObj;
 public GameObject chargeKiBlast;
 public GameObject EspecialObj;
 public GameObject chargekameha;
 public GameObject[] atkObj;
 public int combo;
 public float combotime;
 public float combotimec;
 public bool nocombo;
 public float[] comboexectim;
 public bool istance;
 public GameObject target;

 //s.c
 public Vector3 vel;
 public int layer1;
 public bool transformado;
 public Color cor;
 public GameObject[] aurasDash;
 public int coin;
 public GameObject canvas;

 /// <summary>
 /// The starting vida set on the object becomes the health cap, and the layer stored here is
 /// restored after each istan dodge.
 /// </summary>
 public void Start (){
  chargekameha.active = false;
  gameObject.name = "Han";
  canvas = GameObject.Find("Canvas");
  coin = PlayerPrefs.GetInt("Coins");
  maxvida = vida;
  layer1 = gameObject.layer;

  //Toggle das auras de dash
  for(int i = 0;i<4;i++)
	 auradash[i].active = false;

  //Sistema de camadas de Animaçăo

  //Vôo
  GetComponent<Animation>()["StopFlying"].layer = 1;
  GetComponent<Animation>()["Flying"].layer = 2;
  GetComponent<Animation>()["Dash"].layer = 3;
  GetComponent<Animation>()["EnergiShoot"].layer = 3;
  GetComponent<Animation>()["Falling"].layer = 4;
  // Higher animation layers take precedence in blending, so HitImpact on layer 8 overrides every
  // other clip listed here.
  GetComponent<Animation>()["HitImpact"].layer = 8;

  //Ataques
  GetComponent<Animation>()["Attack1"].layer = 4;
  GetComponent<Animation>()["Attack2"].layer = 5;
  GetComponent<Animation>()["Attack3"].layer = 6;
  GetComponent<Animation>()["KameHa"].layer = 7;

  //Controle inicializado
  controll = true;
 } 


 public void Update () {

    // The z position is pinned to 0 and height is capped at 28 every frame, whether or not the
    // player has control.
    Vector3 pos = transform.position;
    pos.z = 0;
    transform.position = pos;

	if(transform.position.y > 28){
		Vector3 topPos = transform.position;
		topPos.y = 28;
		transform.position = topPos;
	}

	//Canvas;
	canvas.GetComponent<energybar>().energy = Ki;
	canvas.GetComponent<energybar>().life = vida;
	PlayerPrefs.SetInt("Coins", coin);

  //Istancia
  if(CrossPlatformInputManager.GetButtonDown("Istance") && !istance){
   // Taking control away here stops all movement input until the istan dodge started here
   // resets istance and controll 0.2 s later.
   controll = false;
   istance = true;
   StartCoroutine(istan());
  }

  //Controle ativado
  if(controll){


   //Rampa
   if(naRampa){
   // On a ramp, 2 is taken from the vertical velocity each frame, not scaled by Time.deltaTime.
   Vector3 rampaVel = GetComponent<Rigidbody>().velocity;
   rampaVel.y = GetComponent<Rigidbody>().velocity.y - 2;
   GetComponent<Rigidbody>().velocity = rampaVel;
   }

   //Animaçăo de queda rápida
   GetComponent<Animation>()["Falling"].speed = 2;

   //Limitador da vida
   if(vida <= 0){
    vida = 0;
	Destroy(gameObject);
   }
   if( vida >= maxvida){
    vida = maxvida;
   }

   //Controles de SSJ
   if(Ki < 0){
    transformado = false;
    SSJform = 0;
    Ki = 0;
   }
   // At exactly zero Ki, flight ends and only rotation stays frozen, which releases the Y lock
   // that hovering sets.
   if(Ki == 0){
    voando = false;
    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
   }   
   vel = GetComponent<Rigidbody>().velocity;

   //DirHor
   if(dir > 0){
    dir1 = 1;
   }
   if(dir < 0){
    dir1 = -1;
   }
   if(dir == 0){
    dir1 = 0;
   }

   //DirEsq
   if(dir1 > 0){
    transform.localScale = new Vector3(1f,1f,1f);
   }
   if(dir1 < 0){
    transform.localScale = new Vector3(-1f,1f,1f);
   }

   //Checar chăo
   RaycastHit hit;
   // Two casts along Downray: the first sets grounded for "Ground" and clears both flags for any
   // other tag; the second then sets grounded and naRampa for "Rampa". A ramp hit therefore ends
   // up grounded, and no hit clears both flags.
   if(Physics.Raycast(Downray.transform.position, Downray.transform.forward, out hit, raysize)){
    if(hit.collider.tag == "Ground"){
     grounded = true;
     voando = false;
     naRampa = false;
    }else{
     grounded = false;
     naRampa = false;
    }
   }else{
    Debug.Log("saiu");
    grounded = false;
   }
   if(Physics.Raycast(Downray.transform.position, Downray.transform.forward, out hit, raysize)){
    if(hit.collider.tag == "Rampa"){
     grounded = true;
     voando = false;
     naRampa = true;
    }
   }else{
    Debug.Log("saiu");
    naRampa = false;
    grounded = false;
   }
   Debug.DrawRay (Downray.transform.position, Downray.transform.forward * raysize, Color.red);

   //Ativar constraint que trava a rotaçăo do player
   if(grounded){
    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
   }

   //Direçăo
   if(dir1 == -1){
    lastdir = dir1;
   }
   if(dir1 == 1){
    lastdir = dir1;
   }

   //Movimentaçăo
   dir = CrossPlatformInputManager.GetAxis("Horizontal");
   if(dir != 0){
    GetComponent<Animation>().CrossFade("Flying");
   }
   // Horizontal speed is replaced each frame from dir1, and vertical speed is kept; a dash takes
   // over the velocity instead.
   if(!dash)
    GetComponent<Rigidbody>().velocity = new Vector3 (speed * dir1, GetComponent<Rigidbody>().velocity.y, 0);
   if(GetComponent<Rigidbody>().velocity == Vector3.zero){
    GetComponent<Animation>().CrossFade("StopFlying");
   }

   //Dash
   if(CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 0 && !voando){
    StartCoroutine(Dash());
    GetComponent<Animation>().CrossFade("Dash");
   }

   //Pulo
   if(CrossPlatformInputManager.GetButtonDown("Jump") && grounded){
    doubletaptimer = doubletCooldown;
    GetComponent<Rigidbody>().velocity = new Vector3 (speed * dir1, jumpforce, 0);
    GetComponent<Animation>().CrossFade("Jump");
   }

   //Cair
   if(!grounded && !dash){
    if(GetComponent<Rigidbody>().velocity.y < 0){
     GetComponent<Animation>().CrossFade("Falling");
    }
    Vector3 fallVel = GetComponent<Rigidbody>().velocity;
    fallVel.y = GetComponent<Rigidbody>().velocity.y - Time.deltaTime*fallingforce;
    GetComponent<Rigidbody>().velocity = fallVel;
   }

   //Impedir queda acima do normal
   if(GetComponent<Rigidbody>().velocity.y < -17){
    Vector3 maxFallVel = GetComponent<Rigidbody>().velocity;
    maxFallVel.y = -17;
    GetComponent<Rigidbody>().velocity = maxFallVel;
   }

   //Só dá pra dar dash se o cooldown da Dash 'restart'
   if(doubletaptimer > 0){
    doubletaptimer -= Time.deltaTime;
   }
   if(doubletaptimer <= 0){
    doubletaptimer = 0;
    dash = false;
   }

   //Velocidade boa + Aura
   if(dash){
    GetComponent<Rigidbody>().velocity = new Vector3 (dashforce * lastdir, 0, 0);
    for(var i = 0; i < 4; i++){
	 if(i == SSJform){
      auradash[i].active = true;
     }
    }
   }
   if(!dash){
   for(var k = 0; k < 4; k++){
    if(k == SSJform){
     auradash[k].active = false;
    }
   }
   }

   //Vôo com controles
   dirUp = CrossPlatformInputManager.GetAxis("Vertical");
   // Upward input while airborne with some ki starts flight; touching ground or a ramp clears
   // voando again.
   if(dirUp > 0 && !grounded && !voando && Ki > 0){
    voando = true;
   }

   // Flight drains voandolowki ki per second unless transformed.
   if(voando){
    if(!transformado)
     Ki -= Time.deltaTime * voandolowki;

   //Dash enquanto voa

    if(CrossPlatformInputManager.GetButtonDown("Jump") && doubletaptimer > 0 && Ki > 30){
     StartCoroutine(Dash());
     GetComponent<Animation>().CrossFade("Dash");
    }
    if(CrossPlatformInputManager.GetButtonDown("Jump")){
     doubletaptimer = doubletCooldown;
    }

    // With no vertical input, the Y position is frozen so the character hovers.
    if(dirUp == 0){
    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
    }
   else
    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

    if(!dash){
    GetComponent<Rigidbody>().velocity = new Vector3 (speed * dir1, speed*dirUp, 0);
    }

   }


   //Rotaçăo ao andar
   if(CrossPlatformInputManager.GetAxis("Horizontal") != 0){
    if(dir1 != 0){
     // Faces along the velocity, then zeroes the x and z quaternion parts, leaving only a turn
     // about the vertical axis.
     transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity - transform.up);

      Quaternion rot = transform.rotation;
      rot.x = 0;
      transform.rotation = rot;
      rot = transform.rotation;
      rot.z = 0;
      transform.rotation = rot;
    }
   }

   //Ataques

   //Ataques basicos

   //Ataque único
   if(CrossPlatformInputManager.GetButtonDown("Magic") && atktimer == 0 && Ki > 0){
   GetComponent<Animation>().Stop("StopFlying");
   GetComponent<Animation>().Stop("Flying");
   GetComponent<Animation>().CrossFade("EnergiShoot");
    atktimer = atkcooldown;
    StartCoroutine(Kiblast());  
   }

   //Carregando ataque
   if(CrossPlatformInputManager.GetButton("Magic") && Ki > 0){
   GetComponent<Animation>().Stop("StopFlying");
   GetComponent<Animation>().Stop("Flying");
   GetComponent<Animation>().CrossFade("EnergiShoot");
    kiblastCharge += Time.deltaTime;

    if(kiblastCharge > 0.2f){
     chargeKiBlast.active = true;
    }
   }

   //Impedidor de overflow no charge
   if(kiblastCharge > kiblastChargeMax){
    kiblastCharge = kiblastChargeMax;
   }

   //Soltar o ataque
   if(CrossPlatformInputManager.GetButtonUp("Magic")){
    if(Ki > 0){
    GetComponent<Animation>().CrossFade("EnergiShoot");
     if(kiblastCharge > 0.3f && kiblastCharge < kiblastChargeMax){
      StartCoroutine(Kiblast());
     }
    }
    if(kiblastCharge == kiblastChargeMax){
     StartCoroutine(KiblastMax());
     chargeKiBlast.active = false;
    }   
    kiblastCharge = 0;
    chargeKiBlast.active = false;   
   }

   //Faz o tempo do atk recarregar
   if(atktimer > 0){
    atktimer -= Time.deltaTime;
   }
   if(atktimer < 0){
    atktimer = 0;
   }
   if(Extimer > 0){
    Extimer -= Time.deltaTime;
   }
   if(Extimer < 0){
    Extimer = 0;
   }

   //ATAQUES CORPORAIS

   //Combo
   if(CrossPlatformInputManager.GetButtonDown("Attack") && !nocombo){
    combo++;
    if(!voando){
    Vector3 comboVel = GetComponent<Rigidbody>().velocity;
    comboVel.y = -3;
    GetComponent<Rigidbody>().velocity = comboVel;
    }
    if(combotime == 0 && combo == 1){
     GetComponent<Animation>().Play("Attack1");
	 StartCoroutine(atk());
    }
    if(combotime > 0 && combotime < 0.5f && combo == 2){
     GetComponent<Animation>().Play("Attack2");
     StartCoroutine(atk());
    }
    if(combotime > 0 && combotime < 0.5f && combo == 3){
     GetComponent<Animation>().Play("Attack3");
	 StartCoroutine(atk());
     combo = 0;
    }

   }

   //Faz o tempo do combo diminiuir
   if(combotime > 0){
    combotime -= Time.deltaTime;
   }
   if(combotime < 0){
    combotime = 0;
	combo = 0;
   }

   //Limita o combo em 3
   if(combo > 3){
    combo = 0;
   }

   //Especiais

   //Kamehameha
   if(CrossPlatformInputManager.GetButtonDown("Especial") && Extimer == 0 && Ki > 100){
    Extimer = Excooldown;
    StartCoroutine(Especial());
   }

   //Transformaçăo

   if(CrossPlatformInputManager.GetButton("Especial")){
    transformCharge += Time.deltaTime;

    if(transformCharge > 0.3f){
     GetComponent<Animation>().Play("Charge");
     GetComponent<Animation>().Stop("StopFlying");
    }

   }

   //Impedir overflow da transformaçăo
   if(transformCharge > 2){
    transformCharge = 2;
   }

   //Ativar transformaçăo
    if(CrossPlatformInputManager.GetButtonUp("Especial") && transformCharge == 2){
     Debug.Log("adadad");
     if(Ki > 300 &&SSJform == 0){
      StartCoroutine(TransformSSJ());
     }
     else if(Ki > 400 && SSJform == 1){
      StartCoroutine(TransformSSJ());
     }
     else if(Ki >= 500 && SSJform == 2){
      StartCoroutine(TransformSSJ());
     }
     transformCharge = 0;
    }

    //Auras

    if(SSJform == 0){
    auras[1].active = false;
    auras[2].active = false;
    auras[3].active = false;
    }

    if(SSJform == 1){
    auras[1].active = true;
    auras[2].active = false;
    auras[3].active = false;
    }

    if(SSJform == 2){
    auras[1].active = false;
    auras[2].active = true;
    auras[3].active = false;
    }

    if(SSJform == 3){
    auras[1].active = false;
    auras[2].active = false;
    auras[3].active = true;
    }

   if(CrossPlatformInputManager.GetButtonUp("Especial")){
    transformCharge = 0;
   }

   } //Controle Ativado

   //Controles parados

   //Carregar Ki
   if(CrossPlatformInputManager.GetButton("Attack") && !transformado){
    Kichargefunc += Time.deltaTime;

    if(Kichargefunc > 0.2f){
     controll = false;
     istance = true;

     if(Ki < 300){
      Ki+= Time.deltaTime*kichargespeed;
     }
     if(Ki >= 300 && Ki < 400){
      Ki+= Time.deltaTime*kichargespeed/3;
     }
     if(Ki >= 400){
      Ki+= Time.deltaTime*kichargespeed/4;
     }

     GetComponent<Animation>().Play("Charge");
     GetComponent<Animation>().Stop("StopFlying");

	 //Ativar auras origin
	 if(SSJform == 0)
     auras[0].active = true;
    }
   }
   else{
    auras[0].active = false;
   }

   // Control is restored only if the hold reached the charging phase, so a plain combo tap leaves
   // controll alone.
   if(CrossPlatformInputManager.GetButtonUp("Attack")){
    if(Kichargefunc > 0.2f)
	controll = true;
    Kichargefunc = 0;
	istance = false;
   }

   //Limite do Ki
   if(Ki > kimax){
    Ki = kimax;
   }
   if(Ki < 0){
    Ki = 0;
   }

   //Tempo da forma SSJ
   if(transformado){
    if(SSJform == 1){
	 Ki -= Time.deltaTime*15;
    }
    if(SSJform == 2){
     Ki -= Time.deltaTime*12.5f;
    }
    if(SSJform == 3){
     Ki -= Time.deltaTime*10;
    }
   }
 }

 public void OnTriggerEnter(Collider coli){
  // Nothing registers while controll is false, including pickups, so hit recovery, dodging and ki
  // charging also block damage.
  if(controll){
  if(coli.gameObject.tag == "EnemyAtk"){
   StartCoroutine(Hit());
  }
  if(coli.gameObject.tag == "EnemyAtkMax"){
   StartCoroutine(Hitm());
  }
  if(coli.gameObject.tag == "EnemyAtkSimple"){
   StartCoroutine(Hits());
  }  
  if(coli.gameObject.tag == "EnemyAtkSimpleMax"){
   StartCoroutine(Hitsm());
  }
  //Itens
  if(coli.gameObject.name == "Heart(Clone)"){
   vida += 1;
   Destroy(coli.gameObject);
  }

   if(coli.gameObject.name == "Coin(Clone)"){
   coin++;
   Destroy(coli.gameObject);
   PlayerPrefs.SetInt("Coins", coin);
  }
 }
 }

 /// <summary>
 /// The ki cost is paid at once and the dash starts 0.1 s later; Update ends it when doubletaptimer
 /// reaches zero.
 /// </summary>
 public IEnumerator Dash(){
  if(!transformado)
   Ki -= 30;
  yield return new WaitForSeconds(0.1f);
     dash = true;
 }





 /// <summary>
 /// Reads combo at the start, so atkObj and comboexectim are used only at indices 1 to 3. nocombo
 /// blocks further presses for that hit's duration.
 /// </summary>
 public IEnumerator atk (){
  combotime = combotimec;
  if(combo == 1){
   Instantiate(atkObj[combo], transform.position, transform.rotation);
   nocombo = true;
   yield return new WaitForSeconds(comboexectim[1]);
   nocombo = false;
  }

  if(combo == 2){
   Instantiate(atkObj[combo], transform.position, transform.rotation);
   nocombo = true;
   yield return new WaitForSeconds(comboexectim[2]);
   nocombo = false;
  }

  if(combo == 3){
   Instantiate(atkObj[combo], transform.position, transform.rotation);
   nocombo = true;
   yield return new WaitForSeconds(comboexectim[3]);
   nocombo = false;
  }
 }

 public IEnumerator Kiblast(){
  yield return new WaitForSeconds(0.3f);
  if(kiblastCharge < 0.3f){
   if(!transformado)
    Ki -= 20;
   // Blasts spawn at the target object's transform, which serves as the launch point.
   Instantiate(kiblastObj, target.transform.position, target.transform.rotation);
   kiblastCharge = 0;
  }
 }

 public IEnumerator KiblastMax(){
  if(!transformado)
   Ki -= 30;
  yield return new WaitForSeconds(0.3f);
   Instantiate(kiblastMaxObj, target.transform.position, target.transform.rotation);
 }

 public IEnumerator Especial(){
  yield return new WaitForSeconds(0.3f);
  if(transformCharge < 0.3f){
   GetComponent<Animation>()["KameHa"].speed = 2;
   GetComponent<Animation>().Play("KameHa");
   chargekameha.active = true;
   yield return new WaitForSeconds(1);
   chargekameha.active = false;

   Ki -= 100;
   Instantiate(EspecialObj, target.transform.position, target.transform.rotation);
   yield return new WaitForSeconds(0.5f);
  }
 }

 /// <summary>
 /// Setting transformado stops the ki costs of flight, dash and blasts and starts the form drain in
 /// Update.
 /// </summary>
 public IEnumerator TransformSSJ(){
  transformado = true;
  SSJform +=1;
  Instantiate(transformedEffect, transform.position, transform.rotation);
  rotki.active = true;
  yield return new WaitForSeconds(1);
  rotki.active = false;
 }

//Tomada de dano

 public IEnumerator Hit(){
  controll = false;
  vida -= 1;
  yield return new WaitForSeconds(0.3f);
  controll = true;
 }

 public IEnumerator Hits(){
  controll = false;
  vida -= 0.5f;
  yield return new WaitForSeconds(0.3f);
  controll = true;
 }

 public IEnumerator Hitsm(){
  GetComponent<Animation>().Play("HitImpact");
  GetComponent<Animation>()["HitImpact"].speed = 2;
  controll = false;
  vida -= 0.5f;
  yield return new WaitForSeconds(1.5f);
  controll = true;
 }

 public IEnumerator Hitm(){
  GetComponent<Animation>().Play("HitImpact");
  GetComponent<Animation>()["HitImpact"].speed = 2;
  controll = false;
  vida -= 1;
  yield return new WaitForSeconds(1.5f);
  controll = true;
 }

 /// <summary>
 /// The dodge costs 30 Ki even when transformed, moves the object to layer 15 and pushes it at 100
 /// * lastdir for 0.2 s. It needs an invisibilidadecontrol component on the same object.
 /// </summary>
 public IEnumerator istan(){
  Ki -= 30;
  gameObject.layer = 15;
  GetComponent<Rigidbody>().velocity = new Vector3 (100 * lastdir, 0, 0);
  GetComponent<invisibilidadecontrol>().invisi();
  yield return new WaitForSeconds(0.2f);
  gameObject.layer = layer1;
  GetComponent<invisibilidadecontrol>().invisii();
  controll = true;
  istance = false;
 }
}
