/*
 * Tests drive Host with Open and Frame, as a user does, then read the scene, PlayerPrefs and
 * engine settings through helpers that find objects by name. The constructor empties PlayerPrefs
 * before each test. Parallel runs are turned off because Host, the scene list and PlayerPrefs are
 * static and shared. Prefs a test needs are set before Open, since the scripts read them when the
 * scene starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the example's host as a user does: a start, then one typed line a frame.
public class ScreenTests {
    public ScreenTests() { PlayerPrefs.DeleteAll(); }

    /// <summary>
    /// Find returns only active objects, so these helpers throw on a hidden object, and tests check
    /// hidden ones with Find directly.
    /// </summary>
    static string Label(string button) => GameObject.Find(button).transform.FindChild("Text").GetComponent<Text>().text;
    static float Alpha(string button) => GameObject.Find(button).GetComponent<CanvasGroup>().alpha;
    static string Sprite(string name) => GameObject.Find(name).GetComponent<Image>().sprite.name;
    static float Value(string slider) => GameObject.Find(slider).GetComponent<Slider>().value;
    /// <summary>
    /// Reads ten keys in a fixed order, with -1 for a key that was never written.
    /// </summary>
    static int[] FlightPrefs() => Array.ConvertAll("throttlerate yawrate cyclicrate selflevelling cameraangle cameraFOV mass drag angulardrag gravity".Split(' '), k => PlayerPrefs.GetInt(k, -1));
    /// <summary>
    /// Default values in FlightPrefs order. Throttle 6000 is labelled "Throttle    60" and yaw 350
    /// "Yaw    3.5".
    /// </summary>
    static readonly int[] defaults = { 6000, 200, 400, 20, 33600, 6000, 80, 70, 600, 3000 };
    static string SliderLabel(string slider) => GameObject.Find(slider).transform.FindChild("Slidertext").GetComponent<Text>().text;

    [Fact]
    public void MenuOpensWithTheSavedPrefs() {
        PlayerPrefs.SetInt("keyboardinput", 1);
        PlayerPrefs.SetInt("throttlezero", 1);
        PlayerPrefs.SetInt("deadzone", 0);
        PlayerPrefs.SetInt("mode_touch", 3);
        PlayerPrefs.SetInt("soundvolume", 40);
        PlayerPrefs.SetInt("quality", 2);
        PlayerPrefs.SetInt("race", 1);
        Host.Open("menu");
        Assert.Equal("Input:\r\nTouchscreen controls", Label("button_inputselect"));
        Assert.Equal("Throttle\r\nzero at\r\nbottom", Label("button_throttlezeroselect"));
        Assert.Equal("Dead\r\nzone\r\nis off", Label("button_deadzone"));
        Assert.Equal("Touch\r\nMode 3", Label("button_mode_touch"));
        Assert.Equal(40, Value("Slidervolume"));
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(0, PlayerPrefs.GetInt("race", -1));
        Assert.Null(GameObject.Find("highrez_text"));
        Assert.Null(GameObject.Find("button_lowrez"));
    }

    [Theory]
    [InlineData("desert", 6)]
    [InlineData("island", 7)]
    [InlineData("meadow", 8)]
    [InlineData("playground", 9)]
    [InlineData("carpark", 10)]
    public void MapsLoadTheirLevelsWithTheLoadingSprite(string map, int level) {
        Host.Open("menu");
        // The button is kept before the click because loading a level empties the scene list. Host
        // cannot build levels 6 to 10, so the frame reports the level and ends the run.
        var button = GameObject.Find("button_" + map);
        Assert.Contains("level " + level + " loaded", Host.Frame("ClickButton " + map));
        Assert.Equal(level, Application.loadedLevel);
        Assert.Equal("loading", button.GetComponent<Image>().sprite.name);
        Assert.True(Host.ended);
    }

    [Fact]
    public void DemoBuildWritesDefaultFlightPrefsAndLocksTheFullVersion() {
        PlayerPrefs.SetInt("mass", 5);
        Host.Open("demo");
        Assert.Equal(defaults, FlightPrefs());
        Assert.Equal("island full version only", Sprite("button_island"));
        Assert.Equal("carpark full version only", Sprite("button_carpark"));
        Assert.Equal("Custom settings\r\nFull version only", Label("button_settings"));
        Assert.Equal(0.3f, Alpha("button_settings"));
        foreach (var id in new[] { "island", "meadow", "playground", "carpark", "settings" }) {
            Host.Frame("ClickButton " + id);
            Assert.Equal(0, Application.loadedLevel);
            Assert.False(Host.ended);
        }
        Host.Frame("ClickButton desert");
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void InputSelectCyclesUsbTouchKeyboard() {
        Host.Open("menu");
        Assert.Equal("Input:\r\nUSB Controller", Label("button_inputselect"));
        Assert.Equal((1f, 0.3f), (Alpha("button_setup"), Alpha("button_mode_touch")));
        Host.Frame("ClickButton inputselect");
        Assert.Equal("Input:\r\nTouchscreen controls", Label("button_inputselect"));
        Assert.Equal((0.3f, 0.3f, 0.3f, 1f), (Alpha("button_setup"), Alpha("button_throttlezeroselect"), Alpha("button_deadzone"), Alpha("button_mode_touch")));
        Host.Frame("ClickButton inputselect");
        Assert.Equal("Input: Keyboard\r\n(Not recommended)", Label("button_inputselect"));
        Assert.Equal((0.3f, 0.3f), (Alpha("button_setup"), Alpha("button_mode_touch")));
        Host.Frame("ClickButton inputselect");
        Assert.Equal(0, PlayerPrefs.GetInt("keyboardinput", -1));
        Assert.Equal("Input:\r\nUSB Controller", Label("button_inputselect"));
        Assert.Equal((1f, 1f, 1f), (Alpha("button_setup"), Alpha("button_throttlezeroselect"), Alpha("button_deadzone")));
    }

    [Fact]
    public void UsbOptionsWorkUnderUsbInputOnly() {
        Host.Open("menu");
        Host.Frame("ClickButton throttlezeroselect");
        Assert.Equal("Throttle\r\nzero at\r\nbottom", Label("button_throttlezeroselect"));
        Host.Frame("ClickButton deadzone");
        Assert.Equal("Dead\r\nzone\r\nis off", Label("button_deadzone"));
        Host.Frame("ClickButton mode_touch");
        Assert.Equal(2, PlayerPrefs.GetInt("mode_touch", 2));
        Host.Frame("ClickButton inputselect");
        Host.Frame("ClickButton throttlezeroselect");
        Host.Frame("ClickButton deadzone");
        Host.Frame("ClickButton setup");
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("throttlezero", 0), PlayerPrefs.GetInt("deadzone", 1)));
        Assert.Equal(0, Application.loadedLevel);
        Host.Frame("ClickButton inputselect");
        Host.Frame("ClickButton inputselect");
        Host.Frame("ClickButton setup");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TouchModeCyclesUnderTouchInputOnly() {
        PlayerPrefs.SetInt("keyboardinput", 1);
        Host.Open("menu");
        foreach (var mode in new[] { 3, 4, 1, 2 }) {
            Host.Frame("ClickButton mode_touch");
            Assert.Equal("Touch\r\nMode " + mode, Label("button_mode_touch"));
        }
        Host.Frame("ClickButton inputselect");
        Host.Frame("ClickButton mode_touch");
        Assert.Equal(2, PlayerPrefs.GetInt("mode_touch", 0));
    }

    [Fact]
    public void QualityCyclesAndTheSpinnerTurnsTowardIt() {
        Host.Open("menu");
        var spinner = GameObject.Find("quality_spinner").transform;
        Assert.Equal(420f, spinner.rotation.eulerAngles.z);
        Host.Frame("ClickButton quality_spinner");
        Assert.Equal((0, 0), (QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("quality", -1)));
        var z = spinner.rotation.eulerAngles.z;
        Assert.InRange(z, 420.1f, 479.9f);
        for (int f = 0; f < 200; f++) Host.Frame("");
        Assert.Equal(480f, spinner.rotation.eulerAngles.z, 0.01f);
        for (int q = 1; q <= 5; q++) {
            Host.Frame("ClickButton quality_spinner");
            Assert.Equal(q, QualitySettings.GetQualityLevel());
        }
    }

    [Fact]
    public void HelpShowsTheHelpImageAndBack() {
        Host.Open("menu");
        Host.Frame("ClickButton help");
        Assert.Equal("help screen", Sprite("Image"));
        Host.Frame("ClickButton help");
        Assert.Equal("logo", Sprite("Image"));
    }

    [Fact]
    public void SetvolumeSavesTheSliderAndQuitQuits() {
        Host.Open("menu");
        Host.Frame("set Slidervolume 40");
        Host.Frame("setvolume");
        Assert.Equal(40, PlayerPrefs.GetInt("soundvolume", 100));
        Assert.Equal("quit" + Environment.NewLine, Host.Frame("ClickButton quit"));
        Assert.True(Host.ended);
    }

    [Fact]
    public void SettingsShowTheSavedPrefsAndBackSavesThem() {
        PlayerPrefs.SetInt("yawrate", 350);
        Host.Open("menu");
        Host.Frame("ClickButton settings");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal((350f, 6000f), (Value("Slideryaw"), Value("Sliderthrottle")));
        Assert.Equal("Throttle    60", SliderLabel("Sliderthrottle"));
        Assert.Equal("Angle    24", SliderLabel("Slidercameraangle"));
        Assert.Equal("Yaw    3.5", SliderLabel("Slideryaw"));
        Host.Frame("set Sliderthrottle 4000");
        Host.Frame("set Slidergravity 2500");
        Host.Frame("ClickButton back");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(new[] { 4000, 350, 400, 20, 33600, 6000, 80, 70, 600, 2500 }, FlightPrefs());
        Host.Frame("ClickButton settings");
        Assert.Equal("Throttle    40", SliderLabel("Sliderthrottle"));
    }

    [Fact]
    public void SettingsCancelKeepsTheOldPrefs() {
        Host.Open("settings");
        Host.Frame("set Sliderthrottle 4000");
        Host.Frame("ClickButton cancel");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(-1, FlightPrefs()[0]);
    }

    [Fact]
    public void SettingsPresetsWriteTheirValuesAndReload() {
        Host.Open("settings");
        Host.Frame("ClickButton preset_snappy");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal((5000f, 4200f), (Value("Sliderthrottle"), Value("Slidergravity")));
        Assert.Equal(new[] { 5000, 300, 700, 20, 33000, 7000, 50, 100, 1400, 4200 }, FlightPrefs());
        Host.Frame("ClickButton resettodefault");
        Assert.Equal((6000f, 3000f), (Value("Sliderthrottle"), Value("Slidergravity")));
        Assert.Equal(defaults, FlightPrefs());
        Assert.Equal("Throttle    60", SliderLabel("Sliderthrottle"));
    }

    [Fact]
    public void SerialIsDrawnOnceAndShown() {
        Host.Open("serial");
        int serial = PlayerPrefs.GetInt("serial", -1);
        Assert.InRange(serial, 30201, 1030200);
        Assert.Equal("serial: " + serial, GameObject.Find("Texten").GetComponent<Text>().text);
        Host.Open("serial");
        Assert.Equal(serial, PlayerPrefs.GetInt("serial", -1));
        Assert.Equal("serial: " + serial, GameObject.Find("Texten").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData("set InputField 12345")]
    [InlineData("set InputField")]
    public void SerialRefusesAWrongOrEmptyCode(string entry) {
        PlayerPrefs.SetInt("serial", 1000);
        Host.Open("serial");
        Host.Frame(entry);
        var before = Host.Frame("");
        Assert.Equal(before, Host.Frame("OnEnterserial"));
        Assert.Equal(-1, Application.loadedLevel);
        Assert.Equal(-1, PlayerPrefs.GetInt("code", -1));
    }

    [Fact]
    public void SerialEscapeQuits() {
        Host.Open("serial");
        Assert.False(Host.ended);
        Assert.Equal("quit" + Environment.NewLine, Host.Frame("key escape"));
        Assert.True(Host.ended);
    }
}
