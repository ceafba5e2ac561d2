/*
 * Checks the camera scripts by building a scene of plain objects, adding one script, stepping the
 * host and asserting on the camera's transform or matrices. Each test fixes its start positions so
 * that a return to them can be compared exactly once an effect ends. Shakes are checked against a
 * distance bound rather than exact positions, because their offsets change from frame to frame.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    [Fact]
    public void CameraShakeJittersWithinItsDistanceForItsTimeThenReturns()
    {
        // Nothing hands the explosion added below this camera or its CameraShake. Yet the
        // explosion's shakevalue of 0.2 must end up in shakeDist, which is checked after the loop.
        GameObject cam = Obj("Camera", new Vector3(1, 2, -10), "MainCamera");
        var s = cam.AddComponent<CameraShake>();
        (s.shakeTime, s.shakeDist) = (0.5f, 0.3f);
        // Before any explosion the camera must stay exactly at its start, even with shakeTime and
        // shakeDist already set.
        Run(0.1f);
        Assert.Equal(new Vector3(1, 2, -10), cam.transform.position);
        // The explosion's 0.2 replaces the 0.3 set above, so every jittered offset in the loop
        // must lie within 0.2, plus 1e-4 of float slack.
        Obj("Explosion").AddComponent<explosionshake>().shakevalue = 0.2f;
        bool moved = false;
        for (int i = 0; i < 20; i++)
        {
            Host.Step();
            float d = Vector3.Distance(cam.transform.position, new Vector3(1, 2, -10));
            Assert.True(d <= 0.2f + 1e-4f);
            // At least one of the 20 frames must be off the start, or a shake that never moved
            // would still pass the bound check.
            moved |= d > 0;
        }
        Assert.True(moved);
        Assert.Equal(0.2f, s.shakeDist);
        // The 20 frames take about 0.33 s; another 0.3 s passes the 0.5 s shakeTime, after which
        // the camera must be back exactly at its start.
        Run(0.3f);
        Assert.Equal(new Vector3(1, 2, -10), cam.transform.position);
    }

    [Fact]
    public void ChargeShakeMovesOnlyWhileFuncUntilEndshake()
    {
        GameObject cam = Obj("Camera", new Vector3(0, 0, -10));
        var s = cam.AddComponent<CameraChargeShake>();
        (s.shakeTime, s.shakeDist, s.func, s.shakeNow) = (2, 0.5f, true, true);
        Run(0.5f);
        Assert.NotEqual(new Vector3(0, 0, -10), cam.transform.position);
        // endshake freezes the camera: after 0.1 s to settle, the next 0.5 s must leave the
        // position unchanged.
        s.endshake();
        Run(0.1f);
        Vector3 held = cam.transform.position;
        Run(0.5f);
        Assert.Equal(held, cam.transform.position);
        // Only once the 2 s shakeTime has run out (0.5 + 0.1 + 0.5 + 1.1 = 2.2 s) is the camera
        // back at its start.
        Run(1.1f);
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
    }

    [Fact]
    public void ShakeJittersAroundWhereItWasUntilItsIntensityDecays()
    {
        GameObject g = Obj("Shaken", new Vector3(3, 0, 0));
        var s = g.AddComponent<shake>();
        // Shake() is called only after 0.1 s in the scene, so the jitter is measured around the
        // position the object held then, (3,0,0).
        Run(0.1f);
        s.Shake();
        Host.Step();
        Assert.NotEqual(new Vector3(3, 0, 0), g.transform.position);
        Assert.True(Vector3.Distance(g.transform.position, new Vector3(3, 0, 0)) <= 0.1f);
        Run(1.2f);
        // After 1.2 s shake_intensity must have decayed to zero or below. From then on the
        // position stays put, though it need not be exactly (3,0,0).
        Assert.True(s.shake_intensity <= 0);
        Vector3 rest = g.transform.position;
        Run(0.2f);
        Assert.Equal(rest, g.transform.position);
    }

    [Fact]
    public void CameraLooksToTheBossOnlyWhenAsked()
    {
        // Only the object name Raditz1 ties this boss to the script; no field is assigned.
        Obj("Raditz1", new Vector3(10, 4, 0));
        GameObject cam = Obj("Camera", new Vector3(0, 0, -10));
        var look = cam.AddComponent<CameraLookToboss>();
        look.moveSpeed = 5;
        // With look still false, half a second leaves the camera where it was.
        Run(0.5f);
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
        look.look = true;
        Run(1);
        // After 1 s at moveSpeed 5 toward (10,4), the camera has covered much of the way in x and
        // y, while z stays exactly -10.
        Assert.True(cam.transform.position.x > 3 && cam.transform.position.y > 1 && cam.transform.position.z == -10);
    }

    [Fact]
    public void CameraLookTobossWaitsWithoutErrorsWhileNoBossStands()
    {
        GameObject cam = Obj("Camera", new Vector3(0, 0, -10));
        var look = cam.AddComponent<CameraLookToboss>();
        (look.moveSpeed, look.look) = (5, true);
        // No Raditz1 exists yet, so the camera must hold still without logging. The boss appears
        // only afterwards, and its removal at the end must not produce any Debug error either.
        Run(0.5f);
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
        GameObject boss = Obj("Raditz1", new Vector3(10, 4, 0));
        Run(0.5f);
        Assert.True(cam.transform.position.x > 1);
        Object.Destroy(boss);
        Run(0.5f);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void CameraLimitsFollowThePlayerWithinItsBox()
    {
        GameObject cam = Obj("Camera", new Vector3(0, 2, -10));
        var lim = cam.AddComponent<cameralimits>();
        (lim.xleftLimit, lim.xrightLimit, lim.yleftLimit, lim.yrightLimit, lim.zz) = (-5, 20, 0, 8, -12);
        GameObject player = Obj("Player", new Vector3(6, 2, 0), "Player");
        Run(0.1f);
        // After 0.1 s the camera already sits on the player's x and y, with z taken from zz.
        Assert.Equal(new Vector3(6, 2, -12), cam.transform.position);
        player.transform.position = new Vector3(30, 20, 0);
        Run(3);
        // x jumps straight to the clamp of 20. y only eases: after 3 s it lies between 2 and 8,
        // and it reaches the clamp of 8 only after 10 more seconds.
        Assert.Equal(20, cam.transform.position.x);
        Assert.True(cam.transform.position.y > 2 && cam.transform.position.y <= 8);
        Run(10);
        Assert.Equal(8, cam.transform.position.y, 3);
    }

    [Fact]
    public void SmoothFollowEasesToItsTargetAndKeepsItsZ()
    {
        GameObject target = Obj("Target", new Vector3(4, 2, 7));
        GameObject cam = Obj("Camera", new Vector3(0, 0, -10));
        // The target's z is 7, but the camera must keep its own -10; only x and y ease in.
        cam.AddComponent<SmoothFollow2D>().target = target.transform;
        Run(0.1f);
        float x = cam.transform.position.x;
        // After 0.1 s, x lies strictly between the start and the target, so the follow eases
        // rather than snaps.
        Assert.True(x > 0 && x < 4);
        Run(3);
        Assert.Equal(new Vector3(4, 2, -10), cam.transform.position);
    }

    [Fact]
    public void ObliqueNearPutsTheClipPlaneThroughItsPlane()
    {
        GameObject cam = Obj("Camera", new Vector3(0, 5, -10));
        // The Camera component supplies the projection and world-to-camera matrices read after one
        // step.
        var camera = cam.AddComponent<Camera>();
        cam.AddComponent<ObliqueNear>().plane = Obj("Water", new Vector3(0, 1, 0)).transform;
        Host.Step();
        Matrix4x4 p = camera.projectionMatrix, v = camera.worldToCameraMatrix;
        // A point on the plane sits on the near plane (clip z = -w); below it is kept, above it is clipped.
        Vector4 Clip(Vector3 world)
        {
            // World to camera space, then projection, gives homogeneous clip coordinates before
            // the divide by w.
            Vector3 c = v.MultiplyPoint(world);
            return p * new Vector4(c.x, c.y, c.z, 1);
        }
        Vector4 on = Clip(new Vector3(2, 1, 3)), below = Clip(new Vector3(2, 0, 3)), above = Clip(new Vector3(2, 3, 3));
        Assert.Equal(-on.w, on.z, 3);
        Assert.True(below.z > -below.w && above.z < -above.w);
    }

    [Fact]
    public void FollowersCopyTheirTargets()
    {
        GameObject player = Obj("Player", new Vector3(1, 2, 0), "Player");
        // The player faces +x. parentiador with rot copies that facing, parentiadorCam copies only
        // the position so its forward stays +z, and FollowTransform with faceForward copies the
        // facing too.
        player.transform.forward = new Vector3(1, 0, 0);
        GameObject a = Obj("A"), b = Obj("B"), c = Obj("C");
        a.AddComponent<parentiador>().rot = true;
        b.AddComponent<parentiadorCam>();
        var f = c.AddComponent<FollowTransform>();
        (f.targetTransform, f.faceForward) = (player.transform, true);
        Run(0.1f);
        player.transform.position = new Vector3(5, 6, 0);
        Run(0.1f);
        // All three followers must reach the player's new (5,6,0) within 0.1 s.
        foreach (GameObject g in new[] { a, b, c }) Assert.Equal(new Vector3(5, 6, 0), g.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), a.transform.forward);
        Assert.Equal(new Vector3(0, 0, 1), b.transform.forward);
        Assert.Equal(new Vector3(1, 0, 0), c.transform.forward);
    }
}
