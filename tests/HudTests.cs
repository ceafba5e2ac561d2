/*
 * Checks that the energybar canvas scales its two bars from a fighter's Ki and vida, both while
 * the fighter runs and after a hit kills it.
 */
using UnityEngine;
using Xunit;

public class HudTests : SceneTest
{
    [Fact]
    public void FighterRunsRightAndTheBarsShowItsKiAndVida()
    {
        Ground();
        energybar bar = Canvas();
        controller fighter = Fighter<controller>(new Vector3(0, 1, 0));
        Run(0.2f);
        Axis("Horizontal", 1);
        Run(0.5f);

        Assert.True(fighter.transform.position.x > 4, "moved right: " + fighter.transform.position);
        // Bar widths are Ki out of 500 and vida out of 10.
        Assert.Equal(fighter.Ki / 500, bar.energyBar.localScale.x, 3);
        Assert.Equal(fighter.vida / 10, bar.lifeBar.localScale.x, 3);
    }

    [Fact]
    public void AFatalHitLeavesTheLifeBarEmpty()
    {
        Ground();
        energybar bar = Canvas();
        controller fighter = Fighter<controller>(new Vector3(0, 1, 0));
        fighter.vida = 0.5f;
        Run(0.2f);
        Box("Punch", fighter.transform.position, Vector3.one, "EnemyAtk", trigger: true);
        Run(2);

        Assert.False(fighter);
        // One hit on vida 0.5 leaves life at -0.5, yet the bar is expected at 0 rather than -0.05,
        // so its width does not go below zero.
        Assert.Equal(-0.5f, bar.life);
        Assert.Equal(0, bar.lifeBar.localScale.x);
    }
}
