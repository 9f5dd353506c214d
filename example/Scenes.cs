/*
 * Registers the three scene builders, the "Ground" layer and the prefabs. It also supplies the
 * helpers every builder uses: Obj places an object under a parent with components, Panel adds a
 * RectTransform and an active flag, and Label, Btn and Bar add a text, button or slider. Btn, Bar
 * and Tap wire persistent listeners. Menu and LoadingScreen use these helpers, as does Demo11 in
 * the other half of the class. LoadingClip plays the loading bar and then notifies Loading.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's scene builders: each builds its scene from the game's classes as the editor's scene
/// file would (objects, components, field values, button and slider wiring). No scene file is
/// written; the prefabs are built once and registered for Resources.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Loading"] = LoadingScreen;
        Engine.Scenes["Demo11"] = Demo11;
        // Demo11 reads this layer when it builds the ground.
        Engine.Layers["Ground"] = 8;
        BuildPrefabs();
    }

    // ------------------------------------------------------------------ building blocks

    static GameObject Obj(string name, GameObject parent, Vector3 position, params Type[] types)
    {
        var g = new GameObject(name, types);
        // The parent is set without keeping world position, so the localPosition below is measured
        // from the parent.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = position;
        return g;
    }

    static GameObject Obj(string name, GameObject parent = null, params Type[] types) => Obj(name, parent, Vector3.zero, types);

    /// <summary>
    /// x and y become the panel's local position. For example, Panel("AimStick", hud, true, 1720,
    /// 200) places the stick 1720 right and 200 up from the HUD.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, bool active = true, float x = 0, float y = 0)
    {
        var g = Obj(name, parent, new Vector3(x, y, 0), typeof(RectTransform));
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Panel(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The args are stored with the listener and passed to the method on each click, as with
    /// Buy(price). A null target makes a button with no listener.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityEngine.Object target, string method, params object[] args)
    {
        var b = Panel(name, parent).AddComponent<Button>();
        if (target != null) b.onClick.AddPersistentListener(target, method, args);
        return b;
    }

    static Slider Bar(string name, GameObject parent, float max, UnityEngine.Object target = null, string method = null)
    {
        var s = Panel(name, parent).AddComponent<Slider>();
        s.maxValue = max;
        if (target != null) s.onValueChanged.AddPersistentListener(target, method);
        return s;
    }

    /// <summary>
    /// A panel has at most one EventTrigger, and all listeners go on its first entry, a
    /// PointerClick. Repeated calls on the same panel therefore stack listeners that run in the
    /// order added.
    /// </summary>
    static void Tap(GameObject panel, UnityEngine.Object target, string method, params object[] args)
    {
        var trigger = panel.GetComponent<EventTrigger>() ?? panel.AddComponent<EventTrigger>();
        if (trigger.triggers.Count == 0) trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerClick });
        trigger.triggers[0].callback.AddPersistentListener(target, method, args);
    }

    // ------------------------------------------------------------------ Menu

    static void Menu()
    {
        var canvas = Panel("Canvas", null);
        var menu = Obj("MenuSetting").AddComponent<MenuSetting>();
        menu.t_Gold = Label("Gold", canvas, "0");
        menu.aura = new[] { "AuraSpeedAttack", "AuraDamage", "AuraSpeedMove", "AuraRegen", "Ward" }
            .Select(n => Label(n + "Count", canvas, "0")).ToArray();
        Btn("Play", canvas, menu, "Play");
        Btn("Shop", canvas, menu, "Shop");
        Btn("Setting", canvas, menu, "Setting");
        Btn("ExitGame", canvas, menu, "ExitGame");
        menu.shop = Panel("ShopPanel", canvas, false);
        // One buy button per price, named after the price (Buy2200 and so on), each calling Buy
        // with that price.
        foreach (int price in new[] { 2200, 2000, 1400, 1500, 500 }) Btn("Buy" + price, menu.shop, menu, "Buy", price);
        menu.settings = Panel("SettingsPanel", canvas, false);
        menu.volume = Bar("Volume", menu.settings, 1, menu, "setSound");
        Bar("Music", menu.settings, 1, menu, "setMusic");
        var quality = Panel("QualityMenu", menu.settings);
        quality.tag = "QualityMenu";
        // The three quality buttons pass 0, 1 and 2 to setQuality.
        for (int i = 0; i < 3; i++) Btn("Quality" + i, quality, menu, "setQuality", i);
    }

    // ------------------------------------------------------------------ Loading

    static void LoadingScreen()
    {
        var canvas = Panel("Canvas", null);
        var loading = Obj("Loading").AddComponent<Loading>();
        loading.sliderloading = Bar("LoadingBar", canvas, 1);
        loading.loadingText = Label("Percent", canvas, "0%");
        loading.fill = Panel("Fill", loading.sliderloading.gameObject);
        // LoadingClip sits on the same object as Loading, so its SendMessage reaches Loading's
        // PlayOnMenu.
        loading.gameObject.AddComponent<LoadingClip>().slider = loading.sliderloading;
    }
}

/// <summary>
/// Host data standing in for the Loading scene's animation clip: it moves the slider from 0 to 1
/// over two seconds and, at its end, sends the clip's end event PlayOnMenu.
/// </summary>
public class LoadingClip : MonoBehaviour
{
    public Slider slider;
    public float length = 2f;
    float time;
    bool ended;

    /// <summary>
    /// At one sixtieth of a second per frame and timeScale 1, the bar reads 0.5 after about 60
    /// frames and reaches 1 after about 120. PlayOnMenu is then sent once, and ended stops any
    /// further updates.
    /// </summary>
    void Update()
    {
        if (ended) return;
        time += Time.deltaTime;
        slider.value = Math.Min(1f, time / length);
        if (time < length) return;
        ended = true;
        gameObject.SendMessage("PlayOnMenu");
    }
}
