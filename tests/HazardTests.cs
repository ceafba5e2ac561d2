/*
 * Drives each hazard and pickup component through simulated time in a small test scene, then
 * checks the positions, scales, velocities and object lifetimes it leaves. Every test builds its
 * own objects with the scene helpers and advances time with Run or a single Host.Step.
 */
using UnityEngine;
using Xunit;

public class HazardTests : SceneTest
{
    [Fact]
    public void MagicPotBreaksAfterItsHitsAndThrowsItsDropUp()
    {
        // The pot starts off the lane at z 2 and is a trigger without a Rigidbody, so each hit box
        // below carries the Rigidbody that Unity needs to report the overlap.
        GameObject pot = Box("Pot", new Vector3(0, 0, 2), Vector3.one, trigger: true);
        var magic = pot.AddComponent<MagicPot>();
        GameObject drop = Prefab("Heart");
        drop.AddComponent<Rigidbody>().useGravity = false;
        (magic.vida, magic.objctsspawn, magic.effect) = (3, new[] { drop }, Prefab("Smoke"));
        Run(0.1f);
        Assert.Equal(0, pot.transform.position.z);
        // The pot is expected to survive the first three boxes, one of them Untagged, which fits
        // only the three attack tags counting against vida 3.
        foreach (string tag in new[] { "PlayerAtk", "Untagged", "PlayerAtkMax", "PlayerEspecial" })
        {
            Assert.True(pot);
            GameObject hit = Box("Hit", new Vector3(0, 0, 0), Vector3.one, tag);
            hit.AddComponent<Rigidbody>().useGravity = false;
            Run(0.1f);
            Object.Destroy(hit);
        }
        Run(0.1f);
        Assert.False(pot);
        Assert.Equal(1, Count("Smoke(Clone)"));
        // The drop has gravity off, so the upward throw of 7 is still its exact velocity when it
        // is read.
        Assert.Equal(new Vector3(0, 7, 0), GameObject.Find("Heart(Clone)").GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void CoinsAndHeartsStayOnTheLane()
    {
        GameObject c = Obj("Coin", new Vector3(1, 2, 3)), h = Obj("Heart", new Vector3(4, 5, -6));
        c.AddComponent<coin>();
        h.AddComponent<heart>();
        Host.Step();
        Assert.Equal(new Vector3(1, 2, 0), c.transform.position);
        Assert.Equal(new Vector3(4, 5, 0), h.transform.position);
    }

    [Fact]
    public void LavaShrinksThenGrowsOnItsSixSecondCycle()
    {
        GameObject lava = Obj("Lava");
        lava.AddComponent<lavaeruption>().speed = 2;
        // Read from spawn with speed 2: height 0 at 3 s, about 0.55 at 3.3 s, full at 4.3 s,
        // shrinking again by 6.2 s and back to 0 at 6.7 s.
        Run(3);
        Assert.Equal(0, lava.transform.localScale.y);
        Run(0.3f);
        Assert.Equal(0.55f, lava.transform.localScale.y, 1);
        Run(1);
        Assert.Equal(1, lava.transform.localScale.y);
        Run(1.9f);
        Assert.True(lava.transform.localScale.y < 1);
        Run(0.5f);
        Assert.Equal(0, lava.transform.localScale.y);
    }

    [Fact]
    public void LavaDestroysWhatEntersIt()
    {
        Box("Lava", Vector3.zero, new Vector3(4, 1, 4), trigger: true).AddComponent<lavahit>();
        GameObject rock = Box("Rock", new Vector3(0, 3, 0), Vector3.one);
        rock.AddComponent<Rigidbody>();
        // The rock falls from y 3 onto the trigger, so it still exists at 0.3 s and is expected to
        // be gone by 1.3 s.
        Run(0.3f);
        Assert.True(rock);
        Run(1);
        Assert.False(rock);
    }

    [Fact]
    public void LavaScrollsItsTextureWithTime()
    {
        GameObject lava = Obj("Lava");
        lava.AddComponent<Renderer>();
        lava.AddComponent<lavamove>();
        Run(1);
        Assert.Equal(2, lava.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 1);
    }

    [Fact]
    public void TiltRollsTheBall()
    {
        GameObject ball = Box("Ball", new Vector3(0, 0.5f, 0), Vector3.one);
        var roll = ball.AddComponent<RollABall>();
        roll.speed = 100;
        ball.GetComponent<Rigidbody>().useGravity = false;
        // With gravity off, only the tilt of -1 on y times speed 100 can move the ball: it should
        // roll toward +x, stay on z 0, and turn so that its up leans toward +x.
        Input.acceleration = new Vector3(0, -1, 0);
        Run(1);
        Assert.True(ball.transform.position.x > 0.5f);
        Assert.Equal(0, ball.transform.position.z, 3);
        Assert.True(ball.transform.up.x > 0.1f);
    }
}
