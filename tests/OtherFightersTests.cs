/*
 * Drives controller1 to controller8 through pressed buttons and axes, then checks the Rigidbody
 * velocity, position, Ki, vida, control flag and aura objects each fighter is expected to leave.
 * Tests of a single fighter call the shared helpers once. Tests over several fighters keep
 * Fighter<T> factories in arrays and call Host.Reset before each one, so every fighter starts in
 * an empty scene. They read fields through dynamic because the controllers share no type declaring
 * Ki, vida or the flags. Assert messages carry the fighter's type name, so a failing loop shows
 * which fighter broke.
 */
using System;
using UnityEngine;
using Xunit;

public class OtherFightersTests : SceneTest
{
    // A fighter on the ground, its first frames run. controller1 and controller2 cast their ground
    // ray from the body's centre, so their inspector gives it the length to reach past the feet.
    static T Standing<T>(float raysize = 0.3f) where T : MonoBehaviour
    {
        Ground();
        T f = Fighter<T>(new Vector3(0, 1, 0));
        typeof(T).GetField("raysize").SetValue(f, raysize);
        Run(0.2f);
        return f;
    }

    static Vector3 Velocity(Component f) => f.GetComponent<Rigidbody>().velocity;

    /// <summary>
    /// Holds the button for the given seconds of run, releases it, then steps one more frame so the
    /// release is read before the caller asserts.
    /// </summary>
    static void Hold(string button, float seconds)
    {
        Press(button);
        Run(seconds);
        Release(button);
        Host.Step();
    }

    [Fact]
    public void Controller1RunsOnAWholeAxisValueAndJumpsFromTheGround()
    {
        // The longer ray of 1.2 is what lets this fighter report grounded here.
        controller1 f = Standing<controller1>(1.2f);
        Assert.True(f.grounded);
        Axis("Horizontal", 0.7f);
        Run(0.3f);
        // An axis value of 0.7 is expected not to move it at all, so it reacts only to a full axis
        // value.
        Assert.Equal(0, f.transform.position.x, 3);

        Axis("Horizontal", -1);
        Run(0.5f);
        // At a full -1 it runs at exactly -speed and covers more than 4 units in 0.5 s.
        Assert.Equal(-f.speed, Velocity(f).x);
        Assert.True(f.transform.position.x < -4);

        Press("Jump");
        Host.Step();
        Release("Jump");
        // One press on the ground sets the vertical velocity to jumpforce.
        Assert.Equal(f.jumpforce, Velocity(f).y, 2);
        Run(0.3f);
        Assert.True(!f.grounded && f.transform.position.y > 3);
    }

    [Fact]
    public void Controller2DashesOnADoubleTapThenFliesAndHovers()
    {
        controller2 f = Standing<controller2>(1.2f);
        Axis("Horizontal", -1);
        Run(0.2f);
        Axis("Horizontal", 0);
        // Two taps with no run between them make the double tap. With the axis back at 0, the dash
        // still goes left, the way the fighter last faced.
        Tap("Jump");
        Tap("Jump");
        Run(0.1f);
        Assert.True(f.dash && f.auradash.active);
        Assert.Equal(new Vector3(-f.dashforce, 0, 0), Velocity(f));
        Run(0.3f);
        // 0.3 s later the dash and its aura are expected to be over.
        Assert.False(f.dash || f.auradash.active);

        Axis("Vertical", 1);
        Run(0.3f);
        // Holding Vertical up makes it fly upward at speed. With the axis at 0, it is expected to
        // hover at a fixed height for a full second.
        Assert.True(f.voando);
        Assert.Equal(f.speed, Velocity(f).y);
        Axis("Vertical", 0);
        Host.Step();
        float height = f.transform.position.y;
        Run(1);
        Assert.Equal(height, f.transform.position.y, 3);
        Assert.True(height > 2);
    }

    [Fact]
    public void Controller1DashesOnlyOnASecondPressInTheAirTowardItsFacing()
    {
        controller1 f = Standing<controller1>(1.2f);
        Axis("Horizontal", -1);
        Run(0.3f);
        Axis("Horizontal", 0);
        Press("Jump");
        Host.Step();
        // The first press on the ground jumps without any sideways push.
        Assert.Equal(0, Velocity(f).x);
        Release("Jump");
        Host.Step();
        Press("Jump");
        Host.Step();
        // The second press, now in the air, dashes at dashforce toward the left the fighter faces.
        Assert.Equal(-f.dashforce, Velocity(f).x, 3);
        Release("Jump");
        Run(4);
        Assert.True(f.grounded && !f.dash);
        Press("Jump");
        Host.Step();
        // After landing, a press is a plain jump again with no sideways push.
        Assert.Equal(0, Velocity(f).x);
    }

    [Fact]
    public void Controller2EndsALateDashAndLandingFromAHoverFreesTheJump()
    {
        controller2 f = Standing<controller2>(1.2f);
        Tap("Jump");
        Run(0.2f);
        Tap("Jump");
        Run(1);
        // With 0.2 s between the taps, no dash is expected to remain a second later.
        Assert.False(f.dash);

        // Host.Reset clears the scene so the hover part starts with a fresh fighter.
        Host.Reset();
        f = Standing<controller2>(1.2f);
        Tap("Jump");
        Axis("Vertical", 1);
        Run(0.3f);
        Axis("Vertical", 0);
        Host.Step();
        float height = f.transform.position.y;
        // The ledge's centre sits at height - 1.6 with a half-height of 0.5, so its top is at
        // height - 1.1. That lies within the 1.2 ray cast from the hovering centre, so moving
        // right over the ledge brings ground under the ray.
        Box("Ledge", new Vector3(f.transform.position.x + 3, height - 1.6f, 0), new Vector3(4, 1, 20));
        Axis("Horizontal", 1);
        Run(0.5f);
        Axis("Horizontal", 0);
        // Landing on the ledge ends the flight, and the next jump must climb more than 1 above the
        // hover height.
        Assert.True(f.grounded && !f.voando);
        Tap("Jump");
        Run(0.2f);
        Assert.True(f.transform.position.y > height + 1);
    }

    [Fact]
    public void Controller3FiresBlastsAndChainsTheThreeHitCombo()
    {
        controller3 f = Standing<controller3>();
        // A tap fires one normal blast.
        Tap("Magic");
        Run(0.4f);
        Assert.Equal(1, Count("kiblastObj(Clone)"));
        // A 1.5 s hold is expected to fire only the max blast, so the count of normal blasts stays
        // at 1.
        Hold("Magic", 1.5f);
        Run(0.4f);
        Assert.Equal(1, Count("kiblastMaxObj(Clone)"));
        Assert.Equal(1, Count("kiblastObj(Clone)"));

        // Each Attack tap spawns the next combo object at once, atkObj1 to atkObj3, with 0.6 s
        // between taps. Afterward, combo is back to 0.
        for (int hit = 1; hit <= 3; hit++)
        {
            Tap("Attack");
            Assert.Equal(1, Count("atkObj" + hit + "(Clone)"));
            Run(0.6f);
        }
        Assert.Equal(0, f.combo);
    }

    [Fact]
    public void Controller3ChargesKiShowingTheAuraOfItsRangeAndTakesEnemyHits()
    {
        controller3 f = Standing<controller3>();
        Press("Ki");
        Run(1);
        // One second of charge brings Ki near 160 with auras[1] showing. After 4 s, Ki is near 340
        // and only auras[2] is on, so the aura shown follows Ki's range.
        Assert.Equal(160, f.Ki, 0);
        Assert.True(f.auras[1].active);
        Run(3);
        Release("Ki");
        Host.Step();
        Assert.Equal(340, f.Ki, 0);
        Assert.True(f.auras[2].active && !f.auras[1].active && !f.auras[3].active);

        // An EnemyAtk hit costs 1 vida and takes control away for less than 0.35 s.
        Box("Punch", f.transform.position, Vector3.one, "EnemyAtk", trigger: true);
        Host.Step();
        Assert.Equal(9, f.vida);
        Assert.False(f.controll);
        Run(0.35f);
        Assert.True(f.controll);

        // An EnemyAtkMax hit costs 1 more vida and holds control longer: still lost at 0.5 s, back
        // by 1.05 s.
        Box("Blast", f.transform.position, Vector3.one, "EnemyAtkMax", trigger: true);
        Run(0.5f);
        Assert.Equal(8, f.vida);
        Assert.False(f.controll);
        Run(0.55f);
        Assert.True(f.controll);
    }

    [Fact]
    public void Controller4RaisesItsFormOnAFullEspecialChargeAndShowsThatFormsAura()
    {
        Ground();
        controller4 f = Fighter<controller4>(new Vector3(0, 1, 0));
        // Ki 380 matches the case that raises a form in AFormRisesOnlyOnAFullChargeWithKiOver300.
        f.Ki = 380;
        Run(0.2f);
        Press("Ki");
        Host.Step();
        Assert.True(f.auras[0].active);
        Release("Ki");
        Host.Step();
        Assert.False(f.auras[0].active);

        // A 2.1 s Especial hold is a full charge and raises SSJform to 1. The next Ki press then
        // shows auras[1] instead of auras[0].
        Hold("Especial", 2.1f);
        Assert.Equal(1, f.SSJform);
        Press("Ki");
        Host.Step();
        Assert.True(f.auras[1].active && !f.auras[0].active && !f.auras[2].active);
    }

    [Fact]
    public void Controller5OnLegacyInputPaysKiForBlastSpecialAndDash()
    {
        controller5 f = Standing<controller5>();
        Tap("Magic");
        Assert.Equal(90, f.Ki, 3);
        Run(0.6f);
        Tap("Especial");
        // Ki falls from 90 to 60 for the special and then to 55 for the double-tap dash, costs of
        // 30 and 5.
        Assert.Equal(60, f.Ki, 3);
        Tap("Jump");
        Tap("Jump");
        Assert.Equal(55, f.Ki, 3);
        Run(0.3f);
        Assert.Equal(1, Count("kiblastObj(Clone)"));
        Assert.Equal(1, Count("EspecialObj(Clone)"));
    }

    [Fact]
    public void Controller6KeepsToARampShowsTheSpecialAndTheChargeAndChargesKi()
    {
        // The ramp carries the Rampa tag. Standing on it sets naRampa and grounded, pulls at -2 on
        // y, and keeps the body at y 1.
        Box("Ramp", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 20), "Rampa");
        controller6 f = Fighter<controller6>(new Vector3(0, 1, 0));
        Run(0.2f);
        Assert.True(f.naRampa && f.grounded);
        Assert.Equal(-2, Velocity(f).y, 3);
        Assert.Equal(1, f.transform.position.y, 2);

        Press("Ki");
        Run(1);
        Assert.False(f.controll);
        Assert.True(f.auras[0].active);
        Assert.Equal(160, f.Ki, 0);
        Release("Ki");
        Host.Step();
        Assert.True(f.controll && !f.auras[0].active);

        Tap("Especial");
        Run(0.3f);
        Assert.True(f.especialui.active);
        Assert.Equal(1, Count("EspecialObj(Clone)"));
        // Charged to 160, the special leaves 130, a cost of 30. Its UI is shown at once and hidden
        // again within 0.9 s.
        Assert.Equal(130, f.Ki, 0);
        Run(0.6f);
        Assert.False(f.especialui.active);

        Press("Magic");
        Host.Step();
        Assert.True(f.chargeKiBlast.active);
        Release("Magic");
        Host.Step();
        Assert.False(f.chargeKiBlast.active);
    }

    [Fact]
    public void Controller7DodgesInvisibleOnLayer15AndGetsControlBack()
    {
        Ground();
        controller7 f = Fighter<controller7>(new Vector3(0, 1, 0));
        // Layers 8 and 9 are set so the dodge's switch to 15, and back again, can be seen on both
        // the body and its target.
        f.gameObject.layer = 8;
        f.target.layer = 9;
        Run(0.2f);
        Axis("Horizontal", -1);
        Run(0.3f);
        float x = f.transform.position.x;

        Press("Istance");
        Host.Step();
        // The axis is cleared before the checks, so the -100 x velocity comes from the dodge and
        // not from input, and it still points left.
        Axis("Horizontal", 0);
        Host.Step();
        Assert.True(f.Ki <= 70);
        Assert.Equal(15, f.gameObject.layer);
        Assert.Equal(15, f.target.layer);
        Assert.True(f.target.GetComponent<invisibilidade>().invisi && f.auras[2].GetComponent<invisibilidade>().invisi);
        Assert.Equal(-100, Velocity(f).x);
        Assert.False(f.controll);

        Run(0.25f);
        // 0.25 s later the fighter has moved more than 15 units left, and its layers, visibility
        // and control are all back.
        Assert.True(f.transform.position.x < x - 15);
        Assert.Equal(8, f.gameObject.layer);
        Assert.Equal(9, f.target.layer);
        Assert.False(f.target.GetComponent<invisibilidade>().invisi);
        Assert.True(f.controll && !f.istance);
        Axis("Horizontal", 1);
        Run(0.1f);
        Assert.Equal(f.speed, Velocity(f).x);
    }

    [Fact]
    public void Controller8ChargesKiWhileAttackIsHeldPastAFifthOfASecond()
    {
        controller8 f = Standing<controller8>();
        Press("Attack");
        // At 0.15 s of hold nothing has changed. By 0.6 s control is gone, auras[0] shows and Ki
        // is near 124, so the charge starts only past a fifth of a second.
        Run(0.15f);
        Assert.True(f.controll);
        Assert.Equal(100, f.Ki);
        Run(0.45f);
        Assert.False(f.controll);
        Assert.True(f.auras[0].active);
        Assert.Equal(124, f.Ki, 0);
        Release("Attack");
        Host.Step();
        Assert.True(f.controll);
        // Release gives control back and resets Kichargefunc to 0.
        Assert.Equal(0, f.Kichargefunc);
    }

    /// <summary>
    /// Method-group factories for the fighters that have forms. The loops call each one after
    /// Host.Reset.
    /// </summary>
    static readonly Func<Vector3, MonoBehaviour>[] formed =
        { Fighter<controller4>, Fighter<controller5>, Fighter<controller6>, Fighter<controller7>, Fighter<controller8> };

    [Fact]
    public void AFormRisesOnlyOnAFullChargeWithKiOver300()
    {
        foreach (var build in formed)
            foreach (var (ki, hold, form) in new[] { (380f, 2.1f, 1), (380f, 1.5f, 0), (250f, 2.1f, 0) })
            {
                Host.Reset();
                Ground();
                dynamic f = build(new Vector3(0, 1, 0));
                f.Ki = ki;
                Run(0.2f);
                Hold("Especial", hold);
                Assert.Equal(form, (int)f.SSJform);
                Assert.Equal(form == 1, (bool)f.auras[1].active);
            }
    }

    static readonly Func<Vector3, MonoBehaviour>[] kiSpenders =
        { Fighter<controller5>, Fighter<controller6>, Fighter<controller7>, Fighter<controller8> };

    [Fact]
    public void FlightSpendsKiUntilItEndsAndWithoutKiNoBlastDashOrFlight()
    {
        foreach (var build in kiSpenders)
        {
            Host.Reset();
            Ground();
            dynamic f = build(new Vector3(0, 1, 0));
            // With 5 Ki, flight is expected to drain Ki below 4 within 0.2 s and then end on the
            // ground at exactly 0 within 2 s more.
            f.Ki = 5f;
            Run(0.2f);
            Tap("Jump");
            Axis("Vertical", 1);
            Run(0.2f);
            Axis("Vertical", 0);
            Assert.True((bool)f.voando);
            Assert.True((float)f.Ki < 4);
            Run(2);
            Assert.False((bool)f.voando);
            Assert.True((bool)f.grounded);
            Assert.Equal(0, (float)f.Ki);

            // At 0 Ki, the blast, the double-tap dash and flight must all fail.
            Tap("Magic");
            Tap("Jump");
            Tap("Jump");
            Axis("Vertical", 1);
            Run(0.4f);
            Assert.Equal(0, Count("kiblastObj(Clone)"));
            Assert.False((bool)f.dash || (bool)f.voando);
        }
    }

    /// <summary>
    /// Every fighter from controller3 to controller8.
    /// </summary>
    static readonly Func<Vector3, MonoBehaviour>[] rayFighters =
        { Fighter<controller3>, Fighter<controller4>, Fighter<controller5>, Fighter<controller6>, Fighter<controller7>, Fighter<controller8> };

    [Fact]
    public void AnUntaggedColliderUnderTheRayIsNotGround()
    {
        foreach (var build in rayFighters)
        {
            Host.Reset();
            Ground();
            // The crate is an untagged trigger lying between the ground and the fighter. Right
            // after a jump tap, it must not count as ground.
            Box("Crate", new Vector3(0, 0.1f, 0), new Vector3(4, 0.2f, 4), trigger: true);
            dynamic f = build(new Vector3(0, 1, 0));
            Run(0.2f);
            Assert.True((bool)f.grounded);
            Tap("Jump");
            Assert.False((bool)f.grounded, f.GetType().Name);
        }
    }

    [Fact]
    public void AHeldBlastReleasedBeforeTheMaxFiresAndKeepsItsCharge()
    {
        foreach (var build in rayFighters)
        {
            Host.Reset();
            Ground();
            dynamic f = build(new Vector3(0, 1, 0));
            Run(0.2f);
            // A 0.5 s hold is short of a max blast, so release is still expected to fire a normal
            // blast.
            Hold("Magic", 0.5f);
            Run(0.4f);
            Assert.True(Count("kiblastObj(Clone)") == 1, f.GetType().Name);
        }
    }

    [Fact]
    public void ADoubleTapInFlightDashesOnceAndNeedsKiOver30()
    {
        // Pairs each spender with its double-tap cost: 5 for controller5 and 30 for the others.
        foreach (var (build, cost) in new[] { (kiSpenders[0], 5f), (kiSpenders[1], 30f), (kiSpenders[2], 30f), (kiSpenders[3], 30f) })
        {
            Host.Reset();
            Ground();
            dynamic f = build(new Vector3(0, 1, 0));
            Run(0.2f);
            Tap("Jump");
            Axis("Vertical", 1);
            Run(0.5f);
            Axis("Vertical", 0);
            Host.Step();
            float ki = f.Ki;
            Tap("Jump");
            Tap("Jump");
            // The upper bound allows up to 1 more Ki drained by flight during the taps.
            Assert.InRange(ki - (float)f.Ki, cost, cost + 1);
            // controller5's cheaper dash has no threshold case here.
            if (cost < 30) continue;
            Run(0.5f);
            // At 20 Ki, below 30, the double tap must not dash, and Ki may fall only a little from
            // flight drain.
            f.Ki = 20f;
            Tap("Jump");
            Tap("Jump");
            Run(0.2f);
            Assert.False((bool)f.dash, f.GetType().Name);
            Assert.True((float)f.Ki > 15);
        }
    }

    [Fact]
    public void WalkingFromARampOntoGroundEndsTheRampPull()
    {
        foreach (var build in new[] { kiSpenders[1], kiSpenders[2], kiSpenders[3] })
        {
            Host.Reset();
            // The ramp covers x -100 to 0 and the Ground covers 0 to 100, and the fighter starts
            // on the ramp at -2.
            Box("Ramp", new Vector3(-50, -0.5f, 0), new Vector3(100, 1, 20), "Rampa");
            Box("Ground", new Vector3(50, -0.5f, 0), new Vector3(100, 1, 20), "Ground");
            dynamic f = build(new Vector3(-2, 1, 0));
            Run(0.2f);
            Assert.True((bool)f.naRampa);
            Axis("Horizontal", 1);
            Run(0.6f);
            Assert.True(f.transform.position.x > 1);
            // Past x 1, on the Ground, naRampa must clear while grounded stays set.
            Assert.True((bool)f.grounded && !(bool)f.naRampa, f.GetType().Name);
        }
    }

    [Fact]
    public void Controller8TappingAttackDuringAHitStunKeepsTheStun()
    {
        controller8 f = Standing<controller8>();
        Box("Punch", f.transform.position, Vector3.one, "EnemyAtk", trigger: true);
        Host.Step();
        Assert.Equal(9, f.vida);
        // Tapping Attack during the stun must not give control back early.
        Tap("Attack");
        Assert.False(f.controll);
        Run(0.3f);
        Assert.True(f.controll);
    }

    [Fact]
    public void HoldingTheChargeRaisesKiThrough300And400ToKimaxAndReleaseGivesControlBack()
    {
        foreach (var build in kiSpenders)
        {
            Host.Reset();
            Ground();
            dynamic f = build(new Vector3(0, 1, 0));
            Run(0.2f);
            // controller8 charges on Attack, the others on Ki.
            string charge = build == kiSpenders[3] ? "Attack" : "Ki";
            Press(charge);
            Run(16);
            Assert.False((bool)f.controll);
            // After 16 s of charge, Ki rests at 500.
            Assert.Equal(500, (float)f.Ki);
            Release(charge);
            Host.Step();
            Assert.True((bool)f.controll);
        }
    }

    [Fact]
    public void HitsLandWhileChargingKiOnController5ButNotOnTheLaterFighters()
    {
        // The vida expected after one EnemyAtk hit during a charge: 9 for controller5, and 10 for
        // controller6 to controller8.
        foreach (var (build, vida) in new[] { (formed[1], 9), (formed[2], 10), (formed[3], 10), (formed[4], 10) })
        {
            Host.Reset();
            Ground();
            dynamic f = build(new Vector3(0, 1, 0));
            Run(0.2f);
            Press(build == formed[4] ? "Attack" : "Ki");
            Run(0.4f);
            // Lost control confirms that the charge is running before the hit lands.
            Assert.False((bool)f.controll);
            Box("Punch", f.transform.position, Vector3.one, "EnemyAtk", trigger: true);
            Host.Step();
            Assert.Equal(vida, (int)f.vida);
        }
    }
}
