/*
 * Plays the scene through its timed flow: the countdown text, the first two waves with their
 * counts, stats and music, the base's life as mobs reach the Tron, and the pause panel with its
 * Restart and ToMenu buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Countdown, waves and the base's life.</summary>
public class GameFlowTests : SceneTest
{
    [Fact]
    public void TheCountdownShowsThenCountsTwoOneAndHides()
    {
        var text = Find<Text>("Countdown");
        Assert.False(text.enabled);
        Seconds(1);
        Assert.True(text.enabled);
        Assert.Equal("3", text.text);
        Seconds(1);
        Assert.Equal("2", text.text);
        Seconds(1);
        Assert.Equal("1", text.text);
        // 0.75 seconds after the 1 shows, the whole object is switched off, not just the text.
        Seconds(0.75f);
        Assert.False(text.gameObject.activeSelf);
    }

    [Fact]
    public void WavesComeInPairsWithTheirStatsAndTheNextFollowsWhenAllAreGone()
    {
        Find("Spawner").SetActive(false);
        Seconds(8.1f);
        var first = Mobs("SkeletonMelle");
        Assert.Equal(2, first.Length);
        Assert.Equal(-6f, first[0].transform.position.x, 0);
        Assert.Equal(6f, first[1].transform.position.x, 0);
        var hp = first[0].GetComponent<MobHP>();
        Assert.Equal(60f, hp.currentHP);
        Assert.Equal(40f, hp.EXPiriance);
        Assert.Equal(10, first[0].GetComponent<MobsAI>()._damage);
        Assert.Equal("Mobs : 2", Text("MobsText"));
        Assert.True(Find("Music1").activeSelf);
        Assert.False(Find("Music2").activeSelf);

        Seconds(3);
        // Three seconds on, a second pair has joined while the first still lives, and the wave
        // label still reads 1.
        Assert.Equal(4, Mobs("SkeletonMelle").Length);
        Assert.Equal("Wave : 1", Text("WaveText"));
        Assert.Empty(Mobs("SkeletonRange"));

        foreach (var mob in Mobs("SkeletonMelle")) Object.Destroy(mob);
        // Only once every SkeletonMelle is gone does the next wave, of SkeletonRange, appear
        // within 3.1 seconds.
        Seconds(3.1f);
        var second = Mobs("SkeletonRange");
        Assert.Equal(2, second.Length);
        Assert.Equal(70f, second[0].GetComponent<MobHP>().maxHP);
        Assert.Equal(11, second[0].GetComponent<MobsAI>()._damage);

        StopWaves();
        // By about 71 seconds of play in all, Music2 has taken over from Music1.
        Seconds(57);
        Assert.False(Find("Music1").activeSelf);
        Assert.True(Find("Music2").activeSelf);
    }

    [Fact]
    public void MobsAtTheBaseCostLifeAndTheLastLifeLosesTheGame()
    {
        var tron = Find("Tron").transform.position;
        Game.Instance.mobsCounts = 1;
        var mob = Mob(MobsAI.MobType.SkeletonMelle, tron);
        // The melee mob is gone straight after spawning on the Tron, and life drops from the 50 of
        // a fresh scene to 40.
        Assert.True(mob == null);
        Assert.Equal("Life : 40", Text("Life"));
        Assert.Equal(0, Game.Instance.mobsCounts);

        var small = Mob(MobsAI.MobType.TrollSmall, tron);
        host.Frames(2);
        Assert.True(small != null);
        // A TrollSmall on the Tron stays and costs no life.
        Assert.Equal("Life : 40", Text("Life"));

        GlobalHP.Instance.currentHP = 10;
        Mob(MobsAI.MobType.SkeletonRange, tron);
        // With 10 life left, a SkeletonRange takes the rest and the loss panels open.
        host.Frames(1);
        Assert.Equal("Life : 0", Text("Life"));
        Assert.True(Find("YouLose").activeSelf);
        Assert.True(Find("AdPanel").activeSelf);
        Seconds(6);
        Assert.False(Find("AdPanel").activeSelf);
        Seconds(10);
        Assert.Empty(Game.Instance.Mobs);
    }

    [Fact]
    public void PauseFreezesTheGameAndTheDeadPanelRestartsOrLeaves()
    {
        StopWaves();
        var mob = Mob(MobsAI.MobType.SkeletonMelle, new Vector3(20, 0, 20), chase: false);
        host.Click("Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("DeadPanel").activeSelf);
        var at = mob.transform.position;
        host.Frames(60);
        // With time stopped the mob does not move in 60 frames; 10 frames after resuming it has.
        Assert.True(at == mob.transform.position);
        host.Click("Pause");
        Assert.Equal(1f, Time.timeScale);
        host.Frames(10);
        Assert.False(at == mob.transform.position);

        host.Click("Pause");
        host.Click("Restart");
        host.Frames(2);
        Assert.Equal(1f, Time.timeScale);
        // Restart reloads the same scene with time running, full life and no mobs left over.
        Assert.Equal("Demo11", Engine.SceneName);
        Assert.Equal("Life : 50", Text("Life"));
        Assert.Empty(Mobs("SkeletonMelle"));

        host.Click("Pause");
        host.Click("ToMenu");
        host.Frames(1);
        Assert.Equal("Loading", Engine.SceneName);
        // The menu opens after the Loading screen's bar time, which LoadingTests checks.
        Seconds(2.1f);
        Assert.Equal("Menu", Engine.SceneName);
    }
}
