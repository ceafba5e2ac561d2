// The start: does the engine's part for one short stage on the engine stand-in (stubs/, not the engine).
// It builds the stage's scene as the stage holds it, public fields set as the inspector would, runs
// 30 s of game time with a scripted player and prints one line a second.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Example
{
    /// <summary>
    /// Kept so Print can read the HUD's energy and life values and the two bars' x scales once the
    /// scene is built.
    /// </summary>
    static energybar bar;
    /// <summary>
    /// The button pressed by the last Tap, or null; Play releases it at the start of its next call,
    /// so a tap is held for exactly one frame.
    /// </summary>
    static string tapped;
    /// <summary>
    /// Frame counts of the last Magic and Attack taps, which Play uses to space them out; both
    /// start at 0, so the first of each is not held back.
    /// </summary>
    static int lastAttack, lastBlast;

    public static int Main()
    {
        // Host.Reset empties the scene and prefs, zeroes time and reseeds Random with 1, so each
        // run starts from the same state.
        Host.Reset();
        // Saved before the scene is built; BuildStage fills index 1 of SpawnPlayers.Player, the
        // same number, and leaves the other entries alone.
        PlayerPrefs.SetInt("PlayerSelecionado", 1);
        BuildStage();
        for (int second = 1; second <= 30; second++)
        {
            // Play sets the input before each Host.Step, so the frame that Step runs sees it.
            for (int f = 0; f < 60; f++) // the host's 60 frames a second
            {
                Play();
                Host.Step();
            }
            Print(second);
        }
        // Host.Send hands exceptions thrown by scripts to Debug.LogException instead of letting
        // them end the loop, so what Debug.errors gathered is listed at the end.
        foreach (string e in Debug.errors) Console.WriteLine("error: " + e);
        return 0;
    }

    static void BuildStage()
    {
        // The box is 1 high with its centre at y -0.5, so the ground's top is at y 0; it spans 400
        // in x and 20 in z.
        Box(Obj("Ground", new Vector3(0, -0.5f, 0), tag: "Ground"), new Vector3(400, 1, 20));

        // energybar.LateUpdate sets each bar's x scale to its value over its maximum, clamped to
        // 0..1: with energy 100 and maxenergy 500 the energy bar's x scale is 0.20.
        bar = Obj("Canvas").AddComponent<energybar>();
        bar.energyBar = Obj("EnergyBar", parent: bar.gameObject).transform;
        bar.lifeBar = Obj("LifeBar", parent: bar.gameObject).transform;
        (bar.maxenergy, bar.maxlife) = (500, 10);

        // Tagged MainCamera and given a Camera on the next line, so Camera.main returns it.
        GameObject cam = Obj("Main Camera", new Vector3(0, 4, -12), tag: "MainCamera");
        cam.AddComponent<Camera>();
        var shake = cam.AddComponent<CameraShake>();
        (shake.shakeTime, shake.shakeDist) = (0.3f, 0.2f);
        var limits = cam.AddComponent<cameralimits>();
        (limits.xleftLimit, limits.xrightLimit, limits.yleftLimit, limits.yrightLimit, limits.zz, limits.zzz) = (-30, 30, 2, 10, -12, -3);

        Obj("SpawnPlayers", new Vector3(0, 1, 0)).AddComponent<SpawnPlayers>().Player[1] = FighterPrefab();

        // One empty object, given to both spawners as Mira.
        Transform mira = Obj("Mira").transform;
        var waves = Obj("Waves").AddComponent<Waves>();
        waves.wavesdiplay = Obj("WaveNumber", parent: waves.gameObject).AddComponent<Text>();
        // Three hidden children made in this order; Hidden puts each at the Waves object's
        // position and switches it off.
        waves.wavetext = new[] { "WaveText", "BossText", "LastBossText" }.Select(n => Hidden(n, waves.gameObject)).ToArray();
        // The same wave numbers are given to the enemy spawner below.
        waves.wavestoboss = new[] { 5, 10 };
        waves.anim = waves.gameObject.AddComponent<Animator>();

        // Pot spawn points at x -6, -2, 2 and 6.
        for (int i = 0; i < 4; i++) Obj("SpawnPointMagicPot" + i, new Vector3(-6 + 4 * i, 1, 0));
        var pots = Obj("SpawnMagicPot").AddComponent<SpawnMagicPot>();
        // Only the length is set here; the four entries stay null.
        pots.spawnPoints = new Transform[4];
        pots.enemyPrefabs = new[] { PotPrefab() };
        (pots.amountEnemies, pots.Mira) = (1, mira);

        var complete = Obj("WavesComplete").AddComponent<WavesComplete>();
        complete.wavesdiplay = Obj("WaveCompleteText", parent: complete.gameObject).AddComponent<Text>();
        complete.anim = complete.gameObject.AddComponent<Animator>();
        complete.spawnPot = pots.gameObject;

        // Four spawn points on each side of the fighter.
        for (int i = 0; i < 8; i++) Obj("SpawnPoint" + i, new Vector3(i < 4 ? -16 + 2 * i : 4 + 2 * i, 1, 0));
        // The loop above puts points at x -16, -14, -12, -10 and 12, 14, 16, 18, so each is at
        // least 10 units from SpawnPlayers at x 0.
        var spawner = Obj("SpawnEnemy").AddComponent<spawnenemy>();
        // As with the pots, the eight entries stay null here.
        spawner.spawnPoints = new Transform[8];
        spawner.enemyPrefabs = new[] { EnemyPrefab() };
        (spawner.amountEnemies, spawner.Mira, spawner.wavestoboss) = (3, mira, new[] { 5, 10 });
        (spawner.waveobj, spawner.WaveCompleteObj) = (waves.gameObject, complete.gameObject);

        var kills = Obj("InimigosMortos").AddComponent<ContadorInimigosMortos>();
        kills.continterf = kills.gameObject.AddComponent<Text>();
        Obj("GameOver").AddComponent<GameOver1>().GameOverMenu = Hidden("GameOverPanel");
        // PausePanel is made with Obj, so unlike GameOverPanel it starts active.
        Obj("Pause").AddComponent<PauseMenu>().MenuUI = Obj("PausePanel");
    }

    // The fighter's prefab: its body, the parts it switches on and off, and what it spawns.
    static GameObject FighterPrefab()
    {
        // Tagged Player, the tag that Play and Print look for in the scene.
        GameObject go = Body(Prefab("Fighter", "Player"));
        var f = go.AddComponent<controller>();
        (f.vida, f.Ki, f.kimax, f.kichargespeed, f.voandolowki) = (10, 100, 500, 60, 10);
        (f.speed, f.jumpforce, f.fallingforce, f.dashforce, f.raysize, f.doubletCooldown) = (6, 12, 10, 30, 0.3f, 0.3f);
        (f.atkcooldown, f.Excooldown, f.kiblastChargeMax, f.combotimec) = (0.5f, 1, 1, 1);
        f.comboexectim = new[] { 0, 0.2f, 0.2f, 0.2f };
        // 0.9 below the centre of the 2-high box, just above its bottom at -1; the next line turns
        // it to face straight down.
        f.Downray = Obj("Downray", new Vector3(0, -0.9f, 0), go);
        f.Downray.transform.forward = -Vector3.up;
        // One unit ahead of the fighter in z.
        f.target = Obj("target", new Vector3(0, 0, 1), go);
        f.auras = Enumerable.Range(0, 4).Select(i => Hidden("Aura" + i, go)).ToArray();
        f.auradash = Enumerable.Range(0, 4).Select(i => Hidden("AuraDash" + i, go)).ToArray();
        f.chargeKiBlast = Hidden("ChargeKiBlast", go);
        // Four trigger boxes, 4 by 2 by 2, each with a 0.2 s lifetime through Shortlived.
        f.atkObj = Enumerable.Range(0, 4).Select(i => Box(Shortlived("Atk" + i, "PlayerAtk", 0.2f), new Vector3(4, 2, 2), true)).ToArray();
        // A one-unit trigger with a 1.5 s lifetime; the next lines give it a Rigidbody without
        // gravity and a ProjetilVelocity with spd 20.
        f.kiblastObj = Box(Shortlived("Kiblast", "PlayerAtk", 1.5f), Vector3.one, true);
        f.kiblastObj.AddComponent<Rigidbody>().useGravity = false;
        f.kiblastObj.AddComponent<ProjetilVelocity>().spd = 20;
        return go;
    }

    static GameObject EnemyPrefab()
    {
        // A little shorter than the fighter: standing, its centre is a little lower.
        GameObject go = Body(Prefab("Enemy", "Enemy"), 1.8f);
        var e = go.AddComponent<enemyfinder>();
        (e.controll, e.vida, e.moveSpeed, e.maxdist, e.mindist) = (true, 3, 3, 20, 1.5f);
        e.target = Obj("target", new Vector3(0, 0, 1), go);
        e.atk = Box(Shortlived("EnemyPunch", "EnemyAtk", 0.2f), new Vector3(3, 2, 2), true);
        e.atkmax = Box(Shortlived("EnemyKick", "EnemyAtkMax", 0.2f), new Vector3(3, 2, 2), true);
        // A single coin prefab, a half-unit trigger box.
        e.Itemobj = new[] { Box(Prefab("Coin"), new Vector3(0.5f, 0.5f, 0.5f), true) };
        e.Itemobj[0].AddComponent<coin>();
        return go;
    }

    // A pot that breaks into a heart: the heart has a solid box to land with and a trigger box to be picked up by.
    static GameObject PotPrefab()
    {
        GameObject heart = Box(Box(Prefab("Heart"), new Vector3(0.5f, 0.5f, 0.5f)), Vector3.one, true);
        // Freezing rotation keeps the heart upright as it falls and lands.
        heart.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        heart.AddComponent<heart>();
        GameObject pot = Box(Prefab("MagicPot"), Vector3.one);
        pot.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        var p = pot.AddComponent<MagicPot>();
        (p.vida, p.objctsspawn, p.effect) = (1, new[] { heart }, Shortlived("PotEffect", "Untagged", 0.5f));
        return pot;
    }

    // The scripted player, frame by frame (60 a second): walks right with a jump (0.5 to 2.5 s), holds
    // Attack for a Ki charge (3 to 4.5 s), then goes for the nearest enemy, with a ki blast from afar
    // and attack combos up close. A tap is a press released on the next frame.
    static void Play()
    {
        // Release the button pressed on the last call before anything else, even on the frames
        // that return early below.
        if (tapped != null) CrossPlatformInputManager.SetButtonUp(tapped);
        tapped = null;
        // Looked up every frame, since the fighter may not be in the scene yet or may be gone.
        GameObject me = GameObject.FindWithTag("Player");
        int f = Time.frameCount;
        // Nothing for the first 30 frames or while there is no fighter.
        if (!me || f < 30) return;
        if (f < 180)
        {
            // The axis stays at 1 through frame 149 and is 0 from frame 150 until the charge.
            CrossPlatformInputManager.SetAxis("Horizontal", f < 150 ? 1 : 0);
            if (f == 90) Tap("Jump");
            return;
        }
        if (f == 180) CrossPlatformInputManager.SetButtonDown("Attack");
        if (f == 270) CrossPlatformInputManager.SetButtonUp("Attack");
        if (f <= 270) return;

        float x = me.transform.position.x;
        // Nearest by x distance only; null when no object is tagged Enemy.
        GameObject foe = GameObject.FindGameObjectsWithTag("Enemy").OrderBy(e => Math.Abs(e.transform.position.x - x)).FirstOrDefault();
        float dx = foe ? foe.transform.position.x - x : 0;
        // Full axis toward the foe while it is more than 1.5 away in x, else 0: dx -4 gives -1, dx
        // 1 gives 0, and with no foe dx is 0.
        CrossPlatformInputManager.SetAxis("Horizontal", Math.Abs(dx) > 1.5f ? Math.Sign(dx) : 0);
        if (!foe) return;
        // Farther than 5 in x: a blast if more than 240 frames (4 s) have passed since the last;
        // nearer than 2.5: an attack at least 36 frames (0.6 s) after the last. Between 2.5 and 5,
        // neither.
        if (Math.Abs(dx) > 5 && f - lastBlast > 240) Tap("Magic", ref lastBlast);
        else if (Math.Abs(dx) < 2.5f && f - lastAttack >= 36) Tap("Attack", ref lastAttack);
    }

    /// <summary>
    /// The assignment stores the button in tapped, so the next Play call releases it.
    /// </summary>
    static void Tap(string button) => CrossPlatformInputManager.SetButtonDown(tapped = button);

    static void Tap(string button, ref int frame)
    {
        frame = Time.frameCount;
        Tap(button);
    }

    static void Print(int second)
    {
        GameObject me = GameObject.FindWithTag("Player");
        // With no fighter, the line reads "fighter gone" instead of its position, vida and Ki.
        controller f = me ? me.GetComponent<controller>() : null;
        Vector3 p = f ? f.transform.position : Vector3.zero;
        string fighter = f ? $"fighter ({p.x,5:0.0}, {p.y:0.0}) vida {f.vida,2:0} Ki {f.Ki,3:0}" : "fighter gone";
        Console.WriteLine($"{second,2} s  {fighter} | bars Ki {bar.energy,3:0} ({bar.energyBar.localScale.x:0.00}) vida {bar.life,2:0} ({bar.lifeBar.localScale.x:0.00})"
            + $" | enemies {GameObject.FindGameObjectsWithTag("Enemy").Length} | inimigosmortos {PlayerPrefs.GetInt("inimigosmortos")}"
            + $" Wave {PlayerPrefs.GetInt("Wave")} coins {PlayerPrefs.GetInt("Coins")}");
    }

    static GameObject Obj(string name, Vector3 at = default, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = at;
        return go;
    }

    static GameObject Hidden(string name, GameObject parent = null)
    {
        // A child starts where its parent is; with no parent, at the origin.
        GameObject go = Obj(name, parent?.transform.position ?? default, parent);
        // Host.Live skips inactive objects, so this one gets no messages until it is switched on.
        go.SetActive(false);
        return go;
    }

    static GameObject Box(GameObject go, Vector3 size, bool trigger = false)
    {
        // Each call adds another BoxCollider, so calling Box twice on one object leaves two.
        var box = go.AddComponent<BoxCollider>();
        (box.size, box.isTrigger) = (size, trigger);
        return go;
    }

    // A body that stands on the ground, with its animations.
    static GameObject Body(GameObject go, float height = 2)
    {
        // Box returns the same object, so the Rigidbody goes on the body itself.
        Box(go, new Vector3(1, height, 1)).AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        go.AddComponent<Animation>();
        return go;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Host.Prefab keeps the object out of the scene: it gets no messages and Find does not see
        // it until it is cloned.
        GameObject p = Host.Prefab(name);
        p.tag = tag;
        return p;
    }

    // A prefab that goes away after the given seconds.
    static GameObject Shortlived(string name, string tag, float seconds)
    {
        GameObject p = Prefab(name, tag);
        p.AddComponent<DESTROYobjectsTime>().tempopradestruir = seconds;
        return p;
    }
}
