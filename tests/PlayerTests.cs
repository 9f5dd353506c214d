/*
 * Exercises the hero with waves stopped: both sticks, the camera, experience, gold and levels from
 * a kill, HP and MP regeneration and death, and each mage hit's effect, mostly as exact numbers
 * after whole seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Moving, shooting, experience, and the player's HP and MP.</summary>
public class PlayerTests : SceneTest
{
    public PlayerTests() => StopWaves();

    [Fact]
    public void TheLeftStickWalksOrRunsTheHeroAndTheCameraFollows()
    {
        var p = hero.transform.position;
        // Before AtOrigin the hero stands 2.5 to 4 units off the origin on both axes.
        Assert.InRange(Math.Abs(p.x), 2.5f, 4f);
        Assert.InRange(Math.Abs(p.z), 2.5f, 4f);
        AtOrigin();
        var anim = hero.GetComponent<Animator>();

        host.Drag("MoveStick", 230, 200);
        Seconds(1);
        // A short drag walks at 1.5 units a second, facing +x.
        Assert.Equal(1.5f, hero.transform.position.x, 1);
        Assert.True(anim.GetBool("walk") && !anim.GetBool("run"));
        Assert.True(hero.transform.forward == new Vector3(1, 0, 0));

        host.Drag("MoveStick", 200, 500);
        Seconds(1);
        // A longer drag runs at 7.5 units a second, 1.5 times the SpeedPlayer of 5 read in
        // AMagesHitAddsItsEffect, and keeps the hero at y 0.
        Assert.Equal(7.5f, hero.transform.position.z, 1);
        Assert.True(anim.GetBool("run") && !anim.GetBool("walk"));
        Assert.Equal(0f, hero.transform.position.y);
        host.Drag("MoveStick", -20, -20);
        host.Frames(1);
        Assert.InRange(Vector3.Distance(hero.transform.forward, new Vector3(-1, 0, -1).normalized), 0, 1e-3f);

        host.Release("MoveStick");
        Seconds(2);
        var at = hero.transform.position;
        Seconds(1);
        // Two seconds after release the hero has stopped for good, with neither walk nor run set.
        Assert.True(at == hero.transform.position);
        Assert.False(anim.GetBool("run") || anim.GetBool("walk"));
        var camera = Camera.main.transform.position;
        Assert.Equal(at.x, camera.x, 1);
        // The camera sits over the hero's x and 6 units behind on z.
        Assert.Equal(at.z - 6, camera.z, 1);
    }

    [Fact]
    public void TheRightStickAimsSlowsAndShootsArrowsAtTheAttackSpeed()
    {
        AtOrigin();
        var mob = Mob(MobsAI.MobType.SkeletonMelle, new Vector3(0, 0, 8));
        mob.enabled = false;
        var hp = mob.GetComponent<MobHP>();
        hp.currentHP = 1000;

        host.Drag("AimStick", 1720, 350);
        Seconds(1);
        Assert.True(Find("AimMarker").activeSelf);
        Assert.True(hero.transform.forward == Vector3.forward);
        Assert.Equal("20", hp.t_TextRotateToCamera.text);
        float before = hp.currentHP;
        Seconds(2);
        // 60 to 100 in two seconds is three to five 20-point arrows; with a_speed 2, the 140 to
        // 180 below is seven to nine, about twice as many.
        Assert.InRange(before - hp.currentHP, 60, 100);
        Attack.a_speed = 2;
        before = hp.currentHP;
        Seconds(2);
        Assert.InRange(before - hp.currentHP, 140, 180);

        host.Drag("MoveStick", 500, 200);
        Seconds(1);
        // 3.75 units in the second is half the 7.5 a long drag ran at in the walking test.
        Assert.Equal(3.75f, hero.transform.position.x, 1);
        host.Release("AimStick");
        host.Frames(1);
        Assert.False(Find("AimMarker").activeSelf);
    }

    [Fact]
    public void AKillGivesExperienceAndGoldAndLevelsUpToTheCap()
    {
        var mob = Mob(MobsAI.MobType.SkeletonMelle, new Vector3(30, 0, 30)).GetComponent<MobHP>();
        mob.TakeDamageMob(100, hero);
        Assert.Equal(40f, Find<Slider>("EXP").value);
        // The SkeletonMelle kill gives its 40 experience and 35 gold.
        Assert.Equal(35, PlayerPrefs.GetInt("Gold"));

        Exp.AddEXPeriance(90);
        Assert.Equal("2", Text("Level"));
        Assert.Equal("2", Text("Points"));
        Assert.Equal(250f, HP.maxHP);
        Assert.Equal(125f, HP.maxMP);
        Assert.Equal(1.3f, HP.regenMP, 3);
        Assert.Equal(1.45f, HP.regenHP, 3);
        Assert.Equal(26, Attack._Damage);
        Assert.Equal(1.15f, Attack.a_speed, 3);
        // 130 experience in all brings level 2 and leaves 20 on the bar.
        Assert.Equal(20f, Find<Slider>("EXP").value, 1);
        Assert.True(Find<ParticleSystem>("LevelUpParticle").isPlaying);

        Exp.herolevel = 16;
        Exp.AddEXPeriance(1000);
        Assert.Equal(30f, Exp.currentEXP);
    }

    [Fact]
    public void HpAndMpRegenerateAndTheHeroDiesAtZero()
    {
        HP.currentHP = 150;
        HP.currentMP = 50;
        Seconds(1);
        Assert.Equal("151/200", Text("HPText"));
        // Regeneration adds 1 HP and 1 MP in the second.
        Assert.Equal("51/100", Text("MPText"));
        Assert.Equal(51f, Find<Slider>("MP").value);

        var mob = Mob(MobsAI.MobType.SkeletonMelle, new Vector3(30, 0, 30));
        HP.TakeDamage(200, mob.gameObject);
        Assert.True(HP.isDead);
        Assert.Equal("0/200", Text("HPText"));
        Assert.True(Find("YouLose").activeSelf);
        Assert.False(hero.GetComponent<PlayerControl>().enabled);
        Seconds(2);
        Assert.False(hero.activeSelf);
        Assert.True(Find("DeadPanel").activeSelf);
    }

    [Theory]
    [InlineData(MobsAI.MobType.TrollFireMage, "FireEffect", 5f, 9f)]
    [InlineData(MobsAI.MobType.TrollOtravlMage, "PoisonEffect", 2.25f, 9f)]
    [InlineData(MobsAI.MobType.TrollIceMage, "IceEffect", 2.25f, 0f)]
    public void AMagesHitAddsItsEffect(MobsAI.MobType type, string effect, float speed, float burn)
    {
        HP.regenHP = 0;
        var mage = Mob(type, new Vector3(30, 0, 30));
        HP.TakeDamage(10, mage.gameObject);
        Assert.True(Find(effect).activeSelf);
        Assert.Equal(speed, hero.GetComponent<PlayerControl>().SpeedPlayer);
        Seconds(3.1f);
        Assert.False(Find(effect).activeSelf);
        Assert.Equal(5f, hero.GetComponent<PlayerControl>().SpeedPlayer);
        // Fire burns 9 HP without slowing, poison burns 9 and cuts speed to 2.25, and ice only
        // slows; all end by 3.1 seconds.
        Assert.Equal(190f - burn, HP.currentHP);
    }
}
