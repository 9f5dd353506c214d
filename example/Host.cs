/*
 * Drives the game without a screen. The constructor registers the scenes, and Main loads Menu and
 * passes each console line to Execute until input ends, "quit" is typed or the game asks to quit.
 * Execute checks words, numbers, names and components before calling Frames, Click, Slide, Drag,
 * Release, Tap, Key or Show. The input methods act only on objects active in the hierarchy, and
 * time moves only through Frames.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of the game: it builds the scenes, runs the frames and takes typed input
/// (touch, buttons, keys), printing what the screen would show. Tests call the same methods.
/// </summary>
public class Host
{
    public Host()
    {
        // Constructing a Host re-registers the scenes and rebuilds every prefab. QuitRequested is
        // static, so it must be reset here or an earlier quit would stop the new host.
        Scenes.Register();
        Engine.QuitRequested = false;
    }

    public static void Main()
    {
        var host = new Host();
        host.Load("Menu");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(host.Execute(line));
    }

    public void Load(string scene) => Engine.LoadScene(scene);

    public void Frames(int n)
    {
        // Stops partway through if a script requests quitting during a frame.
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step();
    }

    /// <summary>
    /// For example, 1 second gives ceil(60 - 0.001) = 60 frames. The small subtraction stops
    /// floating-point error from turning an exact count into one frame too many.
    /// </summary>
    public void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / Engine.FrameTime - 1e-3));

    /// <summary>A scene object by name, active or not.</summary>
    public GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

    /// <summary>
    /// An unknown name makes Find return null, and then GetComponent throws. Execute checks the
    /// name first.
    /// </summary>
    public T Find<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>Presses the Button on NAME; nothing happens when it is inactive or disabled.</summary>
    public void Click(string name)
    {
        var button = Find<Button>(name);
        if (button.gameObject.activeInHierarchy && button.enabled) button.onClick.Invoke();
    }

    public void Slide(string name, float value)
    {
        var slider = Find<Slider>(name);
        if (slider.gameObject.activeInHierarchy) slider.value = value;
    }

    public void Drag(string name, float x, float y)
    {
        var stick = Find<Joystick>(name);
        if (!stick.gameObject.activeInHierarchy) return;
        var e = new PointerEventData { position = new Vector2(x, y) };
        // A stick at rest has currpos (0,0), so the first drag also presses it down. A drag that
        // lands exactly on (0,0) leaves it looking released, so the next drag presses it again.
        if (stick.currpos.x == 0 && stick.currpos.y == 0) stick.OnPointerDown(e);
        stick.OnDrag(e);
    }

    public void Release(string name)
    {
        var stick = Find<Joystick>(name);
        if (stick.gameObject.activeInHierarchy) stick.OnPointerUp(new PointerEventData());
    }

    public void Tap(string name, float x, float y)
    {
        // This matches any component that handles pointer clicks, such as the EventTrigger that
        // Scenes.Tap adds.
        var panel = Find<IPointerClickHandler>(name);
        if (((Component)panel).gameObject.activeInHierarchy) panel.OnPointerClick(new PointerEventData { position = new Vector2(x, y) });
    }

    /// <summary>
    /// Parsing ignores case and throws on an unknown key, so Execute checks the key with TryParse
    /// first.
    /// </summary>
    public void Key(string key) => Input.Press(Enum.Parse<KeyCode>(key, true));

    /// <summary>
    /// What the screen shows: the scene, active texts, sliders and buttons, the player and its
    /// facing, the mobs, skill objects, and the door's and target's animation states.
    /// </summary>
    public string Show()
    {
        var s = new StringBuilder("scene " + Engine.SceneName + "\n");
        // Objects are listed in Engine's order. An object can add several lines, for example a
        // text and a button.
        foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var text = g.GetComponent<Text>();
            if (text != null && text.enabled) s.Append("text " + g.name + ": " + text.text + "\n");
            var slider = g.GetComponent<Slider>();
            // Uses invariant culture with up to two decimals: 0.5 prints "0.5" and 1/3 prints
            // "0.33".
            if (slider != null) s.Append("slider " + g.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture) + "\n");
            var button = g.GetComponent<Button>();
            if (button != null && button.enabled) s.Append("button " + g.name + "\n");
            if (g.tag == "Player" || g.tag == "Mob") s.Append(g.tag.ToLower() + " " + g.name + " " + g.transform.position + (g.tag == "Player" ? " facing " + g.transform.forward : "") + "\n");
            if (g.GetComponent<SkillDamage>() != null) s.Append("skill " + g.name + " " + g.transform.position + "\n");
            var anim = g.GetComponent<Animator>();
            // Only untagged root objects report animation states, so the door and target appear
            // here while mobs and the player do not.
            if (anim != null && g.transform.parent == null && g.tag == "Untagged")
                foreach (var state in new[] { "Close", "Open" }.Where(anim.GetTrigger).Concat(new[] { "dead" }.Where(anim.GetBool)))
                    s.Append("animation " + g.name + ": " + state + "\n");
        }
        return s.ToString();
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public string Execute(string line)
    {
        // Words from index 2 on are parsed as numbers before the command is checked. For example,
        // "foo a b" answers "not a number: b" rather than "unknown command".
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        var args = new float[w.Length];
        for (int i = 2; i < w.Length; i++)
            if (!float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out args[i])) return "not a number: " + w[i] + "\n";
        // needs counts every word including the command: "tap NAME X Y" has 4, "show" has 1.
        int needs = w[0] switch { "frames" or "click" or "release" or "key" => 2, "slide" => 3, "drag" or "tap" => 4, "show" => 1, _ => -1 };
        if (needs < 0) return "unknown command: " + w[0] + "\n";
        if (w.Length != needs) return "usage: frames N | click NAME | slide NAME V | drag NAME X Y | release NAME | tap NAME X Y | key K | show | quit\n";
        // Commands that name an object fail with a message when the name is missing or lacks the
        // needed component. drag and release require a Joystick.
        if (w[0] is "click" or "slide" or "drag" or "release" or "tap")
        {
            var g = Find(w[1]);
            Type need = w[0] switch { "click" => typeof(Button), "slide" => typeof(Slider), "tap" => typeof(IPointerClickHandler), _ => typeof(Joystick) };
            if (g == null) return "unknown name: " + w[1] + "\n";
            if (g.GetComponent(need) == null) return w[1] + " has no " + need.Name + "\n";
        }
        switch (w[0])
        {
            case "frames":
                // The frame count must be an integer, so "frames 2.5" is refused.
                if (!int.TryParse(w[1], out int n)) return "not a number: " + w[1] + "\n";
                Frames(n);
                return "";
            case "click": Click(w[1]); return "";
            case "slide": Slide(w[1], args[2]); return "";
            case "drag": Drag(w[1], args[2], args[3]); return "";
            case "release": Release(w[1]); return "";
            case "tap": Tap(w[1], args[2], args[3]); return "";
            case "key":
                if (!Enum.TryParse<KeyCode>(w[1], true, out _)) return "unknown key: " + w[1] + "\n";
                Key(w[1]);
                return "";
            // Only "show" reaches this branch, since unknown commands were already rejected.
            default: return Show();
        }
    }
}
