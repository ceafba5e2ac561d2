/*
 * Regression checks for fighter behaviours. Each test rebuilds the stage through Stage, drives
 * input with timed presses, releases, taps and axis values, then asserts on the fighter's fields,
 * its layer, its Rigidbody and counts of spawned clones. Most tests loop over a list of factories
 * and put the fighter's type name in each assertion message, so a failure names the class that
 * broke. Fighters are held as dynamic, so reads such as Ki, controll or voando bind at run time
 * against whichever controller class the factory built.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FighterSlipsTests : SceneTest
{
    // A fresh stage (ground and canvas) holding one fighter built by make.
    static dynamic Stage(Func<MonoBehaviour> make)
    {
        // The reset runs before the ground and canvas are added, so in the looping tests each
        // factory call builds its fighter on a stage of its own.
        Host.Reset();
        Ground();
        Canvas();
        return make();
    }

    // The fighters driven by the HUD's buttons, standing on the ground (their feet at 0).
    static readonly Func<MonoBehaviour>[] hud =
    {
        () => Fighter<controller>(Vector3.up), () => Fighter<Hancontroller>(Vector3.up), () => Fighter<Gotencontroller>(Vector3.up),
        () => Fighter<GoHancontroller1>(Vector3.up), () => Fighter<Kamecontroller1>(Vector3.up),
        () => Fighter<Kamecontroller2>(Vector3.up), () => Fighter<Vegetacontroller1>(Vector3.up),
    };

    /// <summary>
    /// Ki is set to 500 after a short settle. Especial is then held for 2.1 s and released, and a
    /// single frame later exactly one form step and at most one transformedEffect clone must exist.
    /// </summary>
    [Fact]
    public void OneReleaseOfAFullEspecialChargeRaisesTheFormByOne()
    {
        var at = new Vector3(0, 1, 0);
        Func<MonoBehaviour>[] fighters =
        {
            () => Fighter<controller>(at), () => Fighter<controller4>(at), () => Fighter<controller5>(at),
            () => Fighter<controller6>(at), () => Fighter<controller7>(at), () => Fighter<controller8>(at),
            () => Fighter<Hancontroller>(at), () => Fighter<Gotencontroller>(at), () => Fighter<GoHancontroller1>(at),
            () => Fighter<Kamecontroller1>(at), () => Fighter<Kamecontroller2>(at), () => Fighter<Vegetacontroller1>(at),
        };
        foreach (Func<MonoBehaviour> make in fighters)
        {
            dynamic f = Stage(make);
            // The 0.1 s run lets the freshly built fighter start up before its Ki is overwritten.
            Run(0.1f);
            f.Ki = 500;
            Press("Especial");
            Run(2.1f);
            Release("Especial");
            Host.Step();
            // Exactly 1 is required rather than at least 1, so a release acted on more than once
            // fails here.
            Assert.True(f.SSJform == 1, f.GetType().Name + " form " + f.SSJform);
            Assert.True(Count("transformedEffect(Clone)") <= 1, f.GetType().Name);
        }
    }

    /// <summary>
    /// Both fighters start at y 1 and must still be there after 0.5 s, so the cap of 28 does not
    /// pull a low fighter up. Teleported to y 40, one frame must bring them down to 28.
    /// </summary>
    [Fact]
    public void GotenAndGohanAreCappedAt28FromAboveNotLiftedTo28()
    {
        var at = new Vector3(0, 1, 0);
        foreach (Func<MonoBehaviour> make in new Func<MonoBehaviour>[] { () => Fighter<Gotencontroller>(at), () => Fighter<GoHancontroller1>(at) })
        {
            dynamic f = Stage(make);
            Run(0.5f);
            // The xUnit precision argument of 1 compares after rounding to one decimal place.
            Assert.Equal(1, f.transform.position.y, 1);
            f.transform.position = new Vector3(0, 40, 0);
            Host.Step();
            Assert.Equal(28, f.transform.position.y, 1);
        }
    }

    /// <summary>
    /// A jump tap makes the body rise. Falling must not play while the vertical velocity is
    /// positive, and must play once it turns negative.
    /// </summary>
    [Fact]
    public void GotenPlaysFallingOnlyOnceItFalls()
    {
        Gotencontroller f = Stage(() => Fighter<Gotencontroller>(new Vector3(0, 1, 0)));
        Run(0.5f);
        Tap("Jump");
        Run(0.1f);
        Assert.True(f.GetComponent<Rigidbody>().velocity.y > 0);
        Assert.False(f.GetComponent<Animation>().IsPlaying("Falling"));
        while (f.GetComponent<Rigidbody>().velocity.y >= 0) Host.Step();
        Host.Step();
        Assert.True(f.GetComponent<Animation>().IsPlaying("Falling"));
    }

    /// <summary>
    /// During the dodge the fighter sits on layer 15. After 0.3 s in all it is back on layer 0 with
    /// control, and Ki is exactly 30 lower, so the dodge ran once.
    /// </summary>
    [Fact]
    public void OneIstanceDodgeOfController7RunsIstanOnce()
    {
        controller7 f = Stage(() => Fighter<controller7>(new Vector3(0, 1, 0)));
        Run(0.5f);
        float ki = f.Ki;
        Tap("Istance");
        Axis("Horizontal", 1);
        Run(0.1f);
        Assert.Equal(15, f.gameObject.layer);
        Run(0.2f);
        Assert.Equal(ki - 30, f.Ki, 1);
        Assert.Equal(0, f.gameObject.layer);
        Assert.True(f.controll);
    }

    /// <summary>
    /// Walking right for 0.2 s and then stopping for 0.3 s leaves lastdir at 1 with the fighter
    /// standing still, so the dodge's velocity comes from lastdir alone.
    /// </summary>
    [Fact]
    public void IstancePressStartsTheDodge()
    {
        var at = new Vector3(0, 1, 0);
        Func<MonoBehaviour>[] fighters =
        {
            () => Fighter<controller>(at), () => Fighter<controller8>(at), () => Fighter<Hancontroller>(at),
            () => Fighter<Gotencontroller>(at), () => Fighter<GoHancontroller1>(at), () => Fighter<Kamecontroller1>(at),
            () => Fighter<Kamecontroller2>(at), () => Fighter<Vegetacontroller1>(at),
        };
        foreach (Func<MonoBehaviour> make in fighters)
        {
            dynamic f = Stage(make);
            GameObject go = f.gameObject;
            Axis("Horizontal", 1);
            Run(0.2f);
            Axis("Horizontal", 0);
            Run(0.3f);
            float ki = f.Ki;
            Press("Istance");
            // A single-frame press is enough; every check below reads the state left by that one
            // frame.
            Host.Step();
            Release("Istance");
            string name = f.GetType().Name;
            Assert.True(go.layer == 15, name);
            Assert.True(f.lastdir == 1, name);
            // With lastdir 1 the expected x velocity is 100 * 1 = 100.
            Assert.Equal(100 * f.lastdir, go.GetComponent<Rigidbody>().velocity.x, 1);
            Assert.True(f.controll == false, name);
            // Each child of the fighter must carry an invisibilidade component, and all of them
            // must be invisible for the dodge.
            foreach (Transform child in go.transform) Assert.True(child.GetComponent<invisibilidade>().invisi, name);
            Run(0.2f);
            Assert.True(go.layer == 0 && f.controll, name);
            foreach (Transform child in go.transform) Assert.False(child.GetComponent<invisibilidade>().invisi, name);
            Assert.True(Math.Abs(ki - 30 - f.Ki) < 0.5f, name + " Ki " + ki + " -> " + f.Ki);
        }
    }

    /// <summary>
    /// Ki 200 covers the 30 the dash costs. Jumping with Vertical held for 0.4 s puts the fighter
    /// in flight before the double tap.
    /// </summary>
    [Fact]
    public void ADoubleTapOfJumpInFlightDashesOnceFor30Ki()
    {
        foreach (Func<MonoBehaviour> make in hud)
        {
            dynamic f = Stage(make);
            Run(0.2f);
            f.Ki = 200f;
            Tap("Jump");
            Axis("Vertical", 1);
            Run(0.4f);
            Axis("Vertical", 0);
            Run(0.1f);
            Assert.True(f.voando, f.GetType().Name);
            // The tap and the press below form the double tap. Ki is read between them, so only
            // the second press's cost is measured.
            Tap("Jump");
            float ki = f.Ki;
            Press("Jump");
            Host.Step();
            Release("Jump");
            Assert.True(Math.Abs(ki - 30 - f.Ki) < 0.5f, f.GetType().Name + " Ki " + ki + " -> " + f.Ki);
        }
    }

    /// <summary>
    /// A 0.45 s hold is shorter than the 1.5 s hold that fires the max blast in FighterTests. One
    /// plain kiblastObj clone and a cost of exactly 20 are expected after the 0.35 s delay.
    /// </summary>
    [Fact]
    public void MagicHeldHalfASecondFiresABlastOnRelease()
    {
        foreach (Func<MonoBehaviour> make in hud)
        {
            dynamic f = Stage(make);
            Run(0.2f);
            float ki = f.Ki;
            Press("Magic");
            Run(0.45f);
            Release("Magic");
            Host.Step();
            Run(0.35f);
            Assert.True(Count("kiblastObj(Clone)") == 1, f.GetType().Name);
            Assert.True(Math.Abs(ki - 20 - f.Ki) < 0.01f, f.GetType().Name + " Ki " + f.Ki);
        }
    }

    /// <summary>
    /// The EnemyAtkMax trigger box stuns the fighter. An Attack tap inside the stun must not hand
    /// control back, and 1.5 s later control must have returned.
    /// </summary>
    [Fact]
    public void ReleasingAttackDuringAHitStunKeepsTheStun()
    {
        foreach (Func<MonoBehaviour> make in hud)
        {
            dynamic f = Stage(make);
            Run(0.2f);
            Box("Punch", f.transform.position, Vector3.one, "EnemyAtkMax", trigger: true);
            Host.Step();
            Tap("Attack");
            Assert.True(f.controll == false, f.GetType().Name);
            Run(1.5f);
            Assert.True(f.controll, f.GetType().Name);
        }
    }

    /// <summary>
    /// The ramp box spans x -20 to 0 and the ground box x 0 to 200, both with their top at y 0. A
    /// fighter starting at x -3 must walk past x 1 onto the ground, clear naRampa and show no
    /// leftover vertical speed.
    /// </summary>
    [Fact]
    public void WalkingFromARampOntoTheGroundLeavesTheRamp()
    {
        foreach (Func<MonoBehaviour> make in hud)
        {
            // Reset is called directly because this test lays out its own ramp and ground instead
            // of the single ground from Stage.
            Host.Reset();
            Box("Ramp", new Vector3(-10, -0.5f, 0), new Vector3(20, 1, 20), "Rampa");
            Box("Ground", new Vector3(100, -0.5f, 0), new Vector3(200, 1, 20), "Ground");
            Canvas();
            dynamic f = make();
            f.transform.position = new Vector3(-3, 1, 0);
            Run(0.2f);
            Assert.True(f.naRampa, f.GetType().Name);
            Axis("Horizontal", 1);
            Run(0.6f);
            Axis("Horizontal", 0);
            Run(0.2f);
            string name = f.GetType().Name + " at " + f.transform.position;
            Assert.True(f.transform.position.x > 1 && f.grounded, name);
            Assert.False(f.naRampa, name);
            Assert.True(Math.Abs(f.GetComponent<Rigidbody>().velocity.y) < 0.5f, name);
        }
    }

    /// <summary>
    /// The untagged trigger crate fills y 0 to 0.2 under the fighter. Right after the jump tap
    /// grounded must be false, so the crate under the ray does not count as ground.
    /// </summary>
    [Fact]
    public void AnUntaggedColliderUnderTheRayIsNotGround()
    {
        foreach (Func<MonoBehaviour> make in hud)
        {
            dynamic f = Stage(make);
            Box("Crate", new Vector3(0, 0.1f, 0), new Vector3(4, 0.2f, 4), trigger: true);
            Run(0.2f);
            Assert.True(f.grounded);
            Tap("Jump");
            Assert.False(f.grounded, f.GetType().Name);
        }
    }

    /// <summary>
    /// 300 and 400 are the Ki values where the charge rate changes in FighterTests. Starting
    /// exactly on each one, a 1.2 s hold must still gain more than 10.
    /// </summary>
    [Fact]
    public void ChargingKiGoesOnFromExactly300And400()
    {
        foreach (Func<MonoBehaviour> make in hud)
            foreach (float start in new[] { 300f, 400f })
            {
                dynamic f = Stage(make);
                Run(0.2f);
                f.Ki = start;
                Press("Attack");
                Run(1.2f);
                Release("Attack");
                Assert.True(f.Ki > start + 10, f.GetType().Name + " Ki " + f.Ki);
            }
    }

    /// <summary>
    /// A newly constructed Kamecontroller2 provides the array lengths. The scene fighter's weapons
    /// and kiblastMaxObj arrays are trimmed to those lengths before a full Magic charge in form 3.
    /// </summary>
    [Fact]
    public void Kamecontroller2WithOneWeaponForEachSlotItShowsFiresItsForm3MaxBlast()
    {
        var slots = new Kamecontroller2();
        // Index 5 of hud is the Kamecontroller2 factory.
        Kamecontroller2 f = Stage(hud[5]);
        f.weapons = f.weapons.Take(slots.weapons.Length).ToArray();
        f.kiblastMaxObj = f.kiblastMaxObj.Take(slots.kiblastMaxObj.Length).ToArray();
        Run(0.2f);
        Assert.True(f.controll);
        f.SSJform = 3;
        f.transformado = true;
        f.Ki = 500;
        Press("Magic");
        Run(1.5f);
        Release("Magic");
        Host.Step();
        // On release the form 3 weapon object is counted once, and 0.35 s later the form 3 max
        // blast clone is counted once.
        Assert.Equal(1, Count("weapons3"));
        Run(0.35f);
        Assert.Equal(1, Count("kiblastMaxObj3(Clone)"));
    }
}
