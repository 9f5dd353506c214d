/*
 * Checks the move stick's reported position, distance and direction during drags and after
 * release. Also checks that arrows placed straight on a body skip their owner, hurt anyone else
 * including the target, and are gone within 180 frames.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules of the game's own stick and arrow.</summary>
public class EngineRuleTests : SceneTest
{
    [Fact]
    public void TheStickGivesDirectionAndDistanceWithinItsRadius()
    {
        var stick = Find<Joystick>("MoveStick");
        host.Drag("MoveStick", 260, 280);
        Assert.Equal(new Vector2(260, 280).x, stick.currpos.x);
        Assert.Equal(1f, stick.dist, 3);
        // joydelta (0.6, 0, 0.8) has length 1, and the drag's screen y turns up in its z.
        Assert.True(stick.joydelta == new Vector3(0.6f, 0, 0.8f));

        host.Drag("MoveStick", 500, 600);
        // Dragged farther along the same line, dist passes 1 while joydelta stays the same unit
        // vector.
        Assert.Equal(1.5f, stick.dist, 3);
        Assert.True(stick.joydelta == new Vector3(0.6f, 0, 0.8f));

        host.Release("MoveStick");
        Assert.Equal(0f, stick.currpos.x);
        Assert.Equal(0f, stick.dist);
        Assert.True(stick.joydelta == Vector3.zero);
        Assert.True(stick.LastDelta == new Vector3(0.6f, 0, 0.8f));
    }

    ArrowScript Arrow(GameObject owner, Vector3 at, int damage)
    {
        var arrow = Object.Instantiate(Attack.Strela, at, Quaternion.identity).GetComponent<ArrowScript>();
        arrow.ConfigureArrow(damage, owner);
        return arrow;
    }

    [Fact]
    public void AnArrowSparesItsOwnerAndHurtsWhatItMeets()
    {
        StopWaves();
        AtOrigin();
        var mage = Mob(MobsAI.MobType.TrollIceMage, new Vector3(10, 0, 10));
        mage.enabled = false;
        var mob = mage.GetComponent<MobHP>();
        HP.regenHP = 0;

        // Each arrow starts on its own owner, so after two frames neither has done harm nor been
        // removed.
        var own = Arrow(hero, new Vector3(0, 1, 0), 20);
        var mobs = Arrow(mage.gameObject, new Vector3(10, 1, 10), 20);
        host.Frames(2);
        Assert.Equal(200f, HP.currentHP);
        Assert.Equal(100f, mob.currentHP);
        Assert.True(own != null && mobs != null);

        Arrow(hero, new Vector3(10, 1, 10), 20);
        Arrow(mage.gameObject, new Vector3(0, 1, 0), 15);
        host.Frames(2);
        Assert.Equal(80f, mob.currentHP);
        Assert.Equal(185f, HP.currentHP);

        var target = Find<ManagerHP>("Target");
        Arrow(mage.gameObject, target.transform.position + Vector3.up, 30);
        host.Frames(2);
        Assert.Equal(70f, target.currentHP);

        // Destroyed arrows compare equal to null as Unity objects do, so both unused arrows were
        // removed by now.
        host.Frames(180);
        Assert.True(own == null && mobs == null);
    }
}
