/*
 * Checks each roamer variant, with the player far off, steering back toward the middle when it
 * sits near its top or bottom edge while its random target points further out.
 */
using System;
using UnityEngine;
using Xunit;

// The armoured roamers wandering in their box while the player is far away.
public class RoamerTests : SceneTest
{
    [Theory]
    [InlineData(typeof(random2dmove))]
    [InlineData(typeof(random2dmove1))]
    [InlineData(typeof(random2dmove2))]
    [InlineData(typeof(random2dmove3))]
    [InlineData(typeof(random2dmoveAndroid))]
    [InlineData(typeof(random2dmoveBuu))]
    [InlineData(typeof(random2dmoveCell))]
    [InlineData(typeof(random2dmovefreeza))]
    [InlineData(typeof(random2dmovefreeza1))]
    public void AtTheTopOrBottomEdgeARoamerTurnsBackInward(Type type)
    {
        // The player stands 300 units away, with gravity off so it stays where it is put.
        Box("Player", new Vector3(300, 0, 0), new Vector3(1, 2, 1), "Player").AddComponent<Rigidbody>().useGravity = false;
        MonoBehaviour e = EnemyTests.Enemy(type);
        Host.Step();
        for (int i = 0; i < 20; i++)
        {
            float side = i % 2 == 0 ? 1 : -1;
            e.transform.position = new Vector3(0, 4.2f * side, 0);
            type.GetField("randomX").SetValue(e, 1f);
            type.GetField("randomY").SetValue(e, 25f * side);
            type.GetField("change").SetValue(e, false);
            Host.Step();
            Host.Step();
            // velocity.y × side is negative only when the roamer moves toward y = 0: down from y =
            // 4.2, up from y = -4.2.
            Assert.True(e.GetComponent<Rigidbody>().velocity.y * side < 0, "heading " + e.GetComponent<Rigidbody>().velocity + " at " + e.transform.position);
        }
    }
}
