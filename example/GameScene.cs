/*
 * Builds, once, the prefabs that Demo11 and the Player prefab depend on: the arrow, one mob per
 * MobsAI.MobType, three skills, the ward and the player. It also builds the Demo11 level itself.
 * BuildPrefabs sets the shared static fields in a fixed order: the arrow before the mobs, then the
 * skills and ward before the player, because later builders read what earlier ones stored.
 * Engine.Prefab takes each built tree out of the scene, so the game sees these objects only
 * through Instantiate copies. Demo11 then looks up prefabs in Mobs and wires scene objects to the
 * game's scripts, using the Obj, Panel, Label, Btn and Tap helpers of the other half of this
 * partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The game scene "Demo11" and the prefabs it uses, as the project's files would hold them.</summary>
public static partial class Scenes
{
    /// <summary>
    /// Set by BuildPrefabs and read later by Mob, Player and Demo11. If arrow is not built before
    /// the mob loop, every ranged mob gets a null Strela.
    /// </summary>
    static GameObject arrow, player, ward, trollSmall;
    static GameObject[] skills;
    /// <summary>One mob prefab for each MobsAI.MobType.</summary>
    public static Dictionary<MobsAI.MobType, GameObject> Mobs = new Dictionary<MobsAI.MobType, GameObject>();

    /// <summary>
    /// Types in this table get a PlayerAttack that fires arrows and an attack radius of 10 instead
    /// of 4.5. Every other type fights in melee.
    /// </summary>
    static readonly MobsAI.MobType[] Ranged = { MobsAI.MobType.SkeletonRange, MobsAI.MobType.TrollEarthMage, MobsAI.MobType.TrollFireMage, MobsAI.MobType.TrollIceMage, MobsAI.MobType.TrollOtravlMage };

    static void BuildPrefabs()
    {
        // Ranged mobs and the hero both receive this object as Strela. Its 0.3 trigger sphere is
        // what lets ArrowScript's OnTriggerEnter choose between a mob, the player or a ManagerHP
        // bar.
        arrow = Engine.Prefab(Obj("Arrow", null, typeof(ArrowScript), typeof(SphereCollider), typeof(Rigidbody)));
        var sphere = arrow.GetComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 0.3f;

        // Refills the dictionary with one entry per enum value. Any Mobs[type] lookup with a
        // defined MobType therefore finds a prefab, and a rebuild replaces the old prefabs instead
        // of mixing old and new.
        Mobs.Clear();
        foreach (MobsAI.MobType type in Enum.GetValues(typeof(MobsAI.MobType))) Mobs[type] = Engine.Prefab(Mob(type));
        // Runs after the loop, so the TrollSmall prefab already exists when it is stored as the
        // small mob that TrollEarthWithSmall's MobsAI creates.
        trollSmall = Mobs[MobsAI.MobType.TrollSmall];
        Mobs[MobsAI.MobType.TrollEarthWithSmall].GetComponent<MobsAI>().EarthSmallMobs = trollSmall;

        // The array order is significant: index i is paired with the i-th Skillobject and the i-th
        // Skillfunction in Player. ArrowRain's 6x4x6 trigger box is centred 6 units below the
        // skill's origin. Ult passes a zero size, so Skill gives it no collider at all.
        skills = new[]
        {
            Skill("ArrowRain", SkillDamage.SkillType.area, 3.5f, new Vector3(6, 4, 6), new Vector3(0, -6, 0)),
            Skill("PowerShot", SkillDamage.SkillType.PowerShot, 2f, new Vector3(1, 2, 1), Vector3.zero),
            Skill("Ult", SkillDamage.SkillType.ult, 2f, Vector3.zero, Vector3.zero),
        };
        // The prefab's SkillObjectCol points at its own root. When the prefab is instantiated,
        // Engine.Copy maps references inside the copied tree to the copies, so each copy's
        // ObjectCol points at that copy and not at the prefab.
        skills[0].AddComponent<SkillObjectCol>().ObjectCol = skills[0];
        skills[1].AddComponent<Rigidbody>();
        // The ward is kept apart from skills. It goes only to PlayerEXP.Wardss, and its
        // deactivateAfterTime of 30 is far longer than the skills' 2 to 3.5.
        ward = Skill("Ward", SkillDamage.SkillType.ward, 30f, new Vector3(8, 4, 8), new Vector3(0, 2, 0));

        // Built last because Player reads arrow, skills and ward. Storing it under "Player" lets
        // Resources.Load("Player") return this prefab.
        player = Engine.Prefab(Player());
        Engine.Resources["Player"] = player;
    }

    /// <summary>
    /// Makes a skill prefab around a SkillDamage, setting its type and lifetime. A trigger
    /// BoxCollider is added only when size is non-zero: for example, Ward gets an 8x4x8 box centred
    /// 2 up, while Ult gets none.
    /// </summary>
    static GameObject Skill(string name, SkillDamage.SkillType type, float time, Vector3 size, Vector3 center)
    {
        var g = Engine.Prefab(Obj(name, null, typeof(SkillDamage)));
        var skill = g.GetComponent<SkillDamage>();
        skill.skilltype = type;
        skill.deactivateAfterTime = time;
        if (size != Vector3.zero)
        {
            var box = g.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = size;
            box.center = center;
        }
        return g;
    }

    /// <summary>
    /// Adds a component, applies set to it and returns it. This lets a component be created,
    /// configured and stored in one expression, as with control.joystick1.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set) where T : Component
    {
        var c = g.AddComponent<T>();
        set(c);
        return c;
    }

    // ------------------------------------------------------------------ mobs

    static GameObject Mob(MobsAI.MobType type)
    {
        // The "Mob" tag is what ArrowScript checks before a player's arrow damages the object, and
        // what Host.Show uses to list it as a mob.
        var g = Obj(type.ToString());
        g.tag = "Mob";
        Add<CapsuleCollider>(g, c => c.center = new Vector3(0, 1, 0));
        Add<NavMeshAgent>(g, n => n.speed = 2);
        g.AddComponent<Animator>();
        // Only SkeletonBoos counts as the boss, and the name is used exactly as the enum spells
        // it.
        bool ranged = Ranged.Contains(type), boss = type == MobsAI.MobType.SkeletonBoos;
        if (ranged)
        {
            // Ranged mobs reuse the hero's PlayerAttack in Mob mode. They shoot the arrow prefab
            // from a ShootSpot child placed 1 up and 1 ahead, firing more slowly and more often
            // than the hero (startspeed 15 against 20, readytofiree 0.3 against 0.5).
            Add<PlayerAttack>(g, a =>
            {
                a.attacktype = PlayerAttack.AttackType.Mob;
                a.Strela = arrow;
                a.ShootSpoot = Obj("ShootSpot", g, new Vector3(0, 1, 1));
                a.readytofiree = 0.3f;
                a.startspeed = 15;
            });
        }
        // The MobsAI is kept in ai so the type-specific steps below can set particles and
        // materials on it.
        var ai = Add<MobsAI>(g, m =>
        {
            m.mobtype = type;
            m.radius = 8;
            m.speed = 5;
            m.damageToTron = 10;
            m._damage = 10;
            m.timerWithAttack = 1.5f;
            m.invokerTimeAttack = 0.5f;
            m.radius_Attack = ranged ? 10 : 4.5f;
        });
        // The popup is a child 2.5 above the mob with a Text child. MobHP writes into that text,
        // and RotateToCamera is given both the popup and its text.
        var popup = Obj("Popup", g, new Vector3(0, 2.5f, 0), typeof(Animator));
        var popupText = Obj("PopupText", popup, typeof(Text));
        Add<MobHP>(g, h =>
        {
            // Gives the boss 1000 HP and every other type 100. The wave table in Demo11 sets its
            // own maxhp per wave.
            h.maxHP = boss ? 1000 : 100;
            h.EXPiriance = 40;
            h.t_TextRotateToCamera = popupText.GetComponent<Text>();
        });
        Add<RotateToCamera>(g, r =>
        {
            r.Canvas = popup;
            r.Text = popupText;
        });
        // Only TrollEarth gets an earth particle child, and it starts inactive.
        if (type == MobsAI.MobType.TrollEarth)
        {
            ai.g_Particle = Obj("EarthParticle", g, typeof(ParticleSystem));
            ai.g_Particle.SetActive(false);
        }
        // MobInviz gets two child renderers, Body and then Sword, in that order in
        // skinnedRenderer. Both start on the standard materials, and the "Revealed" pair is held
        // in newMaterial and newMaterialSword.
        if (type == MobsAI.MobType.MobInviz)
        {
            ai.MaterialStandart = new Material("Invisible");
            ai.MaterailSwordStandart = new Material("InvisibleSword");
            ai.newMaterial = new Material("Revealed");
            ai.newMaterialSword = new Material("RevealedSword");
            ai.skinnedRenderer = new[] { Add<Renderer>(Obj("Body", g), r => r.material = ai.MaterialStandart), Add<Renderer>(Obj("Sword", g), r => r.material = ai.MaterailSwordStandart) };
        }
        // The boss gets a disabled 1x0.5x1 box and a trigger sphere of radius 3 centred 1 up,
        // added alongside its capsule.
        if (boss)
        {
            Add<BoxCollider>(g, b => { b.enabled = false; b.size = new Vector3(1, 0.5f, 1); });
            Add<SphereCollider>(g, s => { s.isTrigger = true; s.radius = 3f; s.center = new Vector3(0, 1, 0); });
        }
        return g;
    }

    // ------------------------------------------------------------------ player

    /// <summary>The hero, its camera and its HUD stand side by side under the prefab's root.</summary>
    static GameObject Player()
    {
        // Because the camera and HUD are siblings of Hero rather than its children, moving the
        // hero's transform does not carry them along.
        var root = Obj("Player");
        var g = Obj("Hero", root);
        // ArrowScript uses the "Player" tag both to tell the hero's arrows from a mob's and to let
        // mob arrows hurt the hero.
        g.tag = "Player";
        var cc = Add<CharacterController>(g, c => c.center = new Vector3(0, 1, 0));
        Add<CapsuleCollider>(g, c => c.center = new Vector3(0, 1, 0));
        var anim = g.AddComponent<Animator>();
        anim.AddClipEvent("attack1", "SpeedAttack", 0.5f, "AttackBow");
        var audio = g.AddComponent<AudioSource>();
        // One array is handed to PlayerHP, PlayerAttack and PlayerEXP. When the prefab is copied,
        // Engine.Copy records each copied array by reference, so the three copies still share one
        // new array.
        var clips = new[] { new AudioClip { name = "Shot" }, new AudioClip { name = "Skill1" }, new AudioClip { name = "Skill2" } };
        var hp = g.AddComponent<PlayerHP>();
        var exp = g.AddComponent<PlayerEXP>();
        var attack = g.AddComponent<PlayerAttack>();
        var control = g.AddComponent<PlayerControl>();

        // The camera's offset of 12 up and 6 back matches control.hegthY and hegthZ below.
        var camera = Obj("PlayerCamera", root, new Vector3(0, 12, -6), typeof(Camera));
        camera.tag = "MainCamera";
        var hud = Panel("HUD", root);

        hp.maxHP = 200;
        hp.maxMP = 100;
        hp.regenHP = 1;
        hp.regenMP = 1;
        hp.clips = clips;
        // The fire, ice and poison effects are children of the hero and start hidden.
        hp.p_Fire = Inactive(Obj("FireEffect", g));
        hp.p_Zamedlenie = Inactive(Obj("IceEffect", g));
        hp.p_Otravleniel = Inactive(Obj("PoisonEffect", g));
        // The HP and MP bars run from 0 to 1, while the EXP bar below runs to 100. Each fill panel
        // is a child of its slider.
        hp.HPslider = Bar("HP", hud, 1);
        hp.HPtext = Label("HPText", hud);
        hp.HPsliderafill = Panel("HPFill", hp.HPslider.gameObject);
        hp.MPslider = Bar("MP", hud, 1);
        hp.MPtext = Label("MPText", hud);
        hp.MPsliderfill = Panel("MPFill", hp.MPslider.gameObject);

        attack.attacktype = PlayerAttack.AttackType.Player;
        attack.Strela = arrow;
        attack.ShootSpoot = Obj("ShootSpot", g, new Vector3(0, 1, 1));
        attack.readytofiree = 0.5f;
        attack.a_speed = 1;
        attack.startspeed = 20;
        attack._Damage = 20;
        attack.playerAudio = audio;
        attack.clips = clips;

        // Both sticks have a radius of 150, and each Joystick measures the pointer from its own
        // position. For example, a pointer 150 px to the right of MoveStick gives an offset of
        // (150,0), dist 1.5 and joydelta (1,0,0). A pointer 300 px right is clamped to the same
        // values.
        control.joystick1 = Add<Joystick>(Panel("MoveStick", hud, true, 200, 200), j => j.radius = 150);
        control.joystick2 = Add<Joystick>(Panel("AimStick", hud, true, 1720, 200), j => j.radius = 150);
        control.player = cc;
        control.Camera = camera;
        control.Canvas = hud;
        control.anim = anim;
        control.SpeedPlayer = 5;
        control.Gravity = 0.01f;
        control.hegthY = 12;
        control.hegthZ = 6;
        control.SpeedCamera = 6;
        // The aim marker sits 3 units ahead of the hero and starts hidden.
        control.PricelPlayer = Inactive(Obj("AimMarker", g, new Vector3(0, 0, 3)));

        exp.herotype = PlayerEXP.HeroType.Ranger;
        exp.lvlUPparticle = Obj("LevelUpParticle", g, typeof(ParticleSystem));
        exp.clips = clips;
        exp.cam = camera.GetComponent<Camera>();
        exp.expToNextLevel = 100;
        exp.expnextLevelMultipler = 50;
        // One level per skill, and all three start at 0.
        exp.levelSkill = new int[3];
        exp._skillobject = new[]
        {
            new Skillobject { objectSkill = skills[0], objectRotation = Vector3.zero },
            new Skillobject { objectSkill = skills[1] },
            new Skillobject { objectSkill = skills[2] },
        };
        // These rows pair with skills 0, 1 and 2. Within a row the three arrays have the same
        // length: 7, 7 and then 5 for the Ult row. Each damage table starts with a 0 entry.
        exp._skillfunction = new[]
        {
            new Skillfunction { _skillDamage = new[] { 0, 30, 40, 50, 60, 70, 80 }, Cdskill = new float[] { 8, 8, 7, 7, 6, 6, 5 }, ManaOnSkill = new float[] { 20, 20, 22, 24, 26, 28, 30 } },
            new Skillfunction { _skillDamage = new[] { 0, 60, 80, 100, 120, 140, 160 }, Cdskill = new float[] { 10, 10, 9, 9, 8, 8, 7 }, ManaOnSkill = new float[] { 30, 30, 32, 34, 36, 38, 40 } },
            new Skillfunction { _skillDamage = new[] { 0, 10, 20, 30, 40 }, Cdskill = new float[] { 20, 20, 18, 16, 14 }, ManaOnSkill = new float[] { 50, 50, 55, 60, 65 } },
        };
        exp.EXPslider = Bar("EXP", hud, 100);
        exp.EXPslidera = exp.EXPslider.gameObject;
        exp.herolevelText = Label("Level", hud);
        exp.textPointSkill = Label("Points", hud);
        exp.Wardss = ward;

        // For skill n, each pass makes SkillPanel n, a button calling PlayerEXP's Skill n Button
        // method, and a Locked n overlay on the panel.
        var skillPanels = new GameObject[3];
        var skillButtons = new GameObject[3];
        var locked = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            skillPanels[i] = Panel("SkillPanel" + (i + 1), hud);
            skillButtons[i] = Btn("Skill" + (i + 1) + "Button", skillPanels[i], exp, "Skill" + (i + 1) + "Button").gameObject;
            locked[i] = Panel("Locked" + (i + 1), skillPanels[i]);
        }
        exp.PlayerSkillsPanel = skillPanels;
        exp.SkillButtonPanel = skillButtons;
        exp.SkillToReadyCanvas = locked;
        // Cooldown overlays exist only for the first two skills (i < 2). Each is hidden, carries
        // an Image and holds a cooldown text.
        exp._skillToReady = new GameObject[2];
        exp._skillTextToReady = new Text[2];
        for (int i = 0; i < 2; i++)
        {
            exp._skillToReady[i] = Inactive(Panel("Cooldown" + (i + 1), skillPanels[i]));
            exp._skillToReady[i].AddComponent<Image>();
            exp._skillTextToReady[i] = Label("CooldownText" + (i + 1), exp._skillToReady[i]);
        }
        // Index 0 is the always-visible button that opens the upgrade menu. Indices 1 to 3 are the
        // per-skill upgrade buttons, which start hidden.
        exp.UpdateMenu = new[]
        {
            Btn("UpgradeButton", hud, exp, "UpdateMenuSkills").gameObject,
            Inactive(Btn("Upgrade1", hud, exp, "UpdateSkill1").gameObject),
            Inactive(Btn("Upgrade2", hud, exp, "UpdateSkill2").gameObject),
            Inactive(Btn("Upgrade3", hud, exp, "UpdateSkill3").gameObject),
        };
        Btn("WardButton", hud, exp, "WardButton");

        // The order fixes the indices used below: 0 AimPanel1, 1 AimPanel2, 2 AimPanel3, 3
        // WardPanel. All four start inactive.
        exp.WordPanel = new[] { "AimPanel1", "AimPanel2", "AimPanel3", "WardPanel" }.Select(n => Panel(n, hud, false)).ToArray();
        Tap(exp.WordPanel[0], exp, "InstSkill1");
        Tap(exp.WordPanel[1], exp, "InstSkill2");
        Tap(exp.WordPanel[3], exp, "Ward");
        // All of AimPanel3's listeners go on the same PointerClick entry in the order added. A tap
        // therefore calls Skill3, hides the panel, and then shows UpgradeButton and the three
        // skill panels again.
        Tap(exp.WordPanel[2], exp, "Skill3");
        Tap(exp.WordPanel[2], exp.WordPanel[2], "SetActive", false);
        // Prepend puts UpgradeButton first, so it is re-shown before the skill panels.
        foreach (var back in skillPanels.Prepend(exp.UpdateMenu[0])) Tap(exp.WordPanel[2], back, "SetActive", true);

        exp.OpenPanel = Btn("AuraOpen", hud, exp, "UIOpenPanel").gameObject;
        exp.ClosePanel = Inactive(Btn("AuraClose", hud, exp, "UIClosePanel").gameObject);
        exp.AuraPanel = Panel("AuraPanel", hud, false);
        // Each of the four aura buttons calls AuraUI with its own number, 1 to 4.
        for (int i = 1; i <= 4; i++) Btn("Aura" + i, exp.AuraPanel, exp, "AuraUI", i);
        return root;
    }

    /// <summary>
    /// Deactivates and returns the same object, so hiding can be wrapped around a builder call.
    /// </summary>
    static GameObject Inactive(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    // ------------------------------------------------------------------ Demo11

    /// <summary>The waves: two pairs first, then one pair of each other kind, the boss last.</summary>
    static readonly MobsAI.MobType[] WaveOrder =
    {
        MobsAI.MobType.SkeletonMelle, MobsAI.MobType.SkeletonRange, MobsAI.MobType.TrollEarth, MobsAI.MobType.SkeletonMage,
        MobsAI.MobType.TrollEarthMage, MobsAI.MobType.TrollFireMage, MobsAI.MobType.TrollIceMage, MobsAI.MobType.TrollOtravlMage,
        MobsAI.MobType.MobLifestealerHP, MobsAI.MobType.MobLifestealerMP, MobsAI.MobType.MobInviz, MobsAI.MobType.TrollEarthWithSmall,
        MobsAI.MobType.TrollSmall, MobsAI.MobType.SkeletonBoos,
    };

    /// <summary>
    /// Builds the playable level: ground, the Tron base with its lose and dead panels, the Game
    /// wave controller, a separate Spawner, a door with its trigger, and a target with a health
    /// bar.
    /// </summary>
    static void Demo11()
    {
        // The ground box is 1 high and centred at -0.5, so its top is at y = 0. Its layer comes
        // from Engine.Layers, which Register fills with "Ground" = 8. Without that entry this
        // lookup throws.
        var ground = Obj("Ground", null, new Vector3(0, -0.5f, 0), typeof(BoxCollider));
        ground.tag = "Ground";
        ground.layer = Engine.Layers["Ground"];
        ground.GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);

        var canvas = Panel("Canvas", null);
        // Tron sits at z = -20 behind the spawn points, with a 6x4x6 trigger box centred 2 up.
        var tron = Obj("Tron", null, new Vector3(0, 0, -20), typeof(GlobalHP));
        tron.tag = "Tron";
        Add<BoxCollider>(tron, b => { b.isTrigger = true; b.size = new Vector3(6, 4, 6); b.center = new Vector3(0, 2, 0); });
        var life = tron.GetComponent<GlobalHP>();
        life.textcurrent = Label("Life", canvas);
        life.YouLose = Inactive(Label("YouLose", canvas, "You lose").gameObject);
        life.Reklama = Inactive(Label("AdPanel", canvas, "Ad").gameObject);
        life.PanelDeadPlayer = Panel("DeadPanel", canvas, false);
        Btn("Restart", life.PanelDeadPlayer, life, "Restart");
        Btn("ToMenu", life.PanelDeadPlayer, life, "ToMenu");
        Btn("Pause", canvas, life, "ButtonPause");

        var game = Obj("Game").AddComponent<Game>();
        // The stats grow with the wave index i. Wave 0 (SkeletonMelle) has 4 mobs with 60 HP, 40
        // exp and 10 damage. Wave 13 (SkeletonBoos) has 2 mobs with 1000 HP in place of 190, 105
        // exp and 23 damage.
        game.wave = WaveOrder.Select((t, i) => new Wave
        {
            mob = Mobs[t],
            mobCount = i == 0 ? 4 : 2,
            maxhp = t == MobsAI.MobType.SkeletonBoos ? 1000 : 60 + 10 * i,
            expiriance = 40 + 5 * i,
            damage = 10 + i,
        }).ToArray();
        game.StartTime = 5;
        // The two wave spawn points sit either side of the centre line at x = ±6, z = 25.
        game.SpawnPosition = new[] { Obj("SpawnPoint1", null, new Vector3(-6, 0, 25)).transform, Obj("SpawnPoint2", null, new Vector3(6, 0, 25)).transform };
        game.TextWave = Label("WaveText", canvas);
        game.TextMobs = Label("MobsText", canvas);
        game.music = new[] { Inactive(Obj("Music1", null, typeof(AudioSource))), Inactive(Obj("Music2", null, typeof(AudioSource))) };
        game.Mobs = new List<GameObject>();

        Obj("Cordination", null, typeof(CordinationScript));
        Label("Countdown", canvas, "3").gameObject.AddComponent<gameStart>();

        var spawn = Obj("Spawner").AddComponent<Spawn>();
        // The Spawner's monsters are scene copies, not prefabs. They are instantiated at z = 60,
        // renamed and deactivated. Because they are inactive when LoadScene wakes the scene, they
        // get no Awake until activated.
        spawn.Monster = new[] { MobsAI.MobType.SkeletonMelle, MobsAI.MobType.TrollEarth }.Select(t =>
        {
            var template = UnityEngine.Object.Instantiate(Mobs[t], new Vector3(0, 0, 60), Quaternion.identity);
            template.name = "Template" + t;
            return Inactive(template);
        }).ToArray();
        spawn.SpawnPosition = new[] { Obj("SpawnerPoint1", null, new Vector3(-25, 0, 10)).transform, Obj("SpawnerPoint2", null, new Vector3(25, 0, 10)).transform };
        spawn.Waves = 2;
        spawn.SpawnOneWave = 3;
        spawn.MaxMonster = 2;
        spawn.TimeWave = 1;
        spawn.TimeNextWave = 5;
        spawn.StartTime = 20;

        // The door is an untagged root with an Animator, so Host.Show reports its Open and Close
        // triggers. The OpenAndClose trigger box sits 2 units in front of the door, at z = 10.
        var door = Obj("Door", null, new Vector3(0, 0, 12), typeof(Animator));
        var doorway = Obj("DoorTrigger", null, new Vector3(0, 0, 10));
        Add<BoxCollider>(doorway, b => { b.isTrigger = true; b.size = new Vector3(4, 4, 2); b.center = new Vector3(0, 2, 0); });
        Add<OpenAndClose>(doorway, o => o.Door = door);

        // The target is an untagged root with an Animator. Its ManagerHP lets any arrow that
        // reaches it deal damage through ArrowScript's health-bar branch.
        var target = Obj("Target", null, new Vector3(-12, 0, 0), typeof(BoxCollider), typeof(Animator));
        target.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        target.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        // The bar child sits 2.5 above the target, and TargetHP is a Slider under it with a
        // TargetFill child.
        var bar = Obj("TargetBar", target, new Vector3(0, 2.5f, 0), typeof(RotateToPlayerCamera));
        var hp = target.AddComponent<ManagerHP>();
        hp.maxHP = 100;
        hp.sliderHP = Obj("TargetHP", bar, typeof(Slider)).GetComponent<Slider>();
        hp.sliderfill = Obj("TargetFill", hp.sliderHP.gameObject);
    }
}
