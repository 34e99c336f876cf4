// The start: plays the engine's part for the three scripts. It builds the scenes in code (engine scenes are
// not written here), loads them through Application.LoadLevel, and runs one typed line a frame.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    const int serialLevel = -1; // the code gives the serial screen no level index: the host opens it by name
    /// <summary>
    /// Collects the text of one frame, from Show, from Load's message for a level it cannot build,
    /// and from the quit handler; Flush empties it so each call returns only its own frame.
    /// </summary>
    static readonly StringBuilder said = new StringBuilder();
    static GameObject script;
    /// <summary>
    /// Set by each Open and read whenever Menu builds the menu again, so a demo start stays a demo
    /// when a later screen loads level 0.
    /// </summary>
    static bool demo;
    /// <summary>
    /// Set by a quit or by a level that Load cannot build; Main stops reading lines once it is
    /// true, and Open clears it again.
    /// </summary>
    public static bool ended;

    /// <summary>
    /// Runs before Host is first used, so the loader is in place before Open calls LoadLevel. A
    /// quit writes only "quit", and Update then returns that text in place of the scene.
    /// </summary>
    static Host() {
        Application.loader = Load;
        Application.quitting += () => { said.AppendLine("quit"); ended = true; };
    }

    public static void Main(string[] args) {
        Console.Write(Open(args.Length > 0 ? args[0] : "menu"));
        string line;
        while (!ended && (line = Console.ReadLine()) != null) Console.Write(Frame(line));
    }

    // Starts the game at "menu", "demo" (the demo build's menu), "settings" or "serial"; returns what it shows.
    public static string Open(string start) {
        // Clears the flag so a static Host that has ended can be opened again.
        ended = false;
        demo = start == "demo";
        // "settings" maps to 2, "serial" to serialLevel, and anything else, "demo" included, to 0.
        // LoadLevel empties the scene and then calls Load.
        Application.LoadLevel(start == "settings" ? 2 : start == "serial" ? serialLevel : 0);
        // One frame runs right after Start, so the first output already shows what Update changes.
        return Update();
    }

    // One frame: the line's input, then Update to every script of the scene; returns what it shows.
    public static string Frame(string line) {
        // A key counts as down only in the frame of its line, so GetKeyDown sees it once.
        Input.keysDown.Clear();
        // The limit of two keeps spaces in the rest, e.g. "set InputField 12345" gives "set" and
        // "InputField 12345".
        var w = line.Trim().Split(' ', 2);
        var rest = w.Length > 1 ? w[1] : null;
        if (w[0] == "key") Input.keysDown.Add(rest);
        else if (w[0] == "set") {
            // With no value, as in "set InputField", the text becomes "". An object with a Slider
            // gets its value parsed; any other object gets the text of its child "Text".
            var nv = rest.Split(' ', 2);
            var o = GameObject.Find(nv[0]);
            var value = nv.Length > 1 ? nv[1] : "";
            if (o.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value);
            else o.transform.FindChild("Text").GetComponent<Text>().text = value;
        }
        else script.SendMessage(w[0], rest);
        // Any other first word is sent as a message to the scene's script with the rest as its
        // argument, e.g. "ClickButton desert" calls ClickButton("desert").
        return Update();
    }

    static string Update() {
        // The loop runs over a copy because an Update may load a level, and LoadLevel clears and
        // refills scene during the loop. Objects of the old scene still get this frame's Update.
        foreach (var o in GameObject.scene.ToList()) o.SendMessage("Update", null);
        // After a quit or an unbuilt level, only the text said so far is returned, not the scene.
        return ended ? Flush() : Show();
    }

    /// <summary>
    /// Only levels 0, 2 and serialLevel are built. Others, such as map levels 6 to 10, end the run
    /// without sending Start.
    /// </summary>
    static void Load(int level) {
        if (level == 0) Menu();
        else if (level == 2) Settings();
        else if (level == serialLevel) Serial();
        else { said.AppendLine("level " + level + " loaded: a scene outside this project"); ended = true; return; }
        script.SendMessage("Start", null);
    }

    /// <summary>
    /// The script object is made first, and its fields are set before Load sends Start.
    /// </summary>
    static void Menu() {
        script = new GameObject("menu");
        var m = script.AddComponent<menu_guimanagerscript>();
        m.logoimage = Blank("logo");
        m.loadingbild = Blank("loading");
        m.helpscreenimage = Blank("help screen");
        m.button_island_fullversiononly = Blank("island full version only");
        m.button_meadow_fullversiononly = Blank("meadow full version only");
        m.button_playground_fullversiononly = Blank("playground full version only");
        m.button_carpark_fullversiononly = Blank("carpark full version only");
        m.demoversion = demo;
        foreach (var id in "desert island meadow playground carpark inputselect setup throttlezeroselect deadzone mode_touch settings quality_spinner help lowrez highrez quit".Split(' ')) Button(id);
        Make("highrez_text").AddComponent<Text>();
        Make("lowrez_text").AddComponent<Text>();
        Make("quality_spinner").AddComponent<Image>().sprite = Blank("spinner");
        Make("Slidervolume").AddComponent<Slider>();
        Make("Image").AddComponent<Image>().sprite = m.logoimage;
    }

    /// <summary>
    /// Each slider "Slider" + name gets a child "Slidertext" for its label.
    /// </summary>
    static void Settings() {
        script = new GameObject("settings");
        script.AddComponent<settingsscript>();
        foreach (var s in "throttle yaw cyclic selflevelling cameraangle cameraFOV mass drag angulardrag gravity".Split(' ')) {
            var o = Make("Slider" + s);
            o.AddComponent<Slider>();
            Make("Slidertext", o).AddComponent<Text>();
        }
        foreach (var id in "back cancel resettodefault preset_snappy".Split(' ')) Button(id);
    }

    static void Serial() {
        script = new GameObject("serial");
        script.AddComponent<serialscript>();
        Make("Texten").AddComponent<Text>();
        // Frame's "set InputField" writes to this child "Text".
        Make("Text", Make("InputField")).AddComponent<Text>();
    }

    static Sprite Blank(string name) => new Sprite { name = name };

    /// <summary>
    /// An object joins the scene when it is made, so a child always follows its parent in Show's
    /// output.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null) {
        var o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        return o;
    }

    /// <summary>
    /// The child "Text" is what Frame's "set" and the tests' labels read.
    /// </summary>
    static void Button(string id) {
        var b = Make("button_" + id);
        b.AddComponent<Image>().sprite = Blank(id);
        b.AddComponent<CanvasGroup>();
        Make("Text", b).AddComponent<Text>().text = id;
    }

    // Each active object with what it shows, then the level, quality and volume.
    static string Show() {
        foreach (var o in GameObject.scene) {
            var parent = o.transform.parent;
            // Only the direct parent's state is checked.
            if (!o.activeSelf || parent?.gameObject.activeSelf == false) continue;
            said.Append(parent == null ? o.name : "  " + o.name);
            // CR and LF are written as escapes so a label of several lines stays on one output
            // line.
            if (o.GetComponent<Text>() is Text t) said.Append(" text \"" + t.text.Replace("\r", "\\r").Replace("\n", "\\n") + "\"");
            if (o.GetComponent<Image>() is Image i) said.Append(" sprite \"" + i.sprite?.name + "\"");
            if (o.GetComponent<CanvasGroup>() is CanvasGroup c) said.Append(" alpha " + c.alpha);
            if (o.GetComponent<Slider>() is Slider s) said.Append(" value " + s.value);
            // The rotation is printed only when it is not zero, as z with at most two decimals.
            if (o.transform.rotation.eulerAngles != default) said.Append(" rotation " + o.transform.rotation.eulerAngles.z.ToString("0.##"));
            said.AppendLine();
        }
        said.AppendLine("level " + Application.loadedLevel + ", quality " + QualitySettings.GetQualityLevel() + ", volume " + AudioListener.volume);
        return Flush();
    }

    static string Flush() {
        var s = said.ToString();
        said.Clear();
        return s;
    }
}
