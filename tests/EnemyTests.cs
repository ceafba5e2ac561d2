/*
 * Builds each enemy type through reflection as its prefab would hold it and fills its public
 * fields from a shared table. Theories with per-type expectations then check chasing at moveSpeed,
 * roaming or waiting while the player is far, attack wind-up and spawn point, vida lost per hit
 * tag, drops and the inimigosmortos count at death, the shared boss UI, armour, stun and patrols.
 * Host.Step is one frame of 1/60 s, as RunUntil's 1200 steps for 20 s show.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The enemies and bosses as the wave spawners put them in a stage, fighting a Player-tagged body.
public class EnemyTests : SceneTest
{
    /// <summary>
    /// right is the facing of the enemy and its parts. far lies well beyond the 100 maxdist, so
    /// chasers wait. near is about 1.12 away, inside mindist 1.5, so attacks start.
    /// </summary>
    static readonly Vector3 right = new Vector3(1, 0, 0), far = new Vector3(300, 0, 0), near = new Vector3(1, 0.5f, 0);

    // A wide maxdist: RaditzBoss's Start flings it up to 80 units, and it chases from there.
    static readonly (string field, object value)[] inspector =
    {
        ("controll", true), ("vida", 10), ("maxdist", 100f), ("mindist", 1.5f), ("mindist2", 2f), ("moveSpeed", 4),
        ("moveSpeed", 4f), ("timtoattack", 1f), ("timtoattack2", 1f), ("reativararmaduracooldown", 100f), ("atktype", 1),
        ("maxmov", 3), ("speed", 2), ("timestopc", 1f), ("raysize", 3f), ("raysize2", 3f),
    };

    // An enemy as its prefab holds it at the origin, facing +x: a body with a 1x2x1 box, its Animation,
    // the parts it points at as children (targets 1 ahead), prefabs for its attacks and two drops.
    // Its armour starts broken, with a long cooldown; the armour test sets its own.
    internal static MonoBehaviour Enemy(Type type)
    {
        // A 1x2x1 box tagged Enemy, with gravity off and rotation frozen, so it moves only where
        // its scripts push it.
        GameObject go = Box(type.Name, Vector3.zero, new Vector3(1, 2, 1), "Enemy");
        go.transform.forward = right;
        var body = go.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.constraints = RigidbodyConstraints.FreezeRotation;
        go.AddComponent<Animation>();
        // The type arrives as a runtime Type, so AddComponent<T> is made generic and invoked
        // through reflection.
        var e = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        // Every public GameObject field is filled except player and especialui, which stay unset
        // here.
        foreach (FieldInfo f in type.GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "player" && f.Name != "especialui"))
        {
            // A field starting with atk gets a prefab of its own name, so a spawned atk shows up
            // as atk(Clone) for the counts.
            if (f.Name.StartsWith("atk")) { f.SetValue(e, Prefab(f.Name)); continue; }
            GameObject part = Obj(f.Name, parent: go);
            part.transform.forward = right;
            // target sits one ahead at height 0, and targetN sits one ahead at height N; for
            // example, target2 sits at (1,2,0).
            if (f.Name.StartsWith("target")) part.transform.position = new Vector3(1, f.Name.Length == 6 ? 0 : f.Name[6] - '0', 0);
            f.SetValue(e, part);
        }
        // Where an Itemobj field exists, it gets two drops; the death test reads rand to know
        // which one to expect.
        type.GetField("Itemobj")?.SetValue(e, new[] { Prefab("Coin"), Prefab("Heart") });
        foreach (var (name, value) in inspector)
            if (type.GetField(name) is FieldInfo f && f.FieldType == value.GetType()) f.SetValue(e, value);
        return e;
    }

    // The stage: the enemy at the origin, the player's body at `player`, the shared "especialuienemy" UI.
    static MonoBehaviour Stage(Type type, Vector3 player)
    {
        // The shared especialuienemy object must exist before the enemy's first frame.
        Obj("especialuienemy");
        Box("Player", player, new Vector3(1, 2, 1), "Player").AddComponent<Rigidbody>().useGravity = false;
        return Enemy(type);
    }

    static T Get<T>(object o, string field) => (T)o.GetType().GetField(field).GetValue(o);
    static void Set(object o, string field, object value) => o.GetType().GetField(field).SetValue(o, value);
    static Vector3 Velocity(MonoBehaviour e) => e.GetComponent<Rigidbody>().velocity;
    /// <summary>
    /// moveSpeed may be declared as int or float, so it is read as object and converted.
    /// </summary>
    static float Speed(MonoBehaviour e) => Convert.ToSingle(Get<object>(e, "moveSpeed"));
    static Transform Player => GameObject.FindWithTag("Player").transform;

    static void RunUntil(Func<bool> done)
    {
        // Steps until done holds, for at most 1200 steps (20 s at 60 frames a second), then fails
        // if it still does not hold.
        for (int i = 0; i < 1200 && !done(); i++) Host.Step();
        Assert.True(done(), "not within 20 s");
    }

    // Player attack boxes of that tag laid over the enemy for one frame, then gone.
    static void Strike(MonoBehaviour e, string tag, int boxes = 1)
    {
        // Several boxes in one frame let a single Strike land more than one hit; the death test
        // uses this to check that a kill is counted once.
        GameObject[] hits = Enumerable.Range(0, boxes).Select(i => Box(tag, e.transform.position, Vector3.one, tag, trigger: true)).ToArray();
        Host.Step();
        foreach (GameObject hit in hits) UnityEngine.Object.Destroy(hit);
        Host.Step();
    }

    [Theory]
    [InlineData(typeof(random2dmove))]
    [InlineData(typeof(random2dmove2))]
    [InlineData(typeof(random2dmove3))]
    [InlineData(typeof(random2dmoveAndroid))]
    [InlineData(typeof(random2dmoveBuu))]
    [InlineData(typeof(random2dmoveCell))]
    [InlineData(typeof(random2dmovefreeza))]
    [InlineData(typeof(random2dmovefreeza1))]
    [InlineData(typeof(buu))]
    [InlineData(typeof(Cell))]
    [InlineData(typeof(RaditzBoss1))]
    [InlineData(typeof(enemyfinder))]
    [InlineData(typeof(enemyfinder2))]
    [InlineData(typeof(RaditzBoss))]
    public void ItClosesInOnThePlayerAtItsSpeed(Type type)
    {
        var player = new Vector3(12, 6, 0);
        MonoBehaviour e = Stage(type, player);
        Host.Step();
        Vector3 from = e.transform.position;
        // One frame in, velocity must point straight from the enemy to the player at exactly
        // moveSpeed.
        Assert.True(Velocity(e) == (player - from).normalized * Speed(e), "velocity " + Velocity(e));
        Run(0.5f);
        // After 0.5 s the gap shrinks by moveSpeed × 0.5, compared to one decimal. For example,
        // with moveSpeed 4 a starting gap of about 13.42 falls to about 11.42.
        Assert.Equal(Vector3.Distance(from, player) - Speed(e) * 0.5f, Vector3.Distance(e.transform.position, player), 1);
    }

    [Theory]
    [InlineData(typeof(random2dmove), true)]
    [InlineData(typeof(random2dmove1), true)]
    [InlineData(typeof(random2dmove2), true)]
    [InlineData(typeof(random2dmove3), true)]
    [InlineData(typeof(random2dmoveAndroid), true)]
    [InlineData(typeof(random2dmoveBuu), true)]
    [InlineData(typeof(random2dmoveCell), true)]
    [InlineData(typeof(random2dmovefreeza), true)]
    [InlineData(typeof(random2dmovefreeza1), true)]
    [InlineData(typeof(buu), false)]
    [InlineData(typeof(Cell), false)]
    [InlineData(typeof(RaditzBoss1), false)]
    [InlineData(typeof(enemyfinder), false)]
    [InlineData(typeof(enemyfinder2), false)]
    [InlineData(typeof(RaditzBoss), false)]
    public void WhileThePlayerIsFarRoamersRoamInTheirBoxAndChasersWait(Type type, bool roams)
    {
        MonoBehaviour e = Stage(type, far);
        Host.Step();
        Vector3 at = e.transform.position, heading = Velocity(e).normalized;
        bool turned = false;
        for (int i = 0; i < 240; i++)
        {
            Host.Step();
            Vector3 p = e.transform.position;
            // Chasers must hold both their position and zero velocity on every one of the 240
            // frames.
            if (!roams) Assert.True(p == at && Velocity(e) == Vector3.zero, "moved to " + p);
            if (!roams) continue;
            // Roamers stay within |x| ≤ 6.1 and |y| ≤ 4.2, move at exactly moveSpeed, and must
            // change heading at least once in the 4 s.
            Assert.True(Math.Abs(p.x) <= 6.1f && Math.Abs(p.y) <= 4.2f, "out of its box at " + p);
            Assert.Equal(Speed(e), Velocity(e).magnitude, 3);
            turned |= Velocity(e).normalized != heading;
        }
        Assert.Equal(roams, turned);
    }

    [Theory]
    [InlineData(typeof(random2dmove), 0.5f, "Dash_005", "target", "")]
    [InlineData(typeof(random2dmove2), 0.3f, "Dash_005", "target", "especialuienemy")]
    [InlineData(typeof(random2dmove3), 0.5f, "Dash_005", "target", "")]
    [InlineData(typeof(random2dmoveAndroid), 0.5f, "Dash_014", "target", "")]
    [InlineData(typeof(random2dmoveBuu), 0.5f, "Dash_010", "target1", "parented")]
    [InlineData(typeof(random2dmoveCell), 2f, "Dash_011", "target", "chargeObj")]
    [InlineData(typeof(random2dmovefreeza), 0.5f, "Dash_005", "target", "")]
    [InlineData(typeof(random2dmovefreeza1), 0.5f, "AngryBlast", "", "parented")]
    [InlineData(typeof(buu), 1f, "Dash_010", "target2", "")]
    [InlineData(typeof(Cell), 2f, "Dash_011", "target", "chargeObj especialuienemy")]
    [InlineData(typeof(RaditzBoss1), 2f, "Dash_005", "target", "especialuienemy")]
    [InlineData(typeof(enemyfinder), 0.5f, "Dash_008", "target", "")]
    [InlineData(typeof(enemyfinder2), 0.5f, "Dash_005", "target", "")]
    [InlineData(typeof(RaditzBoss), 2f, "Dash_005", "target", "especialuienemy")]
    public void AnAttackSpawnsItsAtkAfterItsWindUp(Type type, float windUp, string clip, string from, string shows)
    {
        MonoBehaviour e = Stage(type, near);
        // Once the attack flag rises, the spawn must wait out windUp: no atk at windUp - 0.05 s,
        // exactly one at windUp + 0.05 s, with the named clip still playing.
        RunUntil(() => Get<bool>(e, "attack"));
        // A chargeObj appears during the wind-up only for the types that list it, and it is gone
        // once atk spawns.
        Assert.Equal(shows.Contains("chargeObj"), Count("chargeObj") == 1);
        Run(windUp - 0.05f);
        Assert.Equal(0, Count("atk(Clone)"));
        Assert.True(e.GetComponent<Animation>().IsPlaying(clip));
        Run(0.1f);
        Transform atk = Host.FindAll("atk(Clone)").Single().transform;
        // atk spawns at the named part, or at the enemy itself when from is empty, and is parented
        // to the enemy only for the types marked parented.
        Assert.True(atk.position == (from == "" ? e.transform : Get<GameObject>(e, from).transform).position);
        Assert.Equal(shows.Contains("parented") ? e.transform : null, atk.parent);
        Assert.Equal(0, Count("chargeObj"));

        // Moving the player away and waiting one timtoattack: by then, types marked
        // especialuienemy have hidden the shared UI, and the others leave it at a count of 1.
        Player.position = far;
        Run(Get<float>(e, "timtoattack"));
        Assert.Equal(shows.Contains("especialuienemy") ? 0 : 1, Count("especialuienemy"));
    }

    [Theory]
    [InlineData(typeof(random2dmove), 1, 2, 3)]
    [InlineData(typeof(random2dmove2), 1, 0, 3)]
    [InlineData(typeof(random2dmove3), 1, 0, 3)]
    [InlineData(typeof(random2dmoveAndroid), 1, 2, 3)]
    [InlineData(typeof(random2dmoveBuu), 1, 2, 3)]
    [InlineData(typeof(random2dmoveCell), 1, 2, 3)]
    [InlineData(typeof(random2dmovefreeza), 1, 2, 3)]
    [InlineData(typeof(random2dmovefreeza1), 1, 2, 3)]
    [InlineData(typeof(buu), 1, 0, 3)]
    [InlineData(typeof(Cell), 1, 0, 3)]
    [InlineData(typeof(RaditzBoss1), 1, 0, 3)]
    [InlineData(typeof(enemyfinder), 1, 2, 3)]
    [InlineData(typeof(enemyfinder2), 1, 2, 3)]
    [InlineData(typeof(RaditzBoss), 1, 0, 3)]
    [InlineData(typeof(enemy), 1, 2, 3)]
    [InlineData(typeof(enemy1), 1, 0, 0)]
    [InlineData(typeof(enemy2), 1, 0, -1)]
    public void APlayerHitTakesVidaByItsKind(Type type, int atk, int max, int especial)
    {
        MonoBehaviour e = Stage(type, far);
        Host.Step();
        int vida = 10;
        // Hits land in the order PlayerAtk, PlayerAtkMax, PlayerEspecial, and a negative loss
        // skips that tag. For example, random2dmove goes 10, 9, 7, 4, while enemy2 skips the
        // special.
        foreach (var (tag, loss) in new[] { ("PlayerAtk", atk), ("PlayerAtkMax", max), ("PlayerEspecial", especial) }.Where(h => h.Item2 >= 0))
        {
            Strike(e, tag);
            Assert.Equal(vida -= loss, Get<int>(e, "vida"));
        }
    }

    [Theory]
    [InlineData(typeof(random2dmove), true, true)]
    [InlineData(typeof(random2dmove2), true, true)]
    [InlineData(typeof(random2dmove3), true, true)]
    [InlineData(typeof(random2dmoveAndroid), true, true)]
    [InlineData(typeof(random2dmoveBuu), true, true)]
    [InlineData(typeof(random2dmoveCell), true, true)]
    [InlineData(typeof(random2dmovefreeza), true, true)]
    [InlineData(typeof(random2dmovefreeza1), true, true)]
    [InlineData(typeof(buu), true, true)]
    [InlineData(typeof(Cell), true, true)]
    [InlineData(typeof(RaditzBoss1), true, true)]
    [InlineData(typeof(enemyfinder), true, true)]
    [InlineData(typeof(enemyfinder2), true, true)]
    [InlineData(typeof(RaditzBoss), true, true)]
    [InlineData(typeof(enemy), false, true)]
    [InlineData(typeof(enemy1), false, false)]
    [InlineData(typeof(enemy2), false, true)]
    public void AtVidaZeroItDropsItsItemCountsTheKillOnceAndIsGone(Type type, bool drops, bool counts)
    {
        MonoBehaviour e = Stage(type, far);
        // With vida 1 and two boxes in one Strike, two hits land in the same frame. The count must
        // still rise only from 5 to 6, or stay at 5 for enemy1.
        PlayerPrefs.SetInt("inimigosmortos", 5);
        Set(e, "vida", 1);
        Host.Step();
        // The drop's place and choice are read one frame after start, before the kill. The drop
        // must appear within 0.1 of target's position and be the Itemobj entry at rand.
        Vector3 at = Get<GameObject>(e, "target").transform.position;
        string item = drops ? Get<GameObject[]>(e, "Itemobj")[Get<int>(e, "rand")].name + "(Clone)" : "none";
        Strike(e, "PlayerAtk", 2);
        // Unity's overloaded == reports a destroyed component as null.
        Assert.True(e == null);
        Run(1);
        Assert.Equal(counts ? 6 : 5, PlayerPrefs.GetInt("inimigosmortos"));
        Assert.Equal(drops ? 1 : 0, Count("Coin(Clone)") + Count("Heart(Clone)"));
        if (drops) Assert.True(Vector3.Distance(at, Host.FindAll(item).Single().transform.position) < 0.1f);
    }

    // The shared UI is hidden when the boss starts, as another boss's finished attack leaves it.
    [Theory]
    [InlineData(typeof(Cell))]
    [InlineData(typeof(RaditzBoss1))]
    [InlineData(typeof(RaditzBoss))]
    public void ABossStartedWhileTheSharedUIIsHiddenStillAttacks(Type type)
    {
        MonoBehaviour e = Stage(type, near);
        // Even with the shared UI hidden before the boss's first frame, the boss must still spawn
        // its atk and end its attack.
        GameObject.Find("especialuienemy").active = false;
        RunUntil(() => Count("atk(Clone)") == 1 && !Get<bool>(e, "attack"));
    }

    [Theory]
    [InlineData(typeof(Cell))]
    [InlineData(typeof(RaditzBoss1))]
    [InlineData(typeof(RaditzBoss))]
    public void ABossKilledInItsWindUpHidesTheSharedUI(Type type)
    {
        MonoBehaviour e = Stage(type, near);
        RunUntil(() => Get<bool>(e, "attack"));
        // During the wind-up the shared UI is up; killing the boss then must hide it within the
        // same Strike.
        Assert.Equal(1, Count("especialuienemy"));
        Set(e, "vida", 1);
        Strike(e, "PlayerAtk");
        Assert.True(e == null);
        Assert.Equal(0, Count("especialuienemy"));
    }

    [Theory]
    [InlineData(typeof(enemy))]
    [InlineData(typeof(enemy2))]
    public void TwoKillsInOneFrameCountTwoAndALevelLoadCountsNone(Type type)
    {
        // a and b both stand at the origin, so one Strike box kills both. alive stands 20 above,
        // out of reach.
        MonoBehaviour a = Stage(type, far), b = Enemy(type), alive = Enemy(type);
        alive.transform.position = new Vector3(0, 20, 0);
        PlayerPrefs.SetInt("inimigosmortos", 5);
        Set(a, "vida", 1);
        Set(b, "vida", 1);
        Host.Step();
        Strike(a, "PlayerAtk");
        Assert.True(a == null && b == null);
        // Two kills in one frame count two: 5 becomes 7.
        Assert.Equal(7, PlayerPrefs.GetInt("inimigosmortos"));
        // Loading level 0 destroys alive without counting it as a kill.
        Application.LoadLevel(0);
        Host.Step();
        Assert.True(alive == null);
        Assert.Equal(7, PlayerPrefs.GetInt("inimigosmortos"));
    }

    [Theory]
    [InlineData(typeof(random2dmove), true)]
    [InlineData(typeof(random2dmove2), false)]
    [InlineData(typeof(random2dmove3), true)]
    [InlineData(typeof(random2dmoveAndroid), true)]
    [InlineData(typeof(random2dmoveBuu), true)]
    [InlineData(typeof(random2dmovefreeza), true)]
    [InlineData(typeof(random2dmovefreeza1), true)]
    [InlineData(typeof(RaditzBoss), false)]
    public void ArmourTakesTheFirstHitsAndComesBackAfterItsCooldown(Type type, bool burst)
    {
        // Armour is set to 3 with a 2 s cooldown. The first three PlayerAtk hits only spend armour
        // and leave controll on; the fourth takes one vida.
        MonoBehaviour e = Stage(type, near);
        Set(e, "superarmaduraVida", 3);
        Set(e, "reativararmaduracooldown", 2f);
        Host.Step();
        for (int i = 0; i < 3; i++) Strike(e, "PlayerAtk");
        Assert.Equal((10, 0, true), (Get<int>(e, "vida"), Get<int>(e, "superarmaduraVida"), Get<bool>(e, "controll")));
        Strike(e, "PlayerAtk");
        Assert.Equal(9, Get<int>(e, "vida"));

        // The armour stays at 0 for 1.8 s and is back at 3 by 2.1 s.
        Run(1.8f);
        Assert.Equal(0, Get<int>(e, "superarmaduraVida"));
        Run(0.3f);
        Assert.Equal(3, Get<int>(e, "superarmaduraVida"));
        Run(0.6f);
        // 0.6 s after the armour returns, types marked burst have spawned one atkmax2 at the near
        // player. A special then spends all 3 armour at once and leaves vida at 9.
        Assert.Equal(burst ? 1 : 0, Count("atkmax2(Clone)"));
        Strike(e, "PlayerEspecial");
        Assert.Equal((9, 0), (Get<int>(e, "vida"), Get<int>(e, "superarmaduraVida")));
    }

    [Theory]
    [InlineData(typeof(random2dmove), 3f)]
    [InlineData(typeof(random2dmove2), 3f)]
    [InlineData(typeof(random2dmove3), 3f)]
    [InlineData(typeof(random2dmoveAndroid), 3f)]
    [InlineData(typeof(random2dmoveBuu), 3f)]
    [InlineData(typeof(random2dmoveCell), 3f)]
    [InlineData(typeof(random2dmovefreeza), 3f)]
    [InlineData(typeof(random2dmovefreeza1), 3f)]
    [InlineData(typeof(buu), 3f)]
    [InlineData(typeof(Cell), 3f)]
    [InlineData(typeof(RaditzBoss1), 3f)]
    [InlineData(typeof(enemyfinder), 1f)]
    [InlineData(typeof(enemyfinder2), 3f)]
    [InlineData(typeof(RaditzBoss), 3f)]
    public void AfterAHitItDoesNotMoveUntilItsStunEnds(Type type, float stun)
    {
        MonoBehaviour e = Stage(type, near);
        // The enemy is hit once its attack starts. The player then moves 10 right and 5 up, so any
        // resumed chase would show at once in the velocity.
        RunUntil(() => Get<bool>(e, "attack"));
        Strike(e, "PlayerAtk");
        Vector3 at = e.transform.position;
        Player.position = at + new Vector3(10, 5, 0);
        // The enemy must still be exactly in place 0.15 s before the stun ends and chasing at
        // moveSpeed 0.15 s after. enemyfinder's stun is 1 s; the others' is 3 s.
        Run(stun - 0.15f);
        Assert.True(e.transform.position == at, "moved to " + e.transform.position);
        Run(0.3f);
        Assert.True(Velocity(e) == (Player.position - e.transform.position).normalized * Speed(e), "velocity " + Velocity(e));
    }

    [Theory]
    [InlineData(typeof(enemy), "PlayerAtkMax", 3f)]
    [InlineData(typeof(enemy), "PlayerAtk", 1.5f)]
    [InlineData(typeof(enemy1), "PlayerAtk", 1.5f)]
    [InlineData(typeof(enemy2), "PlayerAtk", 1.5f)]
    public void APatrollerStunnedByAHitTurnsAtItsEdgeOnlyWhenTheStunEnds(Type type, string tag, float turnsAt)
    {
        // The player stands 10 above, out of the patrol's way. Struck at once, the patroller turns
        // back at its +3 edge only when the stun ends: at 3 s for PlayerAtkMax on enemy, at 1.5 s
        // for PlayerAtk.
        MonoBehaviour e = Stage(type, new Vector3(0, 10, 0));
        Strike(e, tag);
        RunUntil(() => Velocity(e).x < 0);
        Assert.Equal(turnsAt, Time.time, 0.1f);
    }

    [Theory]
    [InlineData(typeof(enemy))]
    [InlineData(typeof(enemy1))]
    [InlineData(typeof(enemy2))]
    public void APatrollerWalksItsRangePausesAtTheEndsAndStrikesWhatItsRaySees(Type type)
    {
        MonoBehaviour e = Stage(type, new Vector3(0, 10, 0));
        // The patrol turns at x 3, walks to -3 where stoped is set, and pauses about 1 s before
        // walking right again.
        RunUntil(() => Velocity(e).x < 0);
        Assert.Equal(3, e.transform.position.x, 0.1f);
        RunUntil(() => Get<bool>(e, "stoped"));
        Assert.Equal(-3, e.transform.position.x, 0.1f);
        float pause = Time.time;
        RunUntil(() => Velocity(e).x > 0);
        Assert.Equal(1, Time.time - pause, 0.1f);

        Vector3 target = Get<GameObject>(e, "target").transform.position;
        // A player 2.5 ahead lies within raysize 3. Within one frame attack is set and a single
        // atk spawns at target.
        Player.position = e.transform.position + new Vector3(2.5f, 0, 0);
        Host.Step();
        Assert.True(Get<bool>(e, "attack"));
        Assert.True(Vector3.Distance(target, Host.FindAll("atk(Clone)").Single().transform.position) < 0.1f);
    }

    [Fact]
    public void EnemyShiftsItsPatrolTenAwayFromARightSideOrLeftSideWall()
    {
        var e = (enemy)Stage(typeof(enemy), new Vector3(0, 10, 0));
        // Walls named RightSide at x 2.5 and LeftSide at x -12.5 both lie on the patrol's line.
        Box("RightSide", new Vector3(2.5f, 0, 0), new Vector3(1, 4, 4));
        Box("LeftSide", new Vector3(-12.5f, 0, 0), new Vector3(1, 4, 4));
        RunUntil(() => e.inicialpos.x != 0);
        // Meeting RightSide moves inicialpos to -10, and the enemy walks left. Meeting LeftSide
        // later moves it back to 0, and the enemy walks back past x -3.
        Assert.Equal(-10, e.inicialpos.x);
        Run(0.1f);
        Assert.True(Velocity(e).x < 0);
        RunUntil(() => e.inicialpos.x == 0);
        RunUntil(() => e.transform.position.x > -3);
    }
}
