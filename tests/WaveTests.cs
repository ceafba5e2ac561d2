/*
 * Runs each wave spawner variant through its cycle: a first wave about five seconds in, the next
 * once the enemies are cleared, the saved Wave count with its banners, and bosses on the waves
 * named in wavestoboss. Stage builds the shared scene and fills fields by reflection, so a variant
 * without a field just skips it. Clear destroys every Enemy-tagged object and steps a frame so the
 * loss is seen. StandAt and BossAt check clones by exact position against the named points.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WaveTests : SceneTest
{
    // A wave stage as its scene holds it: SpawnPoint0..7 in a row, Mira, the spawner with its inspector
    // values, and where the spawner has them the Waves (or WavesArena) banner and the WavesComplete banner
    // with the pot spawner and SpawnPointMagicPot0..3.
    static T Stage<T>(int amount, int aai, int[] bosswaves = null) where T : MonoBehaviour
    {
        // The default boss waves 9 and 10 lie beyond what these tests play, so no boss comes
        // unless a test asks for one.
        bosswaves ??= new[] { 9, 10 };
        // Points lie 3 apart along x; spawnPoints is handed over as an array of nulls, yet StandAt
        // finds the clones on these points.
        for (int i = 0; i < 8; i++) Obj("SpawnPoint" + i, new Vector3(i * 3, 0, 0));
        Transform mira = Obj("Mira").transform;
        // Mira faces -x so the enemies' rotation can be checked against it.
        mira.forward = new Vector3(-1, 0, 0);
        T s = Obj("Spawner").AddComponent<T>();
        Set(s, "spawnPoints", new Transform[8]);
        Set(s, "enemyPrefabs", new[] { Prefab("Enemy", "Enemy") });
        Set(s, "amountEnemies", amount);
        Set(s, "aai", aai);
        Set(s, "Mira", mira);
        Set(s, "wavestoboss", bosswaves);
        Set(s, "boss", new GameObject[0]);
        // The arena spawner gets the WavesArena banner; the others get Waves only if they have the
        // field.
        if (typeof(T) == typeof(spawnenemyArena)) Set(s, "waveobj", ArenaBanner().gameObject);
        else if (Has(s, "waveobj")) Set(s, "waveobj", Banner(bosswaves).gameObject);
        if (Has(s, "WaveCompleteObj")) Set(s, "WaveCompleteObj", Complete(mira).gameObject);
        return s;
    }

    static bool Has(object o, string field) => o.GetType().GetField(field) != null;

    static void Set(object o, string field, object value) => o.GetType().GetField(field)?.SetValue(o, value);

    static Waves Banner(int[] bosswaves)
    {
        GameObject go = Obj("Waves");
        var w = go.AddComponent<Waves>();
        w.anim = go.AddComponent<Animator>();
        w.wavesdiplay = go.AddComponent<Text>();
        w.wavetext = new[] { Obj("WaveText", parent: go), Obj("BossText", parent: go), Obj("FinalBossText", parent: go) };
        w.wavestoboss = bosswaves;
        return w;
    }

    static WavesArena ArenaBanner()
    {
        GameObject go = Obj("WavesArena");
        var w = go.AddComponent<WavesArena>();
        w.anim = go.AddComponent<Animator>();
        w.wavesdiplay = go.AddComponent<Text>();
        w.wavetext = new[] { Obj("WaveText", parent: go), Obj("BossText", parent: go) };
        return w;
    }

    static WavesComplete Complete(Transform mira)
    {
        GameObject go = Obj("WavesComplete");
        var c = go.AddComponent<WavesComplete>();
        c.anim = go.AddComponent<Animator>();
        c.wavesdiplay = go.AddComponent<Text>();
        // Pot points sit at y = 4, apart from the enemy points at y = 0.
        for (int i = 0; i < 4; i++) Obj("SpawnPointMagicPot" + i, new Vector3(i * 3, 4, 0));
        var pots = Obj("SpawnMagicPot").AddComponent<SpawnMagicPot>();
        pots.spawnPoints = new Transform[4];
        pots.enemyPrefabs = new[] { Prefab("MagicPot") };
        pots.amountEnemies = 3;
        // Amount 3 with aai 1 gives two pots per wave, as asserted after a clear.
        pots.aai = 1;
        pots.Mira = mira;
        c.spawnPot = pots.gameObject;
        return c;
    }

    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    // The fighters' attacks destroy every enemy standing; the next frame sees them gone.
    static void Clear()
    {
        foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(e);
        // Object.Destroy takes effect at the end of the frame, so the step lets the spawners see
        // the enemies gone.
        Host.Step();
    }

    // n clones of the prefab, each standing on one of the points named point0, point1...
    static void StandAt(string prefab, string point, int n)
    {
        GameObject[] all = Host.FindAll(prefab + "(Clone)");
        Assert.Equal(n, all.Length);
        foreach (GameObject g in all)
            Assert.Contains(Enumerable.Range(0, 8).Select(i => GameObject.Find(point + i)), p => p != null && p.transform.position == g.transform.position);
    }

    static GameObject[] Bosses(int n, float x)
    {
        for (int i = 0; i < n; i++) Obj("TargetBoss" + i, new Vector3(x + i, 0, 0));
        // Markers TargetBoss0, 1… sit at x, x + 1…; the boss prefabs are tagged Enemy so Clear
        // removes their clones too.
        return Enumerable.Range(0, n).Select(i => Prefab("Boss" + i, "Enemy")).ToArray();
    }

    static GameObject Target(int i) => GameObject.Find("TargetBoss" + i);

    /// <summary>
    /// Single also asserts exactly one clone of that boss.
    /// </summary>
    static void BossAt(int i, int target) => Assert.Equal(Target(target).transform.position, Host.FindAll("Boss" + i + "(Clone)").Single().transform.position);

    [Fact]
    public void SpawnenemyClearsAWaveShowsTheBannersAndSpawnsTheNext()
    {
        PlayerPrefs.SetInt("inimigosmortos", 7);
        Stage<spawnenemy>(3, 1);
        Host.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("inimigosmortos"));
        // The first frame resets inimigosmortos from 7 to 0 and saves Wave 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Wave"));
        Run(4.9f);
        Assert.Equal(0, Count("Enemy(Clone)"));
        Run(0.2f);
        // Nothing appears before 4.9 s; by 5.1 s amount 3 less aai 1 gives two enemies, turned
        // like Mira.
        StandAt("Enemy", "SpawnPoint", 2);
        Assert.Equal(GameObject.Find("Mira").transform.rotation, Host.FindAll("Enemy(Clone)")[0].transform.rotation);

        Clear();
        Host.Step();
        Assert.Equal("Wave 1 Complete", Find<Text>("WavesComplete").text);
        Assert.Equal("WaveAnim", Find<Animator>("WavesComplete").state);
        // One frame after the clear, the complete banner names wave 1 and two magic pots appear.
        StandAt("MagicPot", "SpawnPointMagicPot", 2);
        Run(3.8f);
        Assert.Equal(1, PlayerPrefs.GetInt("Wave"));
        Assert.Equal("", Find<Text>("Waves").text);
        Run(0.3f);
        Assert.Equal(2, PlayerPrefs.GetInt("Wave"));
        // Wave becomes 2, with its number on the Waves banner, between about 3.8 and 4.1 s after
        // the clear; the enemies follow within 0.9 s.
        Assert.Equal("2", Find<Text>("Waves").text);
        Assert.True(GameObject.Find("WaveText").active);
        Assert.Equal("WaveAnim", Find<Animator>("Waves").state);
        Assert.Equal(0, Count("Enemy(Clone)"));
        Run(0.9f);
        StandAt("Enemy", "SpawnPoint", 2);
        // No error may be logged during the cycle.
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void SpawnenemybossCellSpawnsItsFirstBossesOnOneBossWaveAndTheLastOnTheOther()
    {
        var s = Stage<spawnenemybossCell>(2, 0, new[] { 1, 2 });
        s.boss = Bosses(3, 30);
        s.targetboss = new[] { Target(0), Target(1), Target(2) };
        Run(5.1f);
        // With boss waves 1 and 2, wave 1 brings bosses 0 and 1 at their targets along with two
        // enemies.
        StandAt("Enemy", "SpawnPoint", 2);
        BossAt(0, 0);
        BossAt(1, 1);
        Assert.Equal(0, Count("Boss2(Clone)"));

        Clear();
        Run(5.1f);
        StandAt("Enemy", "SpawnPoint", 2);
        Assert.Equal(0, Count("Boss0(Clone)") + Count("Boss1(Clone)"));
        // Wave 2 brings only boss 2.
        BossAt(2, 2);
    }

    [Fact]
    public void SpawnenemybossduploSpawnsEachBossAtItsTargetOnABossWave()
    {
        var s = Stage<spawnenemybossduplo>(2, 0, new[] { 1, 2 });
        s.boss = Bosses(2, 30);
        s.targetboss = new[] { Target(0), Target(1) };
        Run(5.1f);
        StandAt("Enemy", "SpawnPoint", 2);
        BossAt(0, 0);
        // Both bosses appear together on boss wave 1.
        BossAt(1, 1);
    }

    [Fact]
    public void SpawnenemyArenaUnlocksABossAndAnEnemyTypeEveryFourthWave()
    {
        var s = Stage<spawnenemyArena>(6, 0);
        s.enemyPrefabs = new[] { s.enemyPrefabs[0], Prefab("Enemy2", "Enemy") };
        s.boss = Bosses(2, 30);
        s.targetboss = Target(0);
        s.spawninwaveinimigos = 1;
        s.spawninwavebosses = 1;
        Run(5.1f);
        for (int wave = 2; wave <= 5; wave++)
        {
            Assert.Equal(6, Count("Enemy(Clone)"));
            Assert.Equal(0, Count("Boss0(Clone)"));
            Clear();
            Run(5.1f);
            Assert.Equal(wave, PlayerPrefs.GetInt("Wave"));
            Assert.Equal(wave.ToString(), Find<Text>("WavesArena").text);
        }
        Assert.Equal(6, Count("Enemy(Clone)"));
        // Waves 1 to 4 bring six enemies and no boss; wave 5 brings boss 0 at its target and
        // raises both counters from 1 to 2.
        BossAt(0, 0);
        Assert.Equal(2, s.spawninwaveinimigos);
        Assert.Equal(2, s.spawninwavebosses);

        Clear();
        Run(5.1f);
        // Wave 6 mixes in the second enemy type for six in all, brings no boss, and the banner
        // swaps the number for BossText.
        Assert.Equal(6, Count("Enemy(Clone)") + Count("Enemy2(Clone)"));
        Assert.NotEqual(0, Count("Enemy2(Clone)"));
        Assert.Equal(0, Count("Boss0(Clone)") + Count("Boss1(Clone)"));
        Assert.Equal("", Find<Text>("WavesArena").text);
        Assert.True(GameObject.Find("BossText").active);
        // GameObject.Find returns null for an inactive object, so this checks that WaveText is
        // hidden.
        Assert.False(GameObject.Find("WaveText"));
    }

    [Fact]
    public void Spawnenemy1SpawnsANewWaveOnceTheLastIsGone()
    {
        var s = Stage<spawnenemy1>(3, 0);
        s.yieldTimeMin = 0.5f;
        s.yieldTimeMax = 1;
        Box("Enemy(Clone)", new Vector3(5, 0, 0), Vector3.one, "Enemy");
        Run(2);
        // A standing Enemy(Clone) holds off any spawn for 2 s.
        Assert.Equal(1, Count("Enemy(Clone)"));

        Clear();
        Host.Step();
        StandAt("Enemy", "SpawnPoint", 3);
        Run(3.1f);
        // One frame after the clear three stand on the points; 3.1 s later another three have
        // joined them.
        StandAt("Enemy", "SpawnPoint", 6);
    }

    [Fact]
    public void Spawnenemy2SpawnsOnceTheLastWaveIsGoneAndRaisesTheWaveBanner()
    {
        var s = Stage<spawnenemy2>(3, 0);
        s.yieldTimeMin = s.yieldTimeMax = 10;
        Obj("Enemy(Clone)", tag: "Enemy");
        Run(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Wave"));

        Clear();
        Host.Step();
        StandAt("Enemy", "SpawnPoint", 3);
        // Wave 2 is saved in the spawning frame and shown on the banner a frame later.
        Assert.Equal(2, PlayerPrefs.GetInt("Wave"));
        Host.Step();
        Assert.Equal("2", Find<Text>("Waves").text);
        Assert.True(GameObject.Find("WaveText").active);
        Assert.Equal("WaveAnim", Find<Animator>("Waves").state);
    }

    [Fact]
    public void SpawnMagicPot1SpawnsAtThePotPointsOnceNoEnemyIsLeft()
    {
        for (int i = 0; i < 4; i++) Obj("SpawnPointMagicPot" + i, new Vector3(i * 3, 4, 0));
        var s = Obj("SpawnMagicPot").AddComponent<SpawnMagicPot1>();
        s.spawnPoints = new Transform[4];
        s.enemyPrefabs = new[] { Prefab("Enemy", "Enemy") };
        s.amountEnemies = 3;
        s.yieldTimeMin = 0.5f;
        s.yieldTimeMax = 1;
        s.Mira = Obj("Mira").transform;
        Obj("Enemy(Clone)", tag: "Enemy");
        Run(2);
        Assert.Equal(1, Count("Enemy(Clone)"));

        Clear();
        Host.Step();
        // One frame after the clear four clones stand on the pot points, and six stand there 2.1 s
        // later.
        StandAt("Enemy", "SpawnPointMagicPot", 1 + 3);
        Run(2.1f);
        StandAt("Enemy", "SpawnPointMagicPot", 3 + 3);
    }

    // The player pauses in the frame after a top-up: Update runs on, FixedUpdate does not, so the list
    // of enemies the spawner holds is the one from before the top-up (as at a frame rate above the physics rate).
    [Theory]
    [InlineData("spawnenemy1")]
    [InlineData("spawnenemy2")]
    [InlineData("SpawnMagicPot1")]
    public void ATopUpSpawnsOnceThoughUpdateRunsAgainBeforeFixedUpdate(string spawner)
    {
        for (int i = 0; i < 4; i++) Obj("SpawnPointMagicPot" + i, new Vector3(i * 3, 4, 0));
        MonoBehaviour s = spawner == "spawnenemy1" ? Stage<spawnenemy1>(3, 1) : spawner == "spawnenemy2" ? Stage<spawnenemy2>(3, 1) : Stage<SpawnMagicPot1>(3, 1);
        // SpawnMagicPot1 gets a four-slot array for the four pot points.
        if (s is SpawnMagicPot1) Set(s, "spawnPoints", new Transform[4]);
        var pause = Obj("Pause").AddComponent<PauseMenu>();
        pause.MenuUI = Obj("PauseUI");
        Obj("Enemy(Clone)", tag: "Enemy");
        Host.Step();
        // One standing enemy is within aai 1, so the first frame tops up with 3 − 1 = 2.
        Assert.Equal(1 + 2, Count("Enemy(Clone)"));

        pause.OpenMenu();
        Run(0.5f);
        Assert.Equal(1 + 2, Count("Enemy(Clone)"));
        // Half a second paused brings no second top-up, and spawnenemy2 counts the wave once.
        if (s is spawnenemy2) Assert.Equal(2, PlayerPrefs.GetInt("Wave"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void SpawnAndroidsPutsEachAndroidAtItsTarget()
    {
        var s = Obj("SpawnAndroids").AddComponent<SpawnAndroids>();
        s.androids = Bosses(2, 10);
        s.targets = new[] { Target(0), Target(1) };
        Host.Step();
        BossAt(0, 0);
        // The two androids land on TargetBoss0 and TargetBoss1, at x = 10 and 11.
        BossAt(1, 1);
    }

    [Fact]
    public void Waves1ShowsTheSavedWave()
    {
        PlayerPrefs.SetInt("Wave", 3);
        GameObject go = Obj("Waves");
        var w = go.AddComponent<Waves1>();
        w.anim = go.AddComponent<Animator>();
        w.wavesdiplay = go.AddComponent<Text>();
        w.move = true; // ticked in the scene: no script sets it
        Host.Step();
        Assert.Equal("3", w.wavesdiplay.text);
        Assert.Equal("WaveAnim", w.anim.state);
        // The banner shows saved wave 3, plays WaveAnim and clears move.
        Assert.False(w.move);
    }

    [Fact]
    public void WavesComplete1HoldsItsBossUntilABossWaveComes()
    {
        var s = Stage<spawnenemy2>(1, 0);
        s.yieldTimeMin = s.yieldTimeMax = 10;
        GameObject go = Obj("WavesComplete");
        var c = go.AddComponent<WavesComplete1>();
        c.anim = go.AddComponent<Animator>();
        c.boss = Bosses(1, 30);
        c.target = Target(0);
        c.wavestoboss = new[] { 2, 5 };
        c.move = true; // ticked in the scene: no script sets it
        Obj("Enemy(Clone)", tag: "Enemy");
        Run(1);
        Assert.Equal(0, Count("Boss0(Clone)"));
        // Wave 1 is not in wavestoboss {2, 5}, so no boss comes and move stays set.
        Assert.True(c.move);

        Clear();
        Run(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("Wave"));
        BossAt(0, 0);
        Assert.Equal("WaveAnim", c.anim.state);
        // Wave 2 is a boss wave: the boss appears at its target, the banner plays and move is
        // cleared.
        Assert.False(c.move);
    }

    [Fact]
    public void NoWaveStartsPastMaxwaves()
    {
        void Play<T>() where T : MonoBehaviour
        {
            // Each variant plays in a fresh scene inside the one test.
            Host.Reset();
            var s = Stage<T>(2, 0, new[] { 2, 3 });
            // The Waves banner keeps boss waves 2 and 3, while the spawner's own list moves to 9,
            // so no boss spawns.
            Set(s, "wavestoboss", new[] { 9, 9 });
            Run(5.1f);
            for (int wave = 2; wave <= 3; wave++)
            {
                Clear();
                Run(5.1f);
                Assert.Equal(wave, PlayerPrefs.GetInt("Wave"));
                Assert.Equal(2, Count("Enemy(Clone)"));
            }
            Clear();
            Run(10);
            // Once wave 3 is cleared, ten seconds bring no new wave and no enemy.
            Assert.Equal(3, PlayerPrefs.GetInt("Wave"));
            Assert.Equal(0, Count("Enemy(Clone)"));
            Assert.Equal("Wave 2 Complete", Find<Text>("WavesComplete").text);
        }
        Play<spawnenemy>();
        Play<spawnenemybossCell>();
        Play<spawnenemybossduplo>();
        // Errors are checked once all three variants have played.
        Assert.True(Debug.errors.Count == 0, Debug.errors.Count + " " + Debug.errors.FirstOrDefault());
    }

    [Fact]
    public void BossesComeOnlyOnTheBossWavesWithTheBossBanners()
    {
        var s = Stage<spawnenemy>(2, 0, new[] { 2, 3 });
        s.boss = Bosses(1, 30);
        s.targetboss = Target(0);
        Run(5.1f);
        // Wave 1 is not a boss wave.
        Assert.Equal(0, Count("Boss0(Clone)"));

        string[] shown = { "BossText", "FinalBossText" };
        for (int wave = 2; wave <= 3; wave++)
        {
            Clear();
            Run(5.1f);
            BossAt(0, 0);
            Assert.Equal("", Find<Text>("Waves").text);
            Assert.False(GameObject.Find("WaveText"));
            Assert.True(GameObject.Find(shown[wave - 2]));
            // shown[wave − 2] must be present and shown[3 − wave] absent: BossText on wave 2,
            // FinalBossText on wave 3, each with WaveText hidden and no number.
            Assert.False(GameObject.Find(shown[3 - wave]));
        }
    }

    [Fact]
    public void WaveCountsOncePerClearWhichLeavesAaiStanding()
    {
        Stage<spawnenemy>(3, 1);
        Run(5.1f);
        // Amount 3 less aai 1 gives two enemies.
        Assert.Equal(2, Count("Enemy(Clone)"));

        Object.Destroy(Host.FindAll("Enemy(Clone)")[0]);
        Run(5.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("Wave"));
        // One killed leaves one, within aai, so wave 2 tops up by two to three.
        Assert.Equal(1 + 2, Count("Enemy(Clone)"));

        Object.Destroy(Host.FindAll("Enemy(Clone)")[0]);
        Run(5.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("Wave"));
        // Another kill leaves two, above aai, so no wave starts and Wave stays 2.
        Assert.Equal(2, Count("Enemy(Clone)"));
    }
}
