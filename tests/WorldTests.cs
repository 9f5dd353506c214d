/*
 * Checks world behavior against scene time: the spawner of Template mobs, the door's animator
 * triggers and the target's health bar. Each test runs with waves stopped and the hero at the
 * origin.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The second spawner, the door and the health bar.</summary>
public class WorldTests : SceneTest
{
    public WorldTests()
    {
        StopWaves();
        AtOrigin();
    }

    [Fact]
    public void TheSpawnerKeepsToItsCapOfLiveMonsters()
    {
        // Health is raised so the spawned mobs cannot kill the hero during the test's 25 s of
        // waiting.
        HP.currentHP = HP.maxHP = 100000;
        // No mob appears in the first 20 s. The first one arrives by 21.2 s, 25 units off along x,
        // and a second one 3 s later; after one is destroyed, a replacement comes within 1.5 s,
        // which keeps the count at two.
        Seconds(20);
        Assert.Empty(Mobs("Template"));
        Seconds(1.2f);
        Assert.Single(Mobs("Template"));
        Assert.Equal(25f, System.Math.Abs(Mobs("Template")[0].transform.position.x), 0);
        Seconds(3);
        Assert.Equal(2, Mobs("Template").Length);
        Object.Destroy(Mobs("Template")[0]);
        Seconds(0.5f);
        Assert.Single(Mobs("Template"));
        Seconds(1);
        Assert.Equal(2, Mobs("Template").Length);
    }

    [Fact]
    public void TheDoorClosesOnThePlayerAndOpensTenSecondsLater()
    {
        var door = Find<Animator>("Door");
        hero.transform.position = new Vector3(0, 0, 10);
        host.Frames(1);
        Assert.True(door.GetTrigger("Close"));
        // The hero leaves and returns 5 s after the first close; Open still fires 10 s after that
        // first close, not 10 s after the return.
        hero.transform.position = Vector3.zero;
        Seconds(5);
        hero.transform.position = new Vector3(0, 0, 10);
        Seconds(4.9f);
        Assert.True(door.GetTrigger("Close"));
        Seconds(0.2f);
        Assert.True(door.GetTrigger("Open") && !door.GetTrigger("Close"));
    }

    [Fact]
    public void ArrowsLowerTheHealthBarAndItDiesOnce()
    {
        hero.transform.position = new Vector3(-12, 0, -6);
        var bar = Find<ManagerHP>("Target");
        // From here the aim stick's arrows hit the target: the slider reads 80 after one second,
        // and no health is left by 3.5 s.
        host.Drag("AimStick", 1720, 350);
        Seconds(1);
        Assert.Equal(80f, Find<Slider>("TargetHP").value);
        Assert.True(Find("TargetFill").activeSelf);
        Seconds(2.5f);
        Assert.Equal(0f, bar.currentHP);
        Assert.False(Find("TargetFill").activeSelf);
        Assert.True(bar.GetComponent<Animator>().GetBool("dead"));
        // Clearing the dead flag and waiting shows that death is not raised again once health is
        // 0.
        bar.GetComponent<Animator>().SetBool("dead", false);
        Seconds(1);
        Assert.Equal(0f, bar.currentHP);
        Assert.False(bar.GetComponent<Animator>().GetBool("dead"));
    }
}
