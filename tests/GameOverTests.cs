/*
 * Tests GameOver1, which shows its hidden menu only once the Player-tagged object is gone, records
 * the level to reload and loads levels from its buttons. Also tests GameOverMenu and
 * GameOverMenu1, which copy the saved kills and wave into Text labels, the latter also keeping a
 * best result.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game-over panel and the results screens.
public class GameOverTests : SceneTest
{
    /// <summary>
    /// Each label is a new object holding only a Text component, for the menus to write into.
    /// </summary>
    static Text Label(string name) => Obj(name).AddComponent<Text>();

    [Fact]
    public void GameOverShowsOnceThePlayerIsGoneAfterTheFirstSecondAndItsButtonsLoad()
    {
        // Level 4 is loaded first, and the later assertion expects LeveleToLoad to become 4.
        Application.LoadLevel(4);
        Host.Step();
        GameObject player = Obj("Player", tag: "Player");
        var over = Obj("GameOver").AddComponent<GameOver1>();
        over.GameOverMenu = Obj("GameOverMenu");
        over.GameOverMenu.active = false;
        Run(0.5f);
        // The player is destroyed at 0.5 s. At 0.9 s the menu is still hidden and nothing is
        // saved; by 1.1 s the menu shows and LeveleToLoad is 4.
        Object.Destroy(player);
        Run(0.4f);
        Assert.False(over.GameOverMenu.active);
        Assert.Equal(0, PlayerPrefs.GetInt("LeveleToLoad"));
        Run(0.2f);
        Assert.True(over.GameOverMenu.active);
        Assert.Equal(4, PlayerPrefs.GetInt("LeveleToLoad"));

        // Refresh must load level 4, and the GameOver1 object no longer exists afterwards. A fresh
        // GameOver1 then checks that Menu loads the scene named Menu.
        over.Refresh();
        Host.Step();
        Assert.Equal(4, Application.loadedLevel);
        Assert.False(over);
        Obj("GameOver").AddComponent<GameOver1>().Menu();
        Host.Step();
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    /// <summary>
    /// After one frame the plain GameOverMenu shows the saved kills and wave as text.
    /// </summary>
    [Fact]
    public void GameOverMenuShowsTheSavedKillsAndWave()
    {
        PlayerPrefs.SetInt("inimigosmortos", 7);
        PlayerPrefs.SetInt("Wave", 3);
        var menu = Obj("GameOverMenu").AddComponent<GameOverMenu>();
        menu.inimigosmortosUi = Label("Kills");
        menu.wavesUi = Label("Waves");
        Host.Step();
        Assert.Equal("7", menu.inimigosmortosUi.text);
        Assert.Equal("3", menu.wavesUi.text);
    }

    /// <summary>
    /// The 7 kills beat the best of 5, so 7 is saved and shown as the new best. The wave of 3 is
    /// below the best of 9, so 9 stays.
    /// </summary>
    [Fact]
    public void AResultBeatingTheBestIsSavedAndShownALowerOneLeavesIt()
    {
        PlayerPrefs.SetInt("inimigosmortos", 7);
        PlayerPrefs.SetInt("Wave", 3);
        PlayerPrefs.SetInt("inimigosmortosBestResult1", 5);
        PlayerPrefs.SetInt("WaveBestResult1", 9);
        var menu = Obj("GameOverMenu").AddComponent<GameOverMenu1>();
        menu.inimigosmortosUi = Label("Kills");
        menu.wavesUi = Label("Waves");
        menu.bestinimigosmortosUi = Label("BestKills");
        menu.bestwavesUi = Label("BestWaves");
        Host.Step();
        Assert.Equal("7", menu.inimigosmortosUi.text);
        Assert.Equal("3", menu.wavesUi.text);
        Assert.Equal(7, PlayerPrefs.GetInt("inimigosmortosBestResult1"));
        Assert.Equal("7", menu.bestinimigosmortosUi.text);
        Assert.Equal(9, PlayerPrefs.GetInt("WaveBestResult1"));
        Assert.Equal("9", menu.bestwavesUi.text);
    }
}
