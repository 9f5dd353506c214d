using System.Linq;
using UnityEngine;

/// <summary>The game scene as the host builds it, one frame in, the hero at the origin.</summary>
public abstract class SceneTest : GameTest
{
    protected readonly GameObject hero;

    protected SceneTest()
    {
        Load("Demo11");
        host.Frames(1);
        hero = GameObject.FindGameObjectWithTag("Player");
    }

    protected PlayerHP HP => hero.GetComponent<PlayerHP>();
    protected PlayerEXP Exp => hero.GetComponent<PlayerEXP>();
    protected PlayerAttack Attack => hero.GetComponent<PlayerAttack>();

    protected void Seconds(float s) => host.Seconds(s);

    protected void AtOrigin() => hero.transform.position = Vector3.zero;

    /// <summary>Stops the waves, so only the test's own mobs are in play.</summary>
    protected void StopWaves() => Game.Instance.LoseGame();

    /// <summary>A mob as Game spawns it, started; chasing (roll 0) unless told otherwise.</summary>
    protected MobsAI Mob(MobsAI.MobType type, Vector3 at, bool chase = true)
    {
        var ai = Object.Instantiate(Scenes.Mobs[type], at, Quaternion.identity).GetComponent<MobsAI>();
        host.Frames(1);
        ai.randomInt = chase ? 0 : 100;
        return ai;
    }

    protected GameObject[] Mobs(string name) => Engine.Objects.Where(g => g.tag == "Mob" && g.activeInHierarchy && g.name.StartsWith(name)).ToArray();

    /// <summary>Taps the panel at the screen point above a point of the ground.</summary>
    protected void TapGround(string panel, Vector3 at)
    {
        var camera = Camera.main.transform.position;
        host.Tap(panel, 960 + (at.x - camera.x) * 100, 540 + (at.z - camera.z) * 100);
    }
}
