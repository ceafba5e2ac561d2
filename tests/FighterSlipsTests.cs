using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FighterSlipsTests : SceneTest
{
    // A fresh stage (ground and canvas) holding one fighter built by make.
    static dynamic Stage(Func<MonoBehaviour> make)
    {
        Host.Reset();
        Ground();
        Canvas();
        return make();
    }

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
            Run(0.1f);
            f.Ki = 500;
            Press("Especial");
            Run(2.1f);
            Release("Especial");
            Host.Step();
            Assert.True(f.SSJform == 1, f.GetType().Name + " form " + f.SSJform);
            Assert.True(Count("transformedEffect(Clone)") <= 1, f.GetType().Name);
        }
    }

    [Fact]
    public void GotenAndGohanAreCappedAt28FromAboveNotLiftedTo28()
    {
        var at = new Vector3(0, 1, 0);
        foreach (Func<MonoBehaviour> make in new Func<MonoBehaviour>[] { () => Fighter<Gotencontroller>(at), () => Fighter<GoHancontroller1>(at) })
        {
            dynamic f = Stage(make);
            Run(0.5f);
            Assert.Equal(1, f.transform.position.y, 1);
            f.transform.position = new Vector3(0, 40, 0);
            Host.Step();
            Assert.Equal(28, f.transform.position.y, 1);
        }
    }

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
            Host.Step();
            Release("Istance");
            string name = f.GetType().Name;
            Assert.True(go.layer == 15, name);
            Assert.True(f.lastdir == 1, name);
            Assert.Equal(100 * f.lastdir, go.GetComponent<Rigidbody>().velocity.x, 1);
            Assert.True(f.controll == false, name);
            foreach (Transform child in go.transform) Assert.True(child.GetComponent<invisibilidade>().invisi, name);
            Run(0.2f);
            Assert.True(go.layer == 0 && f.controll, name);
            foreach (Transform child in go.transform) Assert.False(child.GetComponent<invisibilidade>().invisi, name);
            Assert.True(Math.Abs(ki - 30 - f.Ki) < 0.5f, name + " Ki " + ki + " -> " + f.Ki);
        }
    }
}
