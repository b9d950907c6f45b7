/*
 * Checks the start screen and the menu by seeding PlayerPrefs keys, building scene 0 with
 * Scenes.Menu and stepping one frame so the scripts' Start reads those keys. It then calls the
 * button methods as clicks would. Results are read from the saved keys, from which objects are
 * active, from the last ad the ADManager stub recorded, and from the Application stub's opened
 * address and quit flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The start screen and the menu, in the example's scene 0.
public class MenuTests : GameTest
{
    /// <summary>
    /// Scene 0 is built directly rather than through LoadScene, so the single Step already runs
    /// Start.
    /// </summary>
    static MenuManager Menu()
    {
        Scenes.Menu();
        Engine.Step();
        return Object.FindObjectOfType<MenuManager>();
    }

    static string ButtonText(MenuManager menu) => menu.SelectButton.transform.Find("Text").GetComponent<Text>().text;

    [Fact]
    public void LoaderNoResetsTheStartKeys()
    {
        // Loader "no" is expected to set Hold and Loader to Yes and to reset SelectedVehicle from
        // 2 to 0, while the start screen stays.
        PlayerPrefs.SetString("Loader", "no");
        PlayerPrefs.SetInt("SelectedVehicle", 2);
        Menu();
        Assert.Equal("Yes", PlayerPrefs.GetString("Hold"));
        Assert.Equal("Yes", PlayerPrefs.GetString("Loader"));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedVehicle"));
        Assert.NotNull(Object.FindObjectOfType<HoldToStart>());
    }

    [Fact]
    public void HoldNoShowsTheLoadingScreenAtOnce()
    {
        // Hold "no" is expected to remove the start screen at Start and show the loading screen,
        // with Hold then set to Yes.
        PlayerPrefs.SetString("Hold", "no");
        var menu = Menu();
        Assert.Null(Object.FindObjectOfType<HoldToStart>());
        Assert.True(menu.LoadingScreen.activeSelf);
        Assert.Equal("Yes", PlayerPrefs.GetString("Hold"));
    }

    [Fact]
    public void HoldingTheButtonFadesItThenLoads()
    {
        var menu = Menu();
        var hold = Object.FindObjectOfType<HoldToStart>();
        hold.Down();
        // 40 frames are two thirds of a second, before the load; 20 more make one second, by which
        // the button has faded and the loading screen is up.
        Engine.Step(40);
        Assert.False(menu.LoadingScreen.activeSelf);
        Engine.Step(20);
        Assert.True(hold.start.alpha <= 0);
        Assert.False(hold.gameObject.activeSelf);
        Assert.True(menu.LoadingScreen.activeSelf);
        Assert.Equal("banner large left", ADManager.lastAd);
    }

    [Fact]
    public void FirstRunTurnsAudioOnAndRestoresTheMenu()
    {
        // With timeScale 0, the first frame's deltaTime is 0; the menu's Start is expected to set
        // the scale back to 1.
        Time.timeScale = 0;
        PlayerPrefs.SetInt("SelectedVehicle", 1);
        PlayerPrefs.SetString("Level3", "unlocked");
        var menu = Menu();
        Assert.Equal("On", PlayerPrefs.GetString("Audio"));
        Assert.Equal("On", PlayerPrefs.GetString("Start"));
        Assert.False(menu.GetComponent<AudioSource>().mute);
        Assert.Equal(1, Time.timeScale);
        // Car 1 is shown from SelectedVehicle, but with no Vehicle1 key it carries the lock icon.
        Assert.True(menu.Cars[1].activeSelf);
        Assert.True(menu.LockIcon.activeSelf);
        // Levels[0] is level 2, still locked; Levels[1] is level 3.
        Assert.True(menu.LockedLevels[0].activeSelf);
        Assert.False(menu.Levels[0].activeSelf);
        Assert.False(menu.LockedLevels[1].activeSelf);
        Assert.True(menu.Levels[1].activeSelf);
    }

    [Fact]
    public void AudioOffMutes()
    {
        PlayerPrefs.SetString("Start", "On");
        PlayerPrefs.SetString("Audio", "Off");
        Assert.True(Menu().GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void BrowsingStaysWithinTheCars()
    {
        PlayerPrefs.SetString("Vehicle1", "Unlocked");
        var menu = Menu();
        var next = menu.CarsSelection.transform.Find("Next").gameObject;
        var previous = menu.CarsSelection.transform.Find("Previous").gameObject;
        Assert.False(previous.activeSelf);
        // Previous at car 0 and a third Next at car 2 change nothing, so the presses go 0, 0, 1,
        // 2, 2.
        menu.Previous();
        menu.Next();
        Assert.Equal("Select", ButtonText(menu));
        Assert.False(menu.LockIcon.activeSelf);
        menu.Next();
        menu.Next();
        Engine.Step();
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(menu.Cars, c => c.activeSelf));
        Assert.False(next.activeSelf);
        Assert.True(previous.activeSelf);
        // Car 2 has no Vehicle2 key, so its button asks for an ad and the lock shows.
        Assert.Equal("Watch Ad To Unlock", ButtonText(menu));
        Assert.True(menu.LockIcon.activeSelf);
    }

    [Fact]
    public void ALockedCarStaysLockedOffline()
    {
        var menu = Menu();
        // Going offline after Start, the press on locked car 1 shows AdsResult[0] instead of an ad
        // and unlocks nothing.
        Application.internetReachability = NetworkReachability.NotReachable;
        menu.Next();
        menu.SaveSelectedVehicleAndAds();
        Assert.True(menu.AdsResult[0].activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("Vehicle1"));
        Assert.Null(ADManager.lastAd);
    }

    [Fact]
    public void ALockedCarUnlocksAfterTheAdThenIsSelected()
    {
        var menu = Menu();
        menu.Next();
        menu.SaveSelectedVehicleAndAds();
        Assert.Equal("gameplay", ADManager.lastAd);
        Assert.Equal("Unlocked", PlayerPrefs.GetString("Vehicle1"));
        Assert.Equal("Select", ButtonText(menu));
        Assert.True(menu.CarsSelection.activeSelf);
        // The car is now unlocked, so the second press saves it and moves on to mode selection.
        menu.SaveSelectedVehicleAndAds();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicle"));
        Assert.False(menu.CarsSelection.activeSelf);
        Assert.True(menu.ModeSelection.activeSelf);
    }

    [Fact]
    public void TheClickedLevelIsSaved()
    {
        var menu = Menu();
        EventSystem.current.currentSelectedGameObject = menu.Levels[1];
        menu.SaveSelectedLevel();
        Assert.Equal("3", PlayerPrefs.GetString("Level"));
        Assert.False(menu.LevelSelection.activeSelf);
        Assert.True(menu.LoadingScreen.activeSelf);
    }

    [Fact]
    public void TrialLoadsTheLevelAfterSixSeconds()
    {
        bool loaded = false;
        // Scene 1 is swapped for a flag so the load builds nothing; 354 frames, about 5.9 s, fall
        // short of the wait, and 12 more pass it.
        Engine.scenes[1] = () => loaded = true;
        Menu().Trial();
        Assert.True(MenuManager.Trialbool);
        Seconds(5.9f);
        Assert.False(loaded);
        Seconds(0.2f);
        Assert.True(loaded);
    }

    [Fact]
    public void TheOtherButtonsAskForAdsOpenAddressesAndQuit()
    {
        var menu = Menu();
        menu.Backad();
        Assert.Equal("interstitial", ADManager.lastAd);
        menu.Quitad();
        Assert.Equal("gameplay", ADManager.lastAd);
        menu.privacy();
        Assert.Equal("https://privacy.example/", Application.openedURL);
        menu.RateUs();
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURL);
        menu.more();
        Assert.StartsWith("https://play.google.com/store/apps/developer?id=", Application.openedURL);
        Assert.False(Application.quit);
        menu.Exit();
        Assert.True(Application.quit);
    }
}
