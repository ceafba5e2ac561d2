/*
 * Checks the shot launchers, the mw volley, the grenade, the straight-shot mover, the pushers and
 * the defence. It counts spawned clones and reads their positions and Rigidbody velocities after
 * simulated time. Shot builds projectile prefabs with a gravity-free Rigidbody and a trigger
 * collider, so spawned shots keep the velocity they were given. Targets builds rows of spawn
 * points that all face +x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProjectileTests : SceneTest
{
    static GameObject Shot(string name, string tag = "Untagged")
    {
        GameObject p = Prefab(name, tag);
        p.AddComponent<Rigidbody>().useGravity = false;
        p.AddComponent<BoxCollider>().isTrigger = true;
        return p;
    }

    static GameObject[] Targets(string name, float y)
    {
        var t = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three points 2 apart on x at height y, each facing +x, so a shot fired along a
            // target's forward moves along +x.
            t[i] = Obj(name + i, new Vector3(i * 2, y, 0));
            t[i].transform.forward = new Vector3(1, 0, 0);
        }
        return t;
    }

    [Fact]
    public void LaunchersFireOneShotEveryTimFromEachTarget()
    {
        GameObject ball = Shot("Ball"), other = Shot("Other");
        var plain = Obj("L").AddComponent<EnergiBallsLaucher>();
        (plain.Kiblast, plain.target, plain.max, plain.tim, plain.kiblastvelocity) = (ball, Targets("a", 0), 3, 0.5f, 10);
        var still = Obj("L1").AddComponent<EnergiBallsLaucher1>();
        (still.Kiblast, still.target, still.max, still.tim) = (new[] { ball, other }, Targets("b", 10), 2, 0.5f);
        var each = Obj("L2").AddComponent<EnergiBallsLaucher2>();
        (each.Kiblast, each.target, each.max, each.tim, each.kiblastvelocity) = (new[] { other, ball }, Targets("c", 20), 2, 0.5f, 5);
        var first = Obj("L3").AddComponent<EnergiBallsLaucher3>();
        (first.Kiblast, first.target, first.max, first.tim) = (new[] { other, ball }, Targets("d", 30), 2, 0.5f);

        // With tim 0.5, nothing has fired at 0.45 s. By 0.55 s the plain launcher's first Ball
        // sits at its first target, x 0 and y 0, moving at kiblastvelocity 10 along +x.
        Run(0.45f);
        Assert.Equal(0, Count("Ball(Clone)") + Count("Other(Clone)"));
        Run(0.1f);
        GameObject shot = GameObject.Find("Ball(Clone)");
        Assert.True(shot.transform.position.x < 0.5f && shot.transform.position.y == 0);
        Assert.Equal(new Vector3(10, 0, 0), shot.GetComponent<Rigidbody>().velocity);
        Run(2);
        // Each launcher's total equals its max. The plain launcher makes 3 Balls. L1 and L2 make
        // one of each prefab. L3 makes two of its first prefab, Other, both at y 30.
        Assert.Equal(3 + 1 + 1, Count("Ball(Clone)"));
        Assert.Equal(1 + 1 + 2, Count("Other(Clone)"));
        foreach (GameObject g in Host.FindAll("Other(Clone)"))
        {
            float y = g.transform.position.y;
            // Only L2's Other, at y 20, moves, at its kiblastvelocity of 5 along +x. L1 and L3
            // leave their shots at rest.
            Assert.Equal(y == 20 ? new Vector3(5, 0, 0) : Vector3.zero, g.GetComponent<Rigidbody>().velocity);
        }
        Assert.Equal(2, Host.FindAll("Other(Clone)").Count(g => g.transform.position.y == 30));
    }

    [Fact]
    public void MwFiresItsVolleyThenRainsOnTheAirTargets()
    {
        var m = Obj("Mw").AddComponent<mw>();
        (m.Kiblast, m.target, m.max, m.tim, m.kiblastvelocity, m.assaults) = (Shot("Ball"), Targets("t", 0), 2, 0.5f, 8, 3);
        m.airtarget = Targets("air", 20);
        // By 1.1 s the volley of max 2 is out. By 4.6 s there are three more Balls, one per
        // assault, sitting still at the air targets' height of 20.
        Run(1.1f);
        Assert.Equal(2, Count("Ball(Clone)"));
        Run(3.5f);
        Assert.Equal(5, Count("Ball(Clone)"));
        Assert.Equal(3, Host.FindAll("Ball(Clone)").Count(g => g.transform.position.y == 20 && g.GetComponent<Rigidbody>().velocity == Vector3.zero));
    }

    [Fact]
    public void GranadeFliesStopsThenBursts()
    {
        GameObject g = Obj("Granade");
        g.AddComponent<Rigidbody>().useGravity = false;
        g.transform.forward = new Vector3(1, 0, 0);
        var granade = g.AddComponent<KiblastGranade>();
        (granade.spd, granade.effect) = (4, Prefab("Boom"));
        // At spd 4 the grenade covers about 4 units by 1.5 s and has stopped.
        Run(1.5f);
        Assert.Equal(4, g.transform.position.x, 0);
        Assert.Equal(Vector3.zero, g.GetComponent<Rigidbody>().velocity);
        // It still exists with no Boom at 3.9 s, and by 4.1 s it has been replaced by one Boom.
        Run(2.4f);
        Assert.True(g && Count("Boom(Clone)") == 0);
        Run(0.2f);
        Assert.False(g);
        Assert.Equal(1, Count("Boom(Clone)"));
    }

    [Fact]
    public void ProjetilVelocityThrowsAlongItsForward()
    {
        GameObject p = Obj("Shot");
        p.AddComponent<Rigidbody>().useGravity = false;
        p.transform.forward = new Vector3(0, 0, -1);
        p.AddComponent<ProjetilVelocity>().spd = 6;
        Host.Step();
        // spd 6 along forward (0, 0, -1) gives a velocity of (0, 0, -6).
        Assert.Equal(new Vector3(0, 0, -6), p.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void PushersSendTheTaggedBodyAlongTheirForward()
    {
        GameObject Body(float x, string tag)
        {
            GameObject b = Box("Body" + x, new Vector3(x, 0, 0), Vector3.one, tag);
            b.AddComponent<Rigidbody>().useGravity = false;
            return b;
        }
        // T is constrained only to MonoBehaviour, so tagname and force are set by reflection by
        // name. GetField with no flags finds only public instance fields.
        GameObject Pusher<T>(float x) where T : MonoBehaviour
        {
            // Pushers start 5 above their bodies and are lowered after a first run, so they meet
            // the bodies only in the second run.
            GameObject p = Box(typeof(T).Name, new Vector3(x, 5, 0), Vector3.one, trigger: true);
            p.transform.forward = new Vector3(0, 1, 0);
            p.AddComponent<T>();
            typeof(T).GetField("tagname").SetValue(p.GetComponent<T>(), "Enemy");
            typeof(T).GetField("force").SetValue(p.GetComponent<T>(), 3);
            return p;
        }
        GameObject ball = Pusher<energyball>(0), punch = Pusher<punchshit>(10), keep = Pusher<energyballdontdestroy>(20), last = Pusher<energyballdontdestroy>(30);
        // Of the two energyballdontdestroy pushers, only the one with destruir set is expected to
        // be destroyed on contact.
        last.GetComponent<energyballdontdestroy>().destruir = true;
        GameObject[] bodies = { Body(0, "Enemy"), Body(10, "Enemy"), Body(20, "Enemy"), Body(30, "Enemy"), Body(40, "Player") };
        Run(0.1f);
        foreach (GameObject p in new[] { ball, punch, keep, last }) p.transform.position -= new Vector3(0, 5, 0);
        // An Enemy pusher placed over a Player-tagged body must leave that body still.
        Box("Pusher", new Vector3(40, 0, 0), Vector3.one, trigger: true).AddComponent<energyball>().tagname = "Enemy";
        Run(0.1f);
        // Force 3 along forward (0, 1, 0) gives a velocity of (0, 3, 0).
        for (int i = 0; i < 4; i++) Assert.Equal(new Vector3(0, 3, 0), bodies[i].GetComponent<Rigidbody>().velocity);
        Assert.Equal(Vector3.zero, bodies[4].GetComponent<Rigidbody>().velocity);
        // The energyball, punchshit and destruir pushers are gone after pushing, while keep
        // remains.
        Assert.False(ball || punch || last);
        Assert.True(keep);
    }

    [Fact]
    public void DefenceTurnsAPlayerShotBack()
    {
        Box("Shield", Vector3.zero, new Vector3(1, 2, 1), trigger: true).AddComponent<defence>();
        GameObject shot = Box("Shot", new Vector3(-3, 0, 0), Vector3.one, "PlayerAtk");
        shot.AddComponent<Rigidbody>().useGravity = false;
        shot.transform.forward = new Vector3(1, 0, 0);
        shot.GetComponent<Rigidbody>().velocity = new Vector3(25, 0, 0);
        // The shot moves at 25 toward the shield from x -3. After contact it turns EnemyAtk and
        // goes back at -25 with its forward reversed.
        Run(0.2f);
        Assert.Equal("EnemyAtk", shot.tag);
        Assert.Equal(-25, shot.GetComponent<Rigidbody>().velocity.x, 2);
        Assert.Equal(-1, shot.transform.forward.x, 2);
    }
}
