/*
 * Each test builds menu components on bare objects with Ui and calls their button methods
 * directly. It then checks the loaded level, Time.timeScale, the quit flag and the addresses
 * opened, as recorded by Application and Screen. Time-based loads are tested on both sides of
 * their tim value. Pausing is checked against other timed components to show that paused time does
 * not count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Menu buttons, timed scene loads, the interstitial, pause and the social buttons.
public class MenuTests : SceneTest
{
    static T Ui<T>() where T : MonoBehaviour => Obj(typeof(T).Name).AddComponent<T>();

    [Fact]
    public void ButtonsLoadTheirLevelReloadGoToTheMenuOrQuit()
    {
        var menu = Ui<MenuLoadButtons>();
        Host.Step();
        menu.load(2);
        Host.Step();
        Assert.Equal(2, Application.loadedLevel);
        // Loading a level destroys the objects of the previous one, so the button's own component
        // is expected to be gone.
        Assert.False(menu);

        Ui<sh>().load(4);
        Host.Step();
        Assert.Equal(4, Application.loadedLevel);

        var reload = Ui<refresh>();
        Host.Step();
        // Refresh reloads the level already loaded, 4, and the reloading object goes with the old
        // scene.
        reload.Refresh();
        Host.Step();
        Assert.Equal(4, Application.loadedLevel);
        Assert.False(reload);

        var pause = Ui<PauseMenu>();
        pause.MenuUI = Obj("MenuUI");
        Host.Step();
        // OpenMenu sets timeScale to 0, and Time.timeScale carries across scene loads, so Menu
        // must restore it to 1 before loading the scene named Menu.
        pause.OpenMenu();
        pause.Menu();
        Host.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.False(pause);

        Assert.False(Application.quitRequested);
        Ui<MenuLoadButtons>().Quit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LoadSceneWaitsTimThenLoadsItsOwnOrTheSavedLevel()
    {
        var own = Ui<loadScene1>();
        own.tim = 0.5f;
        own.level = 6;
        // With tim 0.5, the load must not happen by 0.45 s but must have happened by 0.55 s.
        Run(0.45f);
        Assert.Equal(0, Application.loadedLevel);
        Run(0.1f);
        Assert.Equal(6, Application.loadedLevel);

        // loadScene takes its level from the saved LeveleToLoad key. At 1.9 s the level is still 6
        // from the load above, and it becomes 3 by 2.1 s.
        PlayerPrefs.SetInt("LeveleToLoad", 3);
        Ui<loadScene>().tim = 2;
        Run(1.9f);
        Assert.Equal(6, Application.loadedLevel);
        Run(0.2f);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void TheInterstitialGoesOneSecondAfterStartOrAfterObjShows()
    {
        Obj("Intersticial");
        // The object named Intersticial is expected to be removed between 0.9 s and 1.1 s after
        // start.
        Ui<LoadTowaveScene>();
        Run(0.9f);
        Assert.Equal(1, Count("Intersticial"));
        Run(0.2f);
        Assert.Equal(0, Count("Intersticial"));

        Obj("Intersticial");
        var shows = Ui<activeandDestroy>();
        shows.tim = 0.5f;
        shows.obj = Obj("Panel");
        shows.obj.active = false;
        // obj shows between 0.45 s and 0.55 s, and Intersticial goes between 1.4 s and 1.6 s,
        // about one second after obj shows.
        Run(0.45f);
        Assert.False(shows.obj.active);
        Run(0.1f);
        Assert.True(shows.obj.active);
        Run(0.85f);
        Assert.Equal(1, Count("Intersticial"));
        Run(0.2f);
        Assert.Equal(0, Count("Intersticial"));
    }

    [Fact]
    public void DontDestroyKeepsItsObjectThroughALevelLoad()
    {
        GameObject kept = Obj("Music"), other = Obj("Stage");
        kept.AddComponent<DontDestroy>();
        Host.Step();
        Ui<sh>().load(1);
        Host.Step();
        Assert.True(kept);
        Assert.False(other);
    }

    [Fact]
    public void OpenMenuPausesTheGameAndASecondOpenOrRefreshResumesIt()
    {
        var pause = Ui<PauseMenu>();
        pause.MenuUI = Obj("MenuUI");
        var lava = Ui<lavaeruption>();
        var wait = Ui<loadScene1>();
        wait.tim = 1;
        wait.level = 5;
        Run(0.1f);
        Assert.False(pause.MenuUI.active);

        pause.OpenMenu();
        Assert.True(pause.MenuUI.active);
        Assert.Equal(0, Time.timeScale);
        // While the game is paused, the lava timer stays put and the 1 s wait loads nothing
        // through 2 s of Run.
        float timer = lava.timer;
        Run(2);
        Assert.Equal(timer, lava.timer);
        Assert.Equal(0, Application.loadedLevel);

        pause.OpenMenu();
        Assert.False(pause.MenuUI.active);
        Assert.Equal(1, Time.timeScale);
        Run(0.1f);
        Assert.True(lava.timer > timer);

        pause.OpenMenu();
        pause.Refresh();
        Assert.False(pause.MenuUI.active);
        Assert.Equal(1, Time.timeScale);
        // Only unpaused time counts toward the wait: 0.1 + 0.1 + 1 s passes its tim of 1, so level
        // 5 loads even though 2 paused seconds came between.
        Run(1);
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void SocialButtonsOpenTheirAddressesQuitAndPauseFollowsTheApp()
    {
        var social = Ui<Social>();
        Host.Step();
        // -1 is Unity's SleepTimeout.NeverSleep, so the screen is expected never to dim while the
        // game runs.
        Assert.Equal(-1, Screen.sleepTimeout);

        social.youT();
        social.Face();
        social.Twit();
        social.PlayS();
        social.PP();
        // Five distinct addresses are expected, recorded in the order the buttons were called.
        Assert.Equal(5, Application.openedURLs.Distinct().Count());
        Assert.Contains("youtube", Application.openedURLs[0]);
        Assert.Contains("facebook", Application.openedURLs[1]);
        Assert.Contains("twitter", Application.openedURLs[2]);
        Assert.Contains("play.google", Application.openedURLs[3]);
        Assert.Contains("privacidade", Application.openedURLs[4]);
        social.Quit();
        Assert.True(Application.quitRequested);

        // Pausing the application sets timeScale to 0, and resuming sets it back to 1.
        Host.ApplicationPause(true);
        Assert.Equal(0, Time.timeScale);
        Host.ApplicationPause(false);
        Assert.Equal(1, Time.timeScale);
    }
}
