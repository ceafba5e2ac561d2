using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds what a stage's scene would hold, with public fields set as the inspector would, and runs it
// through the engine stand-in's frame loop. Each test starts with a fresh engine.
public abstract class SceneTest
{
    protected SceneTest() { Host.Reset(); }

    protected static GameObject Obj(string name, Vector3 at = default, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = at;
        return go;
    }

    protected static GameObject Box(string name, Vector3 at, Vector3 size, string tag = "Untagged", bool trigger = false, GameObject parent = null)
    {
        GameObject go = Obj(name, at, tag, parent);
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    // A prefab: kept out of the scene until Instantiate clones it.
    protected static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject p = Host.Prefab(name);
        p.tag = tag;
        return p;
    }

    protected static GameObject Ground() => Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 20), "Ground");

    protected static energybar Canvas()
    {
        var bar = Obj("Canvas").AddComponent<energybar>();
        bar.energyBar = Obj("EnergyBar", parent: bar.gameObject).transform;
        bar.lifeBar = Obj("LifeBar", parent: bar.gameObject).transform;
        bar.maxenergy = 500;
        bar.maxlife = 10;
        return bar;
    }

    static readonly string[] spawned = { "transformedEffect", "kiblastObj", "kiblastMaxObj", "EspecialObj", "atkObj" };

    static readonly (string field, float value)[] inspector =
    {
        ("vida", 10), ("speed", 10), ("jumpforce", 15), ("fallingforce", 10), ("raysize", 0.3f), ("doubletCooldown", 0.3f),
        ("dashforce", 30), ("kimax", 500), ("kichargespeed", 60), ("Ki", 100), ("voandolowki", 10), ("atkcooldown", 0.5f),
        ("Excooldown", 1), ("kiblastChargeMax", 1), ("combotimec", 1),
    };

    // A fighter as its prefab holds it, standing at `at` (its feet 1 below): a body, a 1x2x1 box, the
    // parts it switches on and off as children (each with invisibilidade), and prefabs for what it spawns;
    // each array holds at least four, one for each form 0 to 3.
    protected static T Fighter<T>(Vector3 at) where T : MonoBehaviour
    {
        GameObject go = Box(typeof(T).Name, at, new Vector3(1, 2, 1), "Player");
        go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        go.AddComponent<Animation>();
        go.AddComponent<invisibilidadecontrol>();
        T f = go.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            bool isPrefab = spawned.Contains(field.Name);
            if (field.Name == "canvas") continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(f, isPrefab ? Prefab(field.Name) : Part(go, field.Name));
            else if (field.FieldType == typeof(GameObject[]))
            {
                int n = Math.Max((field.GetValue(f) as GameObject[])?.Length ?? 0, 4);
                field.SetValue(f, Enumerable.Range(0, n).Select(i => isPrefab ? Prefab(field.Name + i) : Part(go, field.Name + i)).ToArray());
            }
            else if (field.Name == "comboexectim")
                field.SetValue(f, new[] { 0f, 0.2f, 0.2f, 0.2f });
        }
        foreach (var (name, value) in inspector)
        {
            FieldInfo field = typeof(T).GetField(name);
            if (field?.FieldType == typeof(float)) field.SetValue(f, value);
            if (field?.FieldType == typeof(int)) field.SetValue(f, (int)value);
        }
        return f;
    }

    static GameObject Part(GameObject fighter, string name)
    {
        GameObject part = Obj(name, fighter.transform.position, parent: fighter);
        part.AddComponent<invisibilidade>();
        if (name == "Downray")
        {
            part.transform.position = fighter.transform.position + new Vector3(0, -0.9f, 0);
            part.transform.forward = -Vector3.up;
        }
        if (name == "target") part.transform.position = fighter.transform.position + new Vector3(1, 0, 0);
        return part;
    }

    protected static void Axis(string name, float value) => CrossPlatformInputManager.SetAxis(name, value);
    protected static void Press(string button) => CrossPlatformInputManager.SetButtonDown(button);
    protected static void Release(string button) => CrossPlatformInputManager.SetButtonUp(button);

    // Press, one frame, release, one frame.
    protected static void Tap(string button)
    {
        Press(button);
        Host.Step();
        Release(button);
        Host.Step();
    }

    protected static void Run(float seconds) => Host.Run(seconds);

    protected static int Count(string name) => Host.FindAll(name).Length;
}
