/*
 * Checks short-lived effect scripts: hit and impact triggers reacting to tagged bodies, timed
 * destruction, timed show and hide, a tint and a per-frame turn, and the special-attack panels
 * opened by the kiblast lines. The trigger tests move gravity-free rigid bodies in and out of
 * trigger boxes, so each entry is a separate contact.
 */
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
    /// <summary>
    /// A tagged box with a gravity-free Rigidbody stays where the test puts it and can still enter
    /// triggers.
    /// </summary>
    static GameObject Body(string name, Vector3 at, string tag)
    {
        GameObject b = Box(name, at, Vector3.one, tag);
        b.AddComponent<Rigidbody>().useGravity = false;
        return b;
    }

    [Fact]
    public void HitEffectsSpawnOnEachEnemyContactAndOnceOnThePlayer()
    {
        GameObject onEnemy = Box("Hit", new Vector3(0, 0, 0), Vector3.one, trigger: true);
        onEnemy.AddComponent<HitEffect>().effect = Prefab("Spark");
        GameObject onPlayer = Box("Hit1", new Vector3(10, 0, 0), Vector3.one, trigger: true);
        onPlayer.AddComponent<HitEffect1>().effect = Prefab("Flash");
        GameObject enemy = Body("Enemy", new Vector3(0, 5, 0), "Enemy"), player = Body("Player", new Vector3(10, 5, 0), "Player");
        // An untagged body overlapping the enemy trigger must not add a spark.
        Body("Other", new Vector3(0.2f, 0, 0), "Untagged");
        Run(0.1f);
        // Each round puts both bodies into their triggers and then back out at (0,5,0), so two
        // rounds give two enemy entries and two player entries.
        for (int i = 0; i < 2; i++)
        {
            enemy.transform.position = onEnemy.transform.position;
            player.transform.position = onPlayer.transform.position;
            Run(0.1f);
            enemy.transform.position = player.transform.position = new Vector3(0, 5, 0);
            Run(0.1f);
        }
        Assert.Equal(2, Count("Spark(Clone)"));
        // There are two sparks, one per enemy entry, but only one flash, although the player
        // entered twice.
        Assert.Equal(1, Count("Flash(Clone)"));
    }

    [Fact]
    public void ImpactEffectsStickToWhatTheyHit()
    {
        GameObject enemy = Body("Enemy", new Vector3(0, 0, 0), "Enemy"), player = Body("Player", new Vector3(10, 0, 0), "Player");
        GameObject a = Box("Impact", new Vector3(0.5f, 0, 0), Vector3.one, trigger: true), b = Box("Impact1", new Vector3(10.5f, 0, 0), Vector3.one, trigger: true);
        a.AddComponent<Impacteffect>();
        b.AddComponent<Impacteffect1>();
        // An Impacteffect1 lying on the enemy rather than the player must stay unparented.
        Box("Wrong", new Vector3(0.5f, 0, 0), Vector3.one, trigger: true).AddComponent<Impacteffect1>();
        Run(0.1f);
        Assert.Equal(enemy.transform, a.transform.parent);
        Assert.Equal(player.transform, b.transform.parent);
        Assert.Null(GameObject.Find("Wrong").transform.parent);
        enemy.transform.position += new Vector3(0, 3, 0);
        // Once parented, the impact moves with the enemy: lifting the enemy by 3 carries the
        // impact from y 0 to y 3.
        Assert.Equal(3, a.transform.position.y, 3);
    }

    [Fact]
    public void DestroyObjectsTimeRemovesAfterItsTimeOrOneSecond()
    {
        GameObject timed = Obj("Timed"), unset = Obj("Unset");
        timed.AddComponent<DESTROYobjectsTime>().tempopradestruir = 0.5f;
        unset.AddComponent<DESTROYobjectsTime>();
        // The timed object (0.5 s) survives 0.45 s and is gone by 0.55 s. The unset one lasts
        // until somewhere between 0.95 and 1.05 s.
        Run(0.45f);
        Assert.True(timed && unset);
        Run(0.1f);
        Assert.False(timed);
        Run(0.4f);
        Assert.True(unset);
        Run(0.1f);
        Assert.False(unset);
    }

    [Fact]
    public void TimeEffectShowsEachObjectInTurn()
    {
        GameObject one = Obj("One"), two = Obj("Two");
        one.active = two.active = false;
        var t = Obj("Timer").AddComponent<timeeffect>();
        (t.obj, t.timer, t.appertime) = (new[] { one, two }, new[] { 0.5f, 0.5f }, new[] { 1f, 1f });
        Run(0.4f);
        Assert.False(one.active);
        Run(0.2f);
        Assert.True(one.active);
        Run(1);
        Assert.False(one.active || two.active);
        Run(0.5f);
        Assert.True(two.active);
        Run(1);
        Assert.False(two.active);
    }

    [Fact]
    public void ChangeColorTintsItsMaterialAndRotateTurnsEachFrame()
    {
        GameObject g = Obj("Tinted");
        g.AddComponent<Renderer>();
        var tint = g.AddComponent<changeColor>();
        tint.newcolor = Color.green;
        // rot (0,1.5,0) applied each frame at 60 frames a second gives 90 degrees per second. So
        // +z turns to +x after 1 s and to -z after 2 s.
        g.AddComponent<rotate>().rot = new Vector3(0, 1.5f, 0);
        Run(1);
        // The green must be written to the material's _TintColor property.
        Assert.Equal(Color.green, g.GetComponent<Renderer>().material.GetColor("_TintColor"));
        Assert.Equal(new Vector3(1, 0, 0), g.transform.forward);
        Run(1);
        Assert.Equal(new Vector3(0, 0, -1), g.transform.forward);
    }

    [Fact]
    public void KiblastLinesFadeTheBackgroundAndOpenTheirSpecialPanel()
    {
        // PlayerSelecionado 2 makes the player UI show its third image and not its second.
        PlayerPrefs.SetInt("PlayerSelecionado", 2);
        Obj("FadeBlackBg").AddComponent<Animator>();
        LineEffectUI Ui(string name)
        {
            var ui = Obj(name).AddComponent<LineEffectUI>();
            ui.panel = Obj(name + "Panel");
            ui.imgchar = new[] { Obj(name + "0"), Obj(name + "1"), Obj(name + "2") };
            ui.maxtim = 1;
            return ui;
        }
        // Nothing is assigned to the blast scripts added later. They must reach these two UIs and
        // the FadeBlackBg animator by what the scene holds.
        LineEffectUI enemyUi = Ui("EspecialUIEnemy"), playerUi = Ui("EspecialUI");
        Run(0.1f);
        Assert.False(enemyUi.panel.active || playerUi.panel.active);
        Assert.True(playerUi.imgchar[2].active && !playerUi.imgchar[1].active);

        Obj("Blast").AddComponent<LineEffectKiblast>();
        Run(0.5f);
        // LineEffectKiblast sets the FadeBlackBg state and opens only the enemy panel. maxtim 1 s
        // later, that panel has closed and func is cleared.
        Assert.Equal("FadeBlackBg", GameObject.Find("FadeBlackBg").GetComponent<Animator>().state);
        Assert.True(enemyUi.panel.active && !playerUi.panel.active);
        Run(0.6f);
        Assert.False(enemyUi.panel.active || enemyUi.func);

        // LineEffectKiblast1 opens the player panel instead and leaves the enemy panel shut.
        Obj("Blast1").AddComponent<LineEffectKiblast1>();
        Run(0.5f);
        Assert.True(playerUi.panel.active && !enemyUi.panel.active);
    }
}
