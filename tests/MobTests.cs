/*
 * Drives single mobs near the hero with waves stopped and regeneration off. It checks where melee
 * mobs head and when their blows land, each melee kind's extra effect, ranged fire blocked by a
 * collider, the boss's wind-up, charge and stun, a dead mob's removal, and camera-facing popups.
 * UntilBlow lines a test up with the restart of a mob's attack timer, and damage checks then wait
 * half a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Melee, ranged and boss mobs, their death, and what faces the camera.</summary>
public class MobTests : SceneTest
{
    public MobTests()
    {
        StopWaves();
        AtOrigin();
        HP.regenHP = 0;
        HP.regenMP = 0;
    }

    /// <summary>Runs frames until the mob starts a blow (its attack timer starts again).</summary>
    void UntilBlow(MobsAI mob)
    {
        // At most 600 frames: the timer is read before each frame, and a smaller value after it
        // means it started again, so the method returns just after the frame where the blow began.
        for (int i = 0; i < 600; i++)
        {
            float timer = mob.timer;
            host.Frames(1);
            if (mob.timer < timer) return;
        }
        Assert.Fail("no blow");
    }

    [Fact]
    public void AMeleeMobChasesOnItsRollAndHitsOnlyInReach()
    {
        var walker = Mob(MobsAI.MobType.SkeletonMelle, new Vector3(4, 0, 4), chase: false);
        var mob = Mob(MobsAI.MobType.SkeletonMelle, new Vector3(0, 0, 6));
        host.Frames(1);
        Assert.True(walker.GetComponent<NavMeshAgent>().destination == Find("Tron").transform.position);

        UntilBlow(mob);
        Assert.InRange(Vector3.Distance(mob.transform.position, hero.transform.position), 2.9f, 3.1f);
        Assert.Equal(200f, HP.currentHP);
        Seconds(0.5f);
        // The blow starts about 3 units from the hero, and its 10 damage lands within half a
        // second.
        Assert.Equal(190f, HP.currentHP);

        UntilBlow(mob);
        hero.transform.position = new Vector3(0, 0, -6);
        Seconds(0.5f);
        // With the hero moved 6 units behind the origin during the swing, the blow does no damage.
        Assert.Equal(190f, HP.currentHP);

        // The hero dies: the mob goes back to the base, as do mobs spawned while the dead hero is
        // still shown and after it is gone.
        HP.TakeDamage(200, mob.gameObject);
        var late = Mob(MobsAI.MobType.SkeletonMelle, new Vector3(0, 0, 6));
        Seconds(2.1f);
        var last = Mob(MobsAI.MobType.SkeletonRange, new Vector3(0, 0, 6));
        host.Frames(1);
        foreach (var m in new[] { mob, late, last })
            Assert.True(m.GetComponent<NavMeshAgent>().destination == Find("Tron").transform.position);
    }

    [Fact]
    public void MeleeKindsAddTheirOwnBlow()
    {
        var earth = Mob(MobsAI.MobType.TrollEarth, new Vector3(0, 0, 6));
        UntilBlow(earth);
        Assert.True(earth.g_Particle.activeSelf);
        Seconds(0.5f);
        Assert.False(earth.g_Particle.activeSelf);
        // The TrollEarth particle shows only briefly around the blow, and the hit is the plain 10.
        Assert.Equal(190f, HP.currentHP);
        Object.Destroy(earth.gameObject);

        var leech = Mob(MobsAI.MobType.MobLifestealerHP, new Vector3(0, 0, 6));
        leech.GetComponent<MobHP>().currentHP = 50;
        UntilBlow(leech);
        Seconds(0.5f);
        // The leech heals itself by 5 with its hit, from 50 to 55.
        Assert.Equal(55f, leech.GetComponent<MobHP>().currentHP);
        Object.Destroy(leech.gameObject);

        var drain = Mob(MobsAI.MobType.MobLifestealerMP, new Vector3(0, 0, 6));
        UntilBlow(drain);
        Seconds(0.5f);
        Assert.Equal(90f, HP.currentMP);
    }

    [Fact]
    public void ARangedMobFiresOnlyWhenItsRayMeetsThePlayer()
    {
        var wall = new GameObject("Wall", typeof(BoxCollider));
        wall.transform.position = new Vector3(0, 0, 3);
        wall.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        var mage = Mob(MobsAI.MobType.TrollFireMage, new Vector3(0, 0, 8));
        Seconds(5);
        // The box between the mage at z 8 and the hero at the origin stops all fire for five
        // seconds.
        Assert.Equal(200f, HP.currentHP);

        Object.Destroy(wall);
        Seconds(2.5f);
        // With the box gone, 10 to 50 HP is lost in 2.5 seconds and the fire effect is on.
        Assert.InRange(HP.currentHP, 150f, 190f);
        Assert.True(Find("FireEffect").activeSelf);
    }

    [Fact]
    public void TheBossWindsUpAfter300DamageThenChargesAndStuns()
    {
        var boss = Mob(MobsAI.MobType.SkeletonBoos, new Vector3(0, 0, 6));
        var nav = boss.GetComponent<NavMeshAgent>();
        Seconds(2);
        boss.GetComponent<MobHP>().TakeDamageMob(300, hero);
        host.Frames(1);
        // 300 damage starts the wind-up at once: the boss stops and plays skillBoos.
        Assert.Equal(0f, nav.speed);
        Assert.True(boss.GetComponent<Animator>().GetBool("skillBoos"));
        HP.currentHP = 200;
        hero.transform.position = new Vector3(0, 0, -8);
        Seconds(2.9f);
        Assert.Equal(0f, nav.speed);
        Seconds(0.2f);
        // The wind-up lasts between 2.9 and 3.1 seconds, after which the boss charges at speed 10.
        Assert.Equal(10f, nav.speed);

        for (int i = 0; i < 240 && !HP.isStun; i++) host.Frames(1);
        // The charge takes 100 HP and stuns the hero, with PlayerControl off until the stun ends
        // within 3 seconds.
        Assert.Equal(100f, HP.currentHP);
        Assert.False(hero.GetComponent<PlayerControl>().enabled);
        Seconds(3);
        Assert.False(HP.isStun);
        Assert.True(hero.GetComponent<PlayerControl>().enabled);

        // A boss killed in its wind-up does not charge.
        boss.GetComponent<MobHP>().TakeDamageMob(300, hero);
        host.Frames(1);
        boss.GetComponent<MobHP>().TakeDamageMob(1000, hero);
        hero.transform.position = new Vector3(30, 0, 30);
        Seconds(3.1f);
        HP.currentHP = 200;
        hero.transform.position = boss.transform.position + new Vector3(0, 0, 2);
        host.Frames(1);
        Assert.Equal(200f, HP.currentHP);
        Assert.False(HP.isStun);
    }

    [Fact]
    public void ADeadMobLowersTheCounterShrinksAndGoesAfterFourSeconds()
    {
        Game.Instance.mobsCounts = 2;
        var mob = Mob(MobsAI.MobType.SkeletonMelle, new Vector3(20, 0, 20));
        var big = Mob(MobsAI.MobType.TrollEarthWithSmall, new Vector3(-20, 0, 20));
        mob.GetComponent<MobHP>().TakeDamageMob(100, hero);
        big.GetComponent<MobHP>().TakeDamageMob(100, hero);
        // After a lethal 100 to each of the two mobs, the counter has gone from 2 to 1.
        Assert.Equal(1, Game.Instance.mobsCounts);
        var capsule = mob.GetComponent<CapsuleCollider>();
        Assert.True(capsule.isTrigger);
        Assert.Equal(0f, capsule.radius);
        Assert.True(mob.GetComponent<Animator>().GetTrigger("dead"));
        Assert.False(mob.enabled || mob.GetComponent<NavMeshAgent>().enabled);

        Seconds(3.1f);
        // The dead stay past 3.1 seconds, by which three TrollSmall have appeared, and are gone by
        // 4.1.
        Assert.Equal(3, Mobs("TrollSmall").Length);
        Assert.True(mob != null);
        Seconds(1);
        Assert.True(mob == null && big == null);
    }

    [Fact]
    public void PopupsAndBarsFaceTheCameraAndMobsReadThePlayerList()
    {
        var mob = Mob(MobsAI.MobType.SkeletonMelle, new Vector3(20, 0, 20), chase: false);
        mob.GetComponent<NavMeshAgent>().enabled = false;
        Assert.DoesNotContain(hero, CordinationScript.connectedPlayers);
        Seconds(2.1f);
        // The hero joins CordinationScript.connectedPlayers within 2.1 seconds, and the mob's
        // players list then matches it.
        Assert.Equal(new[] { hero }, CordinationScript.connectedPlayers);
        Assert.Equal(new[] { hero }, mob.players);

        var camera = Camera.main.transform.position;
        var text = mob.GetComponent<RotateToCamera>().Text.transform;
        // The popup's forward equals the direction from the camera to the mob's position, within
        // 0.001.
        Assert.InRange(Vector3.Distance(text.forward, -(camera - mob.transform.position).normalized), 0, 1e-3f);
        var bar = Find("TargetBar").transform;
        Assert.InRange(Vector3.Distance(bar.forward, -(camera - bar.position).normalized), 0, 1e-3f);
    }
}
