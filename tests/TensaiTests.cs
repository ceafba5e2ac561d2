/*
 * Drives the Tensai fighter by mouse, by the cross-platform buttons and by touch. It checks
 * movement in the XZ plane, what energia pays for and how it regains, the two-step punch, damage
 * and coin pickup. Ninja builds the scene and runs 0.1 s so start-up is done before a test acts.
 * The speeds, costs and cooldowns it sets are what the tests' numbers rest on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The top-down fighter in its own scene: an on-screen joystick and four buttons (GUITextures placed
// from the screen's centre, on a 1280x720 screen), a floor, and the fighter with what it spawns.
public class TensaiTests : SceneTest
{
    static readonly string[] buttons = { "Botao1(Shuriken)", "Botao2(Chackra)", "Botao3(Attack)", "Botao4(ShadowStep)" };

    static Tensai Ninja(float energia, bool mouse = true)
    {
        // Joystick base and knob share the 100x100 inset at (-600, -320); AreaDeToque spans the
        // whole left half of the screen.
        Pad("LimiteAnalogico", -600, -320, 100, 100);
        Pad("analogico", -600, -320, 100, 100);
        Pad("AreaDeToque", -640, -360, 640, 720);
        // Two columns by two rows: i % 2 picks x 300 or 400 and i / 2 picks y -300 or -200, so
        // Botao4 sits at (400, -200).
        for (int i = 0; i < buttons.Length; i++) Pad(buttons[i], 300 + 100 * (i % 2), -300 + 100 * (i / 2), 80, 80);
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));

        GameObject go = Box("Tensai", new Vector3(0, 1, 0), new Vector3(1, 2, 1), "Player");
        go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        go.AddComponent<Animation>();
        Tensai t = go.AddComponent<Tensai>();
        t.Mouse = mouse;
        t.energia = energia;
        t.vida = 3;
        t.Velocidade = 200;
        t.rotspeed = 5;
        t.investidavelocity = 20;
        t.tcTime = 5;
        t.combocooldown = 2;
        t.comboanimcooldown = 0.6f;
        t.combocontlimit = 2;
        t.targetkiblast = Obj("targetkiblast", new Vector3(0, 1, 1), parent: go);
        t.Weapon = Enumerable.Range(0, 5).Select(i => Prefab("Weapon" + i)).ToArray();
        t.aura = Prefab("Chackra");
        t.socoatk = Prefab("socoatk");
        t.socoatkFinal = Prefab("socoatkFinal");
        t.socoatkFinaleffect = Prefab("socoatkFinaleffect");
        t.Shadowstepobj = Prefab("Shadowstepobj");
        t.investieffect = Prefab("investieffect");
        t.kiexpansionatk = Prefab("kiexpansionatk");
        Run(0.1f);
        return t;
    }

    static void Pad(string name, float x, float y, float width, float height) =>
        Obj(name).AddComponent<GUITexture>().pixelInset = new Rect(x, y, width, height);

    static Rect Inset(string name) => GameObject.Find(name).GetComponent<GUITexture>().pixelInset;

    // A finger put down on the screen for one frame, then lifted.
    static void Touch(Vector2 at)
    {
        // The touch is Began for one frame, then no touches at all on the next.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = at } };
        Host.Step();
        Input.touches = new Touch[0];
        Host.Step();
    }

    static void Touch(string button)
    {
        Rect r = Inset(button);
        // Insets count from the screen centre (640, 360): Botao3 at (300, -200, 80, 80) is touched
        // at (980, 200).
        Touch(new Vector2(640 + r.x + r.width / 2, 360 + r.y + r.height / 2));
    }

    [Fact]
    public void TheMouseDrivesTheJoystickAndMovesTheFighterInXZ()
    {
        Tensai t = Ninja(0);
        Input.SetMouseButtonDown(0);
        Input.mousePosition = new Vector3(140, 90, 0);
        Run(0.5f);
        // The knob rests centred on pixel (90, 90); the mouse at (140, 90) is 50 to its right, so
        // the knob moves to x -550 and the fighter moves along +x.
        Assert.Equal(new Vector2(-550, -320), Inset("analogico").position);
        Assert.True(t.transform.position.x > 3, "moved right: " + t.transform.position);
        Assert.Equal(0, t.transform.position.z, 2);

        Input.mousePosition = new Vector3(90, 140, 0);
        Host.Step();
        float x = t.transform.position.x;
        Run(0.5f);
        // 50 above the knob the motion turns to +z, with x and height unchanged.
        Assert.True(t.transform.position.z > 3, "moved away: " + t.transform.position);
        Assert.Equal(x, t.transform.position.x, 3);
        Assert.Equal(1, t.transform.position.y, 2);

        Input.SetMouseButtonUp(0);
        Host.Step();
        Assert.Equal(Vector3.zero, t.GetComponent<Rigidbody>().velocity);
        Host.Step();
        // Release stops the body in that frame; the knob returns one frame later.
        Assert.Equal(new Vector2(-600, -320), Inset("analogico").position);
    }

    [Fact]
    public void EnergiaPaysForShurikenAndShadowStepGatesChackraAndRegainsUpTo100()
    {
        PlayerPrefs.SetInt("WeaponSelecionado", 2);
        Tensai t = Ninja(59);
        Tap("Chackra");
        Assert.False(t.transforme);
        Tap("Shuriken");
        Assert.Equal(1, Count("Weapon2(Clone)"));
        // At 59, Chackra is refused; a shuriken takes energia down into 39–40, allowing for
        // regain.
        Assert.InRange(t.energia, 39, 40);
        Run(0.8f);

        Tap("ShadowStep");
        Host.Step();
        Assert.True(t.shadowstep);
        Assert.Equal(1, Count("Shadowstepobj(Clone)"));
        Assert.InRange(t.energia, 22.5f, 23.5f);
        // ShadowStep brings energia into 22.5–23.5 and lunges along +z at investidavelocity, 20.
        Assert.Equal(t.investidavelocity, t.GetComponent<Rigidbody>().velocity.z, 3);
        Run(2);
        Assert.False(t.shadowstep);
        Assert.Equal(Vector3.zero, t.GetComponent<Rigidbody>().velocity);

        Tap("Shuriken");
        Run(0.8f);
        Assert.InRange(t.energia, 14, 16);
        Tap("Shuriken");
        Tap("ShadowStep");
        Host.Step();
        Assert.Equal(2, Count("Weapon2(Clone)"));
        // At this energia, ShadowStep does not start.
        Assert.False(t.shadowstep);

        Run(25);
        // 25 s of regain stops at exactly 100, which then allows Chackra; it lasts tcTime, 5 s,
        // and its aura clone goes with it.
        Assert.Equal(100, t.energia);
        Tap("Chackra");
        Assert.True(t.transforme);
        Assert.Equal(1, Count("Chackra(Clone)"));
        Run(5);
        Assert.False(t.transforme);
        Assert.Equal(0, Count("Chackra(Clone)"));
    }

    [Fact]
    public void AttackLungesThePunchInTwoSteps()
    {
        Tensai t = Ninja(0);
        Rigidbody body = t.GetComponent<Rigidbody>();
        Tap("Attack");
        Assert.Equal(new Vector3(0, 0, 10), body.velocity);
        Run(0.6f);
        Assert.Equal(1, Count("socoatk(Clone)"));
        Assert.Equal(Vector3.zero, body.velocity);
        // The first punch lunges at 10 along z and stops after 0.6 s (comboanimcooldown), with one
        // socoatk spawned and more than 4 units covered.
        Assert.True(t.transform.position.z > 4);

        Tap("Attack");
        Assert.Equal(new Vector3(0, 0, 20), body.velocity);
        Run(0.5f);
        Assert.Equal(1, Count("socoatkFinal(Clone)"));
        // A second punch within combocontlimit 2 lunges at 20 and ends in the final punch, freeing
        // soco.
        Assert.False(t.soco);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AThirdPunchWithinAComboLimitOfThreeFreesTheNextPunch(bool mouse)
    {
        Tensai t = Ninja(0, mouse);
        t.combocontlimit = 3;
        for (int hit = 1; hit <= 3; hit++)
        {
            if (mouse) Tap("Attack"); else Touch("Botao3(Attack)");
            Run(0.7f);
        }
        Assert.False(t.soco);
        // With a limit of three, three hits 0.7 s apart leave soco free and two final punches, by
        // mouse or by touch.
        Assert.Equal(2, Count("socoatkFinal(Clone)"));
    }

    [Fact]
    public void AnEnemyAttackCostsOneVidaAndACoinAddsToDinheiro()
    {
        PlayerPrefs.SetInt("Dinheiro", 5);
        Tensai t = Ninja(0);
        Assert.Equal(3, PlayerPrefs.GetInt("VIDA"));
        Box("Strike", t.transform.position, Vector3.one, "EnemyAtaqueColisor");
        Host.Step();
        Assert.Equal(2, t.vida);
        Assert.Equal(2, PlayerPrefs.GetInt("VIDA"));
        // An overlapping EnemyAtaqueColisor costs one vida, saved as VIDA, and takes control away
        // for less than 0.35 s.
        Assert.False(t.control);
        Run(0.35f);
        Assert.True(t.control);

        GameObject coin = Box("Coin(Clone)", t.transform.position, Vector3.one);
        Host.Step();
        Assert.False(coin);
        // An overlapping object named Coin(Clone) is destroyed and adds one to both coin and the
        // saved Dinheiro: 5 + 1 = 6.
        Assert.Equal(6, t.coin);
        Assert.Equal(6, PlayerPrefs.GetInt("Dinheiro"));
    }

    [Fact]
    public void TheTouchButtonsFireTheSameActions()
    {
        Tensai t = Ninja(100, mouse: false);
        Touch(new Vector2(1000, 600));
        // (1000, 600) is right of AreaDeToque and above every button, so nothing fires.
        Assert.False(t.kame || t.soco || t.transforme || t.shadowstep);

        Touch("Botao1(Shuriken)");
        Assert.Equal(1, Count("Weapon0(Clone)"));
        Run(0.8f);
        Touch("Botao3(Attack)");
        Assert.True(t.soco);
        Touch("Botao2(Chackra)");
        Assert.True(t.transforme);
        Touch("Botao4(ShadowStep)");
        Assert.True(t.shadowstep);
        // Shuriken, punch, Chackra and ShadowStep, starting from 100, leave energia in 63–64.5.
        Assert.InRange(t.energia, 63, 64.5f);
    }
}
