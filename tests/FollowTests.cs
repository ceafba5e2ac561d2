/*
 * Checks that ParentiadorSemY copies the Player-tagged object's x and z onto its own object on
 * each step while keeping that object's own y of 10.
 */
using UnityEngine;
using Xunit;

public class FollowTests : SceneTest
{
    [Fact]
    public void ParentiadorSemYFollowsThePlayersXAndZAndKeepsItsY()
    {
        GameObject player = Obj("Player", new Vector3(5, 3, 2), "Player");
        GameObject shadow = Obj("Shadow", new Vector3(0, 10, 0));
        shadow.AddComponent<ParentiadorSemY>();
        Host.Step();
        Assert.Equal(new Vector3(5, 10, 2), shadow.transform.position);
        player.transform.position = new Vector3(-4, 7, 1);
        Host.Step();
        Assert.Equal(new Vector3(-4, 10, 1), shadow.transform.position);
    }
}
