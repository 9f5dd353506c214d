/*
 * Pins down game rules with waves stopped, AtOrigin applied and regeneration off: separate skill
 * cooldowns, the regen aura, missed taps, mana theft, a ward's reveal ending, and two mages'
 * attacks.
 */
using UnityEngine;
using Xunit;

/// <summary>The slips that gave wrong results (the base's last life point is in GameFlowTests).</summary>
public class MendTests : SceneTest
{
    public MendTests()
    {
        StopWaves();
        AtOrigin();
        HP.regenHP = 0;
        HP.regenMP = 0;
    }

    void Learn(params string[] upgrades)
    {
        // One skill point per listed upgrade, so a name given five times raises that upgrade five
        // times.
        Exp.pontSkill = upgrades.Length;
        host.Click("UpgradeButton");
        foreach (var u in upgrades) host.Click(u);
    }

    [Fact]
    public void EachSkillCoolsDownByItsOwnLevel()
    {
        Learn("Upgrade1", "Upgrade1", "Upgrade1", "Upgrade1", "Upgrade1", "Upgrade2", "Upgrade2");
        host.Click("Skill1Button");
        TapGround("AimPanel1", new Vector3(3, 0, 3));
        host.Click("Skill2Button");
        TapGround("AimPanel2", new Vector3(0, 0, 5));
        Seconds(1.05f);
        // About a second after casting, skill 1 at level five shows 5 and skill 2 at level two
        // shows 8.
        Assert.Equal("5", Text("CooldownText1"));
        Assert.Equal("8", Text("CooldownText2"));
        Seconds(7.2f);
        Assert.True(Find("Cooldown2").activeSelf);
        Seconds(1);
        // Skill 2's cooldown ends between 8.25 and 9.25 seconds after the cast.
        Assert.False(Find("Cooldown2").activeSelf);
    }

    [Fact]
    public void TheRegenAuraPutsBackOneLevelUpsManaRegen()
    {
        PlayerPrefs.SetInt("AuraRegen", 1);
        host.Click("AuraOpen");
        host.Click("Aura4");
        Exp.AddEXPeriance(100);
        Seconds(15.1f);
        // Mana regen started at 0, so once the aura's time is over, the 0.3 left can only come
        // from the experience gained.
        Assert.Equal(0.3f, HP.regenMP, 4);
    }

    [Fact]
    public void MissedTapsKeepTheWardChargeAndSkillTwosCooldown()
    {
        Learn("Upgrade2");
        host.Click("Skill2Button");
        host.Tap("AimPanel2", 30000, 540);
        // A tap far off the screen spends no mana, and the skill opens its aim panel again at
        // once.
        Assert.Equal(100f, HP.currentMP);
        host.Click("Skill2Button");
        Assert.True(Find("AimPanel2").activeSelf);

        PlayerPrefs.SetInt("Ward", 1);
        host.Click("WardButton");
        host.Tap("WardPanel", 30000, 540);
        Assert.Equal(1, PlayerPrefs.GetInt("Ward"));
        Assert.True(Find("WardPanel").activeSelf);
    }

    [Fact]
    public void StealingTheLastManaKillsThePlayer()
    {
        HP.currentMP = 5;
        HP.MPSteal();
        Assert.True(HP.isDead);
        Assert.True(Find("YouLose").activeSelf);
    }

    [Fact]
    public void AnEndingWardHidesEveryLiveInvisibleMob()
    {
        var first = Mob(MobsAI.MobType.MobInviz, new Vector3(3, 0, 3));
        var second = Mob(MobsAI.MobType.MobInviz, new Vector3(4, 0, 4));
        first.enabled = second.enabled = false;
        PlayerPrefs.SetInt("Ward", 1);
        host.Click("WardButton");
        TapGround("WardPanel", new Vector3(4, 0, 4));
        host.Frames(1);
        Object.Destroy(first.gameObject);
        // The first mob is destroyed while the ward is up; at the ward's end the second is still
        // hidden again.
        Assert.Equal("Revealed", second.skinnedRenderer[0].material.name);
        Seconds(30);
        Assert.Equal("Invisible", second.skinnedRenderer[0].material.name);
    }

    [Fact]
    public void ThePoisonMageShootsAndTheSkeletonMageStrikes()
    {
        var poison = Mob(MobsAI.MobType.TrollOtravlMage, new Vector3(0, 0, 8));
        Assert.Equal(2, poison.i_mobtype);
        Seconds(3);
        Assert.True(poison.transform.position.z < 6);
        Assert.True(Find("PoisonEffect").activeSelf);
        Assert.True(HP.currentHP < 200);
        Object.Destroy(poison.gameObject);
        // 3.5 seconds outlasts the poison, which ends by 3.1 in PlayerTests, so the exact 10-point
        // drop below is the skeleton mage's alone.
        Seconds(3.5f);

        float hp = HP.currentHP;
        var mage = Mob(MobsAI.MobType.SkeletonMage, new Vector3(0, 0, -6));
        Assert.Equal(1, mage.i_mobtype);
        Seconds(2.5f);
        Assert.True(mage.GetComponent<Animator>().GetBool("attackBow"));
        Assert.Equal(hp - 10, HP.currentHP);
    }
}
