/*
 * Checks a fighter landing and jumping on the ground, a single damage from a lingering enemy
 * attack box, and a coin pickup saved to PlayerPrefs. It also checks that the ignore component
 * stops triggers between objects on layer 9 while those on layer 12 still fire.
 */
using UnityEngine;
using Xunit;

public class PhysicsTests : SceneTest
{
    [Fact]
    public void FighterStandsOnTheGroundJumpsAndLandsAgain()
    {
        Ground();
        Canvas();
        // Dropped from y 3, the fighter should settle at y 1 within 1 s and still be there 1 s
        // later.
        controller fighter = Fighter<controller>(new Vector3(0, 3, 0));
        Run(1);
        Assert.True(fighter.grounded);
        Assert.Equal(1, fighter.transform.position.y, 2);
        Run(1);
        Assert.Equal(1, fighter.transform.position.y, 2);

        Press("Jump");
        Host.Step();
        Release("Jump");
        // Vertical speed right after the press matches jumpforce to 0 decimals. The body tops 3
        // within 0.5 s and is back at 1 within 2 s more.
        Assert.Equal(fighter.jumpforce, fighter.GetComponent<Rigidbody>().velocity.y, 0);
        Run(0.5f);
        Assert.True(fighter.transform.position.y > 3 && !fighter.grounded);
        Run(2);
        Assert.True(fighter.grounded);
        Assert.Equal(1, fighter.transform.position.y, 2);
    }

    [Fact]
    public void AnEnemyAttackBoxTakesOneVidaOnceAndACoinIsPickedUp()
    {
        Ground();
        Canvas();
        controller fighter = Fighter<controller>(new Vector3(0, 1, 0));
        // The attack box starts 5 units away and is moved onto the fighter after 0.2 s, so it
        // enters the fighter rather than starting inside it.
        GameObject attack = Box("Punch", new Vector3(5, 1, 0), Vector3.one, "EnemyAtk", trigger: true);
        GameObject coin = Box("Coin(Clone)", new Vector3(-5, 1, 0), Vector3.one, trigger: true);
        coin.AddComponent<coin>();
        Run(0.2f);
        attack.transform.position = fighter.transform.position;
        Run(1);
        // A full second inside the box costs only one vida, and the box itself survives.
        Assert.Equal(9, fighter.vida);
        Assert.True(attack);

        coin.transform.position = fighter.transform.position;
        Run(0.1f);
        Assert.False(coin);
        Assert.Equal(1, fighter.coin);
        // The pickup destroys the coin and counts 1 both on the fighter and in the saved Coins
        // key.
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void IgnoredLayersSendNoTriggersWhileOthersStillDo()
    {
        Obj("Rules").AddComponent<ignore>();
        GameObject[] Pair(int layer)
        {
            GameObject lava = Box("Lava" + layer, new Vector3(layer * 10, 0, 0), Vector3.one, trigger: true);
            lava.AddComponent<lavahit>();
            GameObject rock = Box("Rock" + layer, new Vector3(layer * 10, 0.5f, 0), Vector3.one);
            rock.AddComponent<Rigidbody>().useGravity = false;
            lava.layer = rock.layer = layer;
            return new[] { lava, rock };
        }
        // Each pair sits at layer times 10 on x, at 90 and 120, so only the lava and rock of the
        // same pair overlap. The layer-9 pair must both survive, and the layer-12 rock must be
        // destroyed.
        GameObject[] ignored = Pair(9), felt = Pair(12);
        Run(0.1f);
        Assert.True(ignored[0] && ignored[1]);
        Assert.False(felt[1]);
    }
}
