/*
 * Checks three single enemy cases, each built with EnemyTests.Enemy and then tuned by hand. A
 * Cell's armour is broken by hits and rebuilt after its cooldown, with the player too far for any
 * atkmax2. A RaditzBoss spawns one atkmax per attack. An enemy2 loses three vida to a special and
 * regains controll a second later.
 */
using UnityEngine;
using Xunit;

public class EnemySlipsTests : SceneTest
{
    // An enemy built as EnemyTests builds it, standing at `at`.
    static T Enemy<T>(Vector3 at) where T : MonoBehaviour
    {
        var e = (T)EnemyTests.Enemy(typeof(T));
        e.transform.position = at;
        return e;
    }

    // A player attack box of that tag lands on the object for one frame.
    static void Strike(GameObject target, string tag)
    {
        // The box carries the tag as both its name and its tag. It is destroyed after one frame,
        // and another frame passes so the next strike is a fresh contact.
        GameObject hit = Box(tag, target.transform.position, Vector3.one, tag, trigger: true);
        Host.Step();
        Object.Destroy(hit);
        Host.Step();
    }

    [Fact]
    public void CellsArmourBrokenByHitsStaysDownUntilItsCooldownAndAFarPlayerGetsNoBurst()
    {
        Obj("Player", new Vector3(100, 0, 0), "Player");
        random2dmoveCell cell = Enemy<random2dmoveCell>(Vector3.zero);
        cell.vida = 10;
        cell.controll = true;
        cell.moveSpeed = 5;
        cell.mindist = 1.5f;
        cell.mindist2 = 1;
        cell.maxdist = 10;
        cell.superarmaduraVida = 3;
        cell.reativararmaduracooldown = 2;
        cell.timtoattack2 = 1;
        Run(1);
        Assert.Equal(0, Count("atkmax2(Clone)"));

        // Three hits spend a superarmaduraVida of 3 and leave vida at 10; only the fourth takes
        // one vida.
        for (int i = 0; i < 3; i++) Strike(cell.gameObject, "PlayerAtk");
        Assert.False(cell.superarmadura);
        Strike(cell.gameObject, "PlayerAtk");
        Assert.Equal(9, cell.vida);
        // After the 2 s cooldown the armour is back, so a new hit again leaves vida at 9. The
        // player, 100 away, never draws an atkmax2.
        Run(2);
        Assert.True(cell.superarmadura);
        Strike(cell.gameObject, "PlayerAtk");
        Assert.Equal(9, cell.vida);
        Assert.Equal(0, Count("atkmax2(Clone)"));
    }

    [Fact]
    public void RaditzWithinMindistSpawnsOneAtkmaxPerAttack()
    {
        Obj("Player", Vector3.zero, "Player");
        Obj("especialuienemy");
        RaditzBoss boss = Enemy<RaditzBoss>(new Vector3(1, 0, 0));
        boss.vida = 10;
        boss.controll = true;
        boss.moveSpeed = 5;
        // With mindist 300, the player at distance 1 is well inside it. timtoattack 1 spaces the
        // attacks, giving one atkmax by 1.5 s and a second by 3.5 s.
        boss.mindist = 300;
        boss.maxdist = 1000;
        boss.superarmaduraVida = 3;
        boss.atktype = 2;
        boss.timtoattack = 1;
        Run(1.5f);
        Assert.Equal(1, Count("atkmax(Clone)"));
        Run(2);
        Assert.Equal(2, Count("atkmax(Clone)"));
    }

    [Fact]
    public void Enemy2TakesThreeFromASpecialAndMovesAgainAfterOneSecond()
    {
        Ground();
        enemy2 e = Enemy<enemy2>(new Vector3(0, 1, 0));
        // Unlike the other enemies built by EnemyTests.Enemy, this one has gravity on, so it drops
        // onto the Ground below.
        e.GetComponent<Rigidbody>().useGravity = true;
        e.vida = 10;
        e.controll = true;
        e.speed = 2;
        e.maxmov = 3;
        e.timestopc = 1;
        e.raysize = 1;
        Run(0.5f);
        Strike(e.gameObject, "PlayerEspecial");
        Assert.Equal(7, e.vida);
        // A special takes 3 vida and clears controll; with timestopc 1, controll is back after 1
        // s.
        Assert.False(e.controll);
        Run(1);
        Assert.True(e.controll);
    }
}
