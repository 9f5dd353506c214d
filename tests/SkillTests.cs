/*
 * Drives the hero's skill, ward and aura controls through the host's clicks, taps and drags, then
 * checks the mana, mob health, cooldown widgets, stat values and saved charges that result. Each
 * test starts with waves stopped, the hero at the origin and mana regen off, so mana and health
 * change only through the actions under test. Ward and aura charges are written straight into
 * PlayerPrefs before they are used.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Skill upgrades, the three skills, the ward and the auras.</summary>
public class SkillTests : SceneTest
{
    public SkillTests()
    {
        StopWaves();
        AtOrigin();
        // With mana regen at zero, a mana reading such as 80 after skill one stays exact however
        // long the test waits.
        HP.regenMP = 0;
    }

    bool Enabled(string button) => Find<Button>(button).enabled;

    /// <summary>
    /// Spawns a mob and disables its AI so it stands where it was placed; the test reads its MobHP
    /// to see the damage taken.
    /// </summary>
    MobHP Target(MobsAI.MobType type, Vector3 at)
    {
        var mob = Mob(type, at);
        mob.enabled = false;
        return mob.GetComponent<MobHP>();
    }

    [Fact]
    public void UpgradesRaiseSkillsToTheirCapsAndEnableLearnedButtons()
    {
        // The first point goes to skill three, which the starting hero level cannot take: its
        // level stays 0, yet the panel still closes.
        host.Click("UpgradeButton");
        Assert.True(Find("Upgrade1").activeSelf && Find("Upgrade3").activeSelf);
        host.Click("Upgrade3");
        Assert.Equal(0, Exp.levelSkill[2]);
        Assert.False(Find("Upgrade1").activeSelf);

        host.Click("UpgradeButton");
        host.Click("Upgrade1");
        Assert.Equal(1, Exp.levelSkill[0]);
        Assert.Equal("0", Text("Points"));
        Assert.False(Find("Upgrade1").activeSelf);
        Assert.True(Enabled("Skill1Button"));
        Assert.False(Enabled("Skill2Button"));

        // With two points and skill two already at 6, the upgrade changes neither value, so 6 is
        // its cap and no point is spent at the cap.
        Exp.pontSkill = 2;
        Exp.levelSkill[1] = 6;
        host.Click("UpgradeButton");
        host.Click("Upgrade2");
        Assert.Equal(6, Exp.levelSkill[1]);
        Assert.Equal(2, Exp.pontSkill);
        Assert.True(Enabled("Skill1Button"));

        // Skill three is gated by hero level: at level 4 it reaches rank 1 and a second click
        // leaves it there, and at level 8 it reaches rank 2.
        Exp.herolevel = 4;
        host.Click("UpgradeButton");
        host.Click("Upgrade3");
        Assert.Equal(1, Exp.levelSkill[2]);
        host.Click("Upgrade3");
        Assert.Equal(1, Exp.levelSkill[2]);
        Exp.herolevel = 8;
        host.Click("UpgradeButton");
        host.Click("Upgrade3");
        Assert.Equal(2, Exp.levelSkill[2]);
        Assert.False(Find("Upgrade3").activeSelf);
        Assert.True(Enabled("Skill1Button") && Enabled("Skill3Button") && !Enabled("Skill2Button"));
    }

    [Fact]
    public void SkillOneTakesManaStartsTheCooldownAndHurtsTheAreaEachSecond()
    {
        // Two mobs sit inside the area tapped at (3,0,3) and one stands nine units away outside
        // it; one inside mob is destroyed mid-effect to check that the ticks carry on.
        var gone = Target(MobsAI.MobType.SkeletonMelle, new Vector3(4, 0, 3));
        var mob = Target(MobsAI.MobType.SkeletonMelle, new Vector3(3, 0, 3));
        var far = Target(MobsAI.MobType.SkeletonMelle, new Vector3(12, 0, 3));
        host.Click("UpgradeButton");
        host.Click("Upgrade1");
        host.Click("Skill1Button");
        Assert.True(Find("AimPanel1").activeSelf);
        Assert.False(Find("SkillPanel1").activeSelf);
        TapGround("AimPanel1", new Vector3(3, 0, 3));
        Assert.False(Find("AimPanel1").activeSelf);
        Assert.True(Find("SkillPanel1").activeSelf);
        Assert.Equal(80f, HP.currentMP);
        Assert.True(Find("Cooldown1").activeSelf);

        // After 1.05 s the text reads 7 and the fill 7/8, matching an eight-second cooldown, and
        // the mob has taken one 30-point tick, from 100 to 70.
        Seconds(1.05f);
        Assert.Equal("7", Text("CooldownText1"));
        Assert.Equal(7f / 8, Find<Image>("Cooldown1").fillAmount, 3);
        Assert.Equal(70f, mob.currentHP);
        Object.Destroy(gone.gameObject);
        // Two more seconds bring two more ticks, from 70 to 10, while the far mob keeps full
        // health.
        Seconds(2);
        Assert.Equal("5", Text("CooldownText1"));
        Assert.Equal(10f, mob.currentHP);
        Assert.Equal(100f, far.currentHP);

        // During the cooldown the button opens no aim panel; by 8.15 s in total the cooldown is
        // over and the button opens it again.
        host.Click("Skill1Button");
        Assert.False(Find("AimPanel1").activeSelf);
        Seconds(5.1f);
        Assert.False(Find("Cooldown1").activeSelf);
        host.Click("Skill1Button");
        Assert.True(Find("AimPanel1").activeSelf);
    }

    [Fact]
    public void SkillTwoTurnsTheHeroAndShootsAfterASecond()
    {
        // The mob lies straight along -x, so tapping it should turn the hero to face (-1,0,0).
        var mob = Target(MobsAI.MobType.SkeletonMelle, new Vector3(-6, 0, 0));
        host.Click("UpgradeButton");
        host.Click("Upgrade2");
        host.Click("Skill2Button");
        TapGround("AimPanel2", new Vector3(-6, 0, 0));
        Assert.True(hero.transform.forward == new Vector3(-1, 0, 0));
        Assert.Equal(70f, HP.currentMP);
        Assert.False(hero.GetComponent<PlayerControl>().enabled);
        // The shot lands between 0.9 s and 1.4 s and takes 60 health, and the hero's movement
        // control stays off until then.
        Seconds(0.9f);
        Assert.Equal(100f, mob.currentHP);
        Seconds(0.5f);
        Assert.Equal(40f, mob.currentHP);
        Assert.True(hero.GetComponent<PlayerControl>().enabled);
    }

    [Fact]
    public void TheUltAddsItsDamageToArrowsAndSkillThreeCasts()
    {
        var mob = Target(MobsAI.MobType.SkeletonMelle, new Vector3(0, 0, 6));
        Exp.herolevel = 4;
        host.Click("UpgradeButton");
        host.Click("Upgrade3");
        // Dragging the aim stick fires arrows at the mob six units ahead; with skill three
        // learned, 0.9 s of arrows take it from 100 to 70.
        host.Drag("AimStick", 1720, 350);
        Seconds(0.9f);
        host.Release("AimStick");
        Assert.Equal(70f, mob.currentHP);

        host.Click("Skill3Button");
        Assert.True(Find("AimPanel3").activeSelf);
        // Tapping the screen center aims at the ground under the camera; the cast lowers mana to
        // 50 and spawns the Ult object.
        host.Tap("AimPanel3", 960, 540);
        Assert.Equal(50f, HP.currentMP);
        Assert.Contains(Engine.Objects, g => g.name == "Ult(Clone)");
        Assert.False(Find("AimPanel3").activeSelf);
        Assert.True(Find("SkillPanel3").activeSelf && Find("UpgradeButton").activeSelf);
    }

    [Fact]
    public void AWardFromABoughtChargeShowsInvisibleMobsInsideIt()
    {
        // With no ward charge saved, the button opens nothing.
        host.Click("WardButton");
        Assert.False(Find("WardPanel").activeSelf);
        PlayerPrefs.SetInt("Ward", 1);
        var mob = Mob(MobsAI.MobType.MobInviz, new Vector3(3, 0, 3));
        mob.enabled = false;
        host.Click("WardButton");
        // The ward goes down about a unit from the invisible mob; one frame later the charge is
        // spent and both of the mob's renderers show revealed materials.
        TapGround("WardPanel", new Vector3(4, 0, 4));
        host.Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Ward"));
        Assert.False(Find("WardPanel").activeSelf);
        Assert.Equal("Revealed", mob.skinnedRenderer[0].material.name);
        Assert.Equal("RevealedSword", mob.skinnedRenderer[1].material.name);

        // Moving the mob far off hides it and moving it back reveals it again, so visibility
        // follows the ward's range frame by frame; after 30 s the ward is gone and the mob is
        // hidden.
        mob.transform.position = new Vector3(20, 0, 20);
        host.Frames(1);
        Assert.Equal("Invisible", mob.skinnedRenderer[0].material.name);
        mob.transform.position = new Vector3(3, 0, 3);
        host.Frames(1);
        Assert.Equal("Revealed", mob.skinnedRenderer[0].material.name);
        Seconds(30);
        Assert.Equal("Invisible", mob.skinnedRenderer[0].material.name);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "Ward(Clone)");
    }

    [Theory]
    [InlineData(1, "AuraSpeedAttack")]
    [InlineData(2, "AuraDamage")]
    [InlineData(3, "AuraSpeedMove")]
    [InlineData(4, "AuraRegen")]
    public void AnAuraSpendsAChargeForAFifteenSecondBoost(int aura, string charge)
    {
        // Maps the aura number to the stat it boosts: 1 attack speed, 2 damage, 3 move speed, 4
        // health regen.
        float Value() => aura == 1 ? Attack.a_speed : aura == 2 ? Attack._Damage : aura == 3 ? hero.GetComponent<PlayerControl>().SpeedPlayer : HP.regenHP;
        float before = Value();
        host.Click("AuraOpen");
        Assert.True(Find("AuraPanel").activeSelf && Find("AuraClose").activeSelf && !Find("AuraOpen").activeSelf);
        host.Click("Aura" + aura);
        // Without a saved charge, the aura leaves the stat unchanged.
        Assert.Equal(before, Value());

        PlayerPrefs.SetInt(charge, 1);
        host.Click("Aura" + aura);
        Assert.Equal(0, PlayerPrefs.GetInt(charge));
        Assert.True(Value() > before);
        // The boost still holds at 14.9 s and is gone by 15.1 s, when the stat is back at exactly
        // its old value.
        Seconds(14.9f);
        Assert.True(Value() > before);
        Seconds(0.2f);
        Assert.Equal(before, Value());

        host.Click("AuraClose");
        Assert.False(Find("AuraPanel").activeSelf);
        Assert.True(Find("AuraOpen").activeSelf);
    }
}
