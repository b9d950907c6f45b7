// The host's part: builds the game's two scenes in code, as the engine would load them, steps frames and
// plays as a player would, printing after each step what the scripts changed.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Engine.scenes[0] = Scenes.Menu;
Engine.scenes[1] = Scenes.Level;
// LoadScene only records index 0; the Step below builds the menu at the end of its frame, so the
// menu's Start runs in Show's Step.
SceneManager.LoadScene(0);
Engine.Step();
Show("menu");
// Found only while its object is active; MenuTests expects none when the Hold key is "no".
var hold = Object.FindObjectOfType<HoldToStart>();
hold.Down();
// Sixty frames of 1/60 s make one second, by which MenuTests expects the button faded and the
// loading screen shown.
Engine.Step(60);
Show("hold to start");
var menu = Object.FindObjectOfType<MenuManager>();
menu.Next();
Show("next car");
// The network starts reachable, so MenuTests expects this press on locked car 1 to ask for the
// gameplay ad and save Vehicle1 as Unlocked; the next press selects it.
menu.SaveSelectedVehicleAndAds();
Show("car button");
menu.SaveSelectedVehicleAndAds();
Show("car button again");
// SaveSelectedLevel reads the selected button, set by hand as a click would set it; MenuTests
// expects the button's name, here "2", saved under Level.
EventSystem.current.currentSelectedGameObject = menu.Levels[0];
menu.SaveSelectedLevel();
Show("level 2");
menu.Trial();
// 362 frames of 1/60 s are about 6.03 s, just past the six-second wait before the trial loads
// scene 1.
Engine.Step(6 * 60 + 2);
Show("trial");
var lot = Object.FindObjectOfType<ParkingLot>();
// Each new GameObject joins Engine.objects, so these four wheels also appear in the shown list.
foreach (var wheel in new[] { "FL", "FR", "RR", "RL" })
    lot.gameObject.SendMessage("OnTriggerEnter", new GameObject(wheel).AddComponent<BoxCollider>());
Show("parked");

static void Show(string step)
{
    Engine.Step();
    var keys = new[] { "Vehicle1", "Vehicle2", "Level", "Level3" }.Where(k => PlayerPrefs.GetString(k) != "");
    var shown = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.name);
    System.Console.WriteLine($"{step}: SelectedVehicle {PlayerPrefs.GetInt("SelectedVehicle")}; "
        + $"keys [{string.Join(", ", keys.Select(k => k + " " + PlayerPrefs.GetString(k)))}]; "
        + $"shown [{string.Join(", ", shown)}]; ad {ADManager.lastAd ?? "none"}");
    // Cleared so each line shows only an ad asked for since the previous Show.
    ADManager.lastAd = null;
}

// The scenes by build index, laid out in code; art is a blank Sprite.
public static class Scenes
{
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Many("Car", 3) gives Car0, Car1 and Car2, none with a parent.
    /// </summary>
    static GameObject[] Many(string name, int count, bool active = true) =>
        Enumerable.Range(0, count).Select(i => Make(name + i, null, active)).ToArray();

    // 0: the start screen and the menu.
    public static void Menu()
    {
        var loading = Make("LoadingScreen", null, false);
        var hold = Make("HoldToStart").AddComponent<HoldToStart>();
        hold.img = hold.gameObject.AddComponent<Image>();
        hold.start = hold.gameObject.AddComponent<CanvasGroup>();
        hold.LoadingScreen = loading;

        var menuObject = Make("Menu");
        menuObject.AddComponent<AudioSource>();
        var menu = menuObject.AddComponent<MenuManager>();
        menu.Cars = Many("Car", 3, false);
        menu.CarsSelection = Make("CarsSelection");
        Make("Next", menu.CarsSelection);
        Make("Previous", menu.CarsSelection);
        menu.SelectButton = Make("SelectButton");
        menu.SelectButton.AddComponent<Image>();
        Make("Text", menu.SelectButton).AddComponent<Text>();
        menu.Selectb = new Sprite();
        menu.wachadd = new Sprite();
        menu.LockIcon = Make("LockIcon", null, false);
        menu.AdsResult = Many("AdsResult", 3, false);
        menu.Levels = new[] { Make("2"), Make("3") };
        menu.LockedLevels = Many("LockedLevel", 2);
        menu.LoadingScreen = loading;
        menu.ModeSelection = Make("ModeSelection", null, false);
        menu.LevelSelection = Make("LevelSelection");
        Make("ADManager").AddComponent<ADManager>();
    }

    // 1: a level with its parking lot.
    public static void Level()
    {
        var lot = Make("ParkingLot").AddComponent<ParkingLot>();
        lot.progress = Make("Progress").AddComponent<Image>();
        lot.FullImage = Make("FullImage", null, false);
        lot.controls = Make("Controls");
        var ui = Make("UI");
        // LevelTests finds the complete panel as the first child of the object tagged UI, so
        // LevelComplete has to stay that child.
        ui.tag = "UI";
        Make("LevelComplete", ui, false);
        Make("ADManager").AddComponent<ADManager>();
    }
}
