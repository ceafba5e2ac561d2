/*
 * End-to-end checks of the playable fighters. Stage builds the ground, Canvas and fighter. The
 * shared RunsAndJumps and Fights then drive movement, attacks and the special with timed input,
 * and assert on velocities, spawned clones, Ki costs and the energybar. The remaining tests each
 * follow one mechanic, mostly on controller: the dash window, flight, Ki charging, the max blast,
 * transformation, and damage and hearts. Two tests raise Host.frameTime so that long spans run in
 * fewer frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The playable fighters of the stages, driven through the HUD's axes and buttons.
public class FighterTests : SceneTest
{
    // A stage's scene: the ground under the fighter's feet, the HUD's Canvas, the fighter with Ki 250
    // and its charge glow hidden, as its prefab holds it.
    static T Stage<T>(float height = 1) where T : MonoBehaviour
    {
        // The ground is set 1.5 below the fighter's height. For the default 1 it sits at y -0.5,
        // and for 28 it sits at y 26.5, so the fighter stands on it at either height.
        Ground().transform.position = new Vector3(0, height - 1.5f, 0);
        Canvas();
        T fighter = Fighter<T>(new Vector3(0, height, 0));
        dynamic f = fighter;
        // A Ki of 250 covers the 20 for the ki blast and the 100 for the special that Fights
        // spends.
        f.Ki = 250f;
        ((GameObject)f.chargeKiBlast).active = false;
        return fighter;
    }

    // Runs left (facing left), then jumps from the ground.
    static void RunsAndJumps(dynamic f)
    {
        // The Component cast lets GetComponent bind at compile time even though f is dynamic.
        Rigidbody body = ((Component)f).GetComponent<Rigidbody>();
        Run(0.2f);
        Axis("Horizontal", -1);
        Run(0.3f);
        // While running left, the x velocity must match -speed to three decimals and localScale.x
        // must flip to -1.
        Assert.Equal(-(float)f.speed, body.velocity.x, 3);
        Assert.Equal(-1, ((Component)f).transform.localScale.x);
        Axis("Horizontal", 0);
        Run(0.1f);
        Press("Jump");
        Host.Step();
        Release("Jump");
        // A single-frame press must set the vertical velocity to exactly jumpforce. The following
        // two seconds let the fighter land before Fights starts.
        Assert.Equal((float)f.jumpforce, body.velocity.y, 3);
        Run(2);
    }

    // Combo hit 1 on Attack, a ki blast on a Magic tap, the special on an Especial tap; `shown` is the
    // part shown during the special's wind-up. The bars show the fighter's Ki and vida.
    static void Fights(dynamic f, string special, float windUp, string shown = null)
    {
        // The Attack tap must spawn one atkObj1 clone with no waiting.
        Tap("Attack");
        Assert.Equal(1, Count("atkObj1(Clone)"));

        float ki = f.Ki;
        Tap("Magic");
        // The blast is absent at 0.2 s and present at 0.3 s, placed on the target's position. It
        // costs 20, for example Ki 250 becomes 230.
        Run(0.2f);
        Assert.Equal(0, Count("kiblastObj(Clone)"));
        Run(0.1f);
        Assert.True(Host.FindAll("kiblastObj(Clone)").Single().transform.position == ((GameObject)f.target).transform.position);
        Assert.Equal(ki - 20, (float)f.Ki, 3);

        // After 0.35 s the special's animation plays but no EspecialObj exists yet. After windUp
        // more seconds there is one, and Ki is 120 below the value before Magic, so the special
        // itself cost 100.
        Tap("Especial");
        Run(0.35f);
        Assert.True(((Component)f).GetComponent<Animation>().IsPlaying(special));
        Assert.Equal(0, Count("EspecialObj(Clone)"));
        if (shown != null) Assert.Equal(1, Count(shown));
        Run(windUp);
        Assert.Equal(1, Count("EspecialObj(Clone)"));
        Assert.Equal(ki - 120, (float)f.Ki, 3);
        if (shown != null) Assert.Equal(0, Count(shown));

        // The Canvas energybar must mirror the fighter's Ki and vida once the fight steps are
        // done.
        energybar bar = GameObject.Find("Canvas").GetComponent<energybar>();
        Assert.Equal((float)f.Ki, bar.energy);
        Assert.Equal((float)f.vida, bar.life);
    }

    // A trigger box laid over the fighter, as an enemy's attack or a pickup; contact begins next frame.
    static GameObject Touch(Component f, string tag, string name = "Punch")
    {
        // The heart component is added only for the name Heart(Clone), so every other call lays an
        // attack box.
        GameObject box = Box(name, f.transform.position, Vector3.one, tag, trigger: true);
        if (name == "Heart(Clone)") box.AddComponent<heart>();
        // The single step lets the contact happen before the caller asserts on it.
        Host.Step();
        return box;
    }

    [Fact]
    public void ControllerThrowsAComboHitAKiBlastAndBurningAttack()
    {
        // For controller, BurningAttack's object must appear between 0.35 s and 1.35 s after the
        // tap.
        Fights(Stage<controller>(), "BurningAttack", 1);
    }

    [Fact]
    public void HancontrollerRunsJumpsAndThrowsTornadoFlare()
    {
        Hancontroller f = Stage<Hancontroller>();
        RunsAndJumps(f);
        Fights(f, "TornadoFlare", 0.3f);
    }

    // Goten and GoHan stand at the height cap, where their height rule (being mended) leaves them be.
    [Fact]
    public void GotencontrollerRunsJumpsAndThrowsConsecutiveBlast()
    {
        Gotencontroller f = Stage<Gotencontroller>(28);
        RunsAndJumps(f);
        Fights(f, "ConsecutiveBlast", 0.3f);
    }

    [Fact]
    public void GoHancontroller1RunsJumpsAndThrowsMazenko()
    {
        GoHancontroller1 f = Stage<GoHancontroller1>(28);
        RunsAndJumps(f);
        Fights(f, "Mazenko", 0.3f);
    }

    [Fact]
    public void Kamecontroller1RunsJumpsAndChargesKameHa()
    {
        Kamecontroller1 f = Stage<Kamecontroller1>();
        RunsAndJumps(f);
        Fights(f, "KameHa", 1, "chargekameha");
    }

    [Fact]
    public void Vegetacontroller1RunsJumpsAndChargesFinalFlash()
    {
        Vegetacontroller1 f = Stage<Vegetacontroller1>();
        RunsAndJumps(f);
        Fights(f, "FinalFlash", 1.5f, "chargeFF0");
    }

    [Fact]
    public void Kamecontroller2FightsAndItsFullChargeShowsTheFormsWeapon()
    {
        Kamecontroller2 f = Stage<Kamecontroller2>();
        RunsAndJumps(f);
        Fights(f, "KameHa", 1, "chargekameha");

        // After Fights, a 1.5 s Magic hold is a full charge. Release must show weapons0 and cost
        // 30. The form 0 max blast follows 0.35 s later, and weapons0 is gone a second after that.
        Press("Magic");
        Run(1.5f);
        float ki = f.Ki;
        Release("Magic");
        Host.Step();
        Assert.Equal(1, Count("weapons0"));
        Assert.Equal(ki - 30, f.Ki, 3);
        Run(0.35f);
        Assert.Equal(1, Count("kiblastMaxObj0(Clone)"));
        Run(1);
        Assert.Equal(0, Count("weapons0"));
        Assert.Equal(1, Count("kiblastObj(Clone)"));
    }

    /// <summary>
    /// Ki 100 funds a single 30-point dash. Facing left for 0.1 s sets the direction, and the tap
    /// then press makes the second jump inside the window.
    /// </summary>
    [Fact]
    public void ASecondJumpWithinTheWindowDashesAlongTheLastDirection()
    {
        controller f = Stage<controller>();
        f.Ki = 100;
        Run(0.2f);
        Axis("Horizontal", -1);
        Run(0.1f);
        Axis("Horizontal", 0);
        Run(0.1f);
        Tap("Jump");
        Press("Jump");
        Host.Step();
        Release("Jump");
        Assert.Equal(70, f.Ki, 3);
        // The dash flag is not yet set on the frame that pays for it. It is true 0.12 s later with
        // velocity exactly (-dashforce, 0, 0), and false again after a further 0.3 s.
        Assert.False(f.dash);

        Run(0.12f);
        Assert.True(f.dash);
        Assert.True(f.GetComponent<Rigidbody>().velocity == new Vector3(-f.dashforce, 0, 0));
        Run(0.3f);
        Assert.False(f.dash);
    }

    /// <summary>
    /// The fighter starts at z 3 and must be at z 0 after 0.2 s. In flight Ki drops by voandolowki
    /// per second, and the fighter rises over 9 units in a second.
    /// </summary>
    [Fact]
    public void FlightDrainsKiHoversAndEndsAtZeroKiWithinTheLane()
    {
        controller f = Stage<controller>();
        f.Ki = 50;
        f.transform.position = new Vector3(0, 1, 3);
        Run(0.2f);
        Assert.Equal(0, f.transform.position.z);

        Axis("Vertical", 1);
        Tap("Jump");
        Assert.True(f.voando);
        float ki = f.Ki, y = f.transform.position.y;
        Run(1);
        Assert.Equal(ki - f.voandolowki, f.Ki, 2);
        Assert.True(f.transform.position.y > y + 9);

        // With Vertical at 0 the fighter hovers, and its height is unchanged to three decimals
        // over half a second.
        Axis("Vertical", 0);
        Host.Step();
        y = f.transform.position.y;
        Run(0.5f);
        Assert.Equal(y, f.transform.position.y, 3);

        Axis("Vertical", 1);
        float top = 0;
        // Climbing for 150 frames must top out at exactly 28 while Ki remains. Then, with Ki at 0,
        // flight ends and the fighter lands back at y 1.
        for (int i = 0; i < 150; i++)
        {
            Host.Step();
            top = System.Math.Max(top, f.transform.position.y);
        }
        Assert.Equal(28, top);
        Assert.True(f.voando && f.Ki > 0);

        Axis("Vertical", 0);
        Run(6);
        Assert.Equal(0, f.Ki);
        Assert.False(f.voando);
        Assert.True(f.grounded);
        Assert.Equal(1, f.transform.position.y, 2);
    }

    /// <summary>
    /// Holding Attack takes control away. Ki then gains kichargespeed/2 per second at first,
    /// kichargespeed/3 once Ki is between 300 and 400, and kichargespeed/4 above 400, and stops at
    /// kimax.
    /// </summary>
    [Fact]
    public void HoldingAttackChargesKiSlowerAsItRisesUpToKimax()
    {
        controller f = Stage<controller>();
        Host.frameTime = 0.05f; // the rates are per second: fewer frames do
        Run(0.2f);
        Press("Attack");
        Run(0.3f);
        Assert.False(f.controll);
        float ki = f.Ki;
        Run(0.5f);
        Assert.Equal(ki + f.kichargespeed / 2, f.Ki, 2);

        Run(1);
        ki = f.Ki;
        Assert.InRange(ki, 300, 400);
        Run(1);
        Assert.Equal(ki + f.kichargespeed / 3, f.Ki, 2);

        Run(4);
        ki = f.Ki;
        Assert.True(ki > 400);
        Run(1);
        Assert.Equal(ki + f.kichargespeed / 4, f.Ki, 2);

        Run(6);
        Assert.Equal(f.kimax, f.Ki);
        Release("Attack");
        Host.Step();
        Assert.True(f.controll);
    }

    /// <summary>
    /// Stage hid chargeKiBlast, so its count of 1 after 0.5 s shows the hold revealed it. A 1.5 s
    /// hold then costs 30 instead of 20 and fires kiblastMaxObj instead of kiblastObj.
    /// </summary>
    [Fact]
    public void AFullyChargedMagicReleaseFiresTheMaxBlast()
    {
        controller f = Stage<controller>();
        Run(0.2f);
        Press("Magic");
        Run(0.5f);
        Assert.Equal(1, Count("chargeKiBlast"));
        Run(1);
        float ki = f.Ki;
        Release("Magic");
        Host.Step();
        Assert.Equal(ki - 30, f.Ki, 3);
        Assert.Equal(0, Count("chargeKiBlast"));
        Run(0.35f);
        Assert.Equal(1, Count("kiblastMaxObj(Clone)"));
        Assert.Equal(0, Count("kiblastObj(Clone)"));
    }

    /// <summary>
    /// While Especial is held the form stays 0. The transformation happens on release, with the
    /// auras1 object, one transformedEffect clone and no EspecialObj.
    /// </summary>
    [Fact]
    public void EspecialHeldTwoSecondsTransformsUntilKiRunsOut()
    {
        controller f = Stage<controller>();
        f.Ki = 350;
        Run(0.2f);
        Press("Especial");
        Run(2.1f);
        Assert.Equal(0, f.SSJform);
        Release("Especial");
        Host.Step();
        Assert.Equal(1, f.SSJform);
        Assert.True(f.transformado);
        Assert.Equal(1, Count("auras1"));
        Assert.Equal(1, Count("transformedEffect(Clone)"));
        Assert.Equal(0, Count("EspecialObj(Clone)"));

        float ki = f.Ki;
        Run(1);
        // Transformed, Ki drains 15 per second. Once the longer run empties it, the form,
        // transformado and auras1 all return to their untransformed state.
        Assert.Equal(ki - 15, f.Ki, 2);
        Host.frameTime = 0.1f; // the long drain, in fewer frames
        Run(24);
        Assert.Equal(0, f.SSJform);
        Assert.False(f.transformado);
        Assert.Equal(0, Count("auras1"));
    }

    [Fact]
    public void HitsCostVidaAndStunHeartsHealToTheStartAndVidaZeroDestroys()
    {
        controller f = Stage<controller>();
        f.vida = 2;
        Run(0.2f);
        // At full vida 2 a heart adds nothing but is still destroyed, so its destroyed GameObject
        // compares as false.
        GameObject heart = Touch(f, "Untagged", "Heart(Clone)");
        Assert.Equal(2, f.vida);
        Assert.False(heart);

        // EnemyAtkSimple costs 0.5 and stuns for under 0.35 s. EnemyAtkMax and EnemyAtk together
        // cost 1.0, and the stun outlasts 1.2 s but ends by 1.55 s.
        Touch(f, "EnemyAtkSimple");
        Assert.Equal(1.5f, f.vida);
        Assert.False(f.controll);
        Run(0.35f);
        Assert.True(f.controll);

        Touch(f, "EnemyAtkMax");
        Touch(f, "EnemyAtk");
        Assert.Equal(0.5f, f.vida);
        Run(1.2f);
        Assert.False(f.controll);
        Run(0.35f);
        Assert.True(f.controll);

        // A heart adds 1 here, taking 0.5 to 1.5. EnemyAtkSimpleMax then costs 0.5 with the long
        // stun, and EnemyAtkMax at vida 1 reaches 0, after which the fighter is destroyed within
        // 1.6 s.
        Touch(f, "Untagged", "Heart(Clone)");
        Assert.Equal(1.5f, f.vida);
        Touch(f, "EnemyAtkSimpleMax");
        Assert.Equal(1, f.vida);
        Run(1.2f);
        Assert.False(f.controll);
        Run(0.35f);

        Touch(f, "EnemyAtkMax");
        Assert.Equal(0, f.vida);
        Run(1.6f);
        Assert.False(f);
    }
}
