/*
 * Covers the character shop and select screens, whose state lives in PlayerPrefs. Buying spends
 * the saved Coins and marks a character owned, and only owned characters can be selected.
 * Counters, previews and lock banners follow the saved values from frame to frame. A dragged
 * preview turns and comes back when released, and the stage spawns the selected character. Each
 * test saves its PlayerPrefs before the first Host.Step, so the components find them when they
 * start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    // The names of the objects of the list that show.
    static string Shown(GameObject[] list) => string.Join(",", list.Where(o => o != null && o.active).Select(o => o.name));

    [Fact]
    public void TheShopSpendsCoinsOnALockedCharacterAndSelectsOnlyOwnedOnes()
    {
        PlayerPrefs.SetInt("Coins", 100);
        var shop = Obj("Shop").AddComponent<ComprarChar>();
        shop.dinheirotxt = Obj("Coins").AddComponent<Text>();
        shop.PlayerAberto = new int[4];
        // Prices are 0, 0, 40 and 80 against 100 saved coins, and every entry of PlayerAberto
        // starts at zero.
        shop.PlayerValue = new[] { 0, 0, 40, 80 };
        Host.Step();
        // Character 1 is owned after the first frame, although PlayerAberto started all zero.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerAberto1"));
        Assert.Equal("100", shop.dinheirotxt.text);

        shop.Comprar(2);
        Host.Step();
        // Buying 2 costs 40: 100 − 40 = 60 coins, 2 is owned, and the text shows 60 after the next
        // frame.
        Assert.Equal((60, 1, "60"), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("PlayerAberto2"), shop.dinheirotxt.text));
        shop.Comprar(2);
        shop.Comprar(3);
        // Buying 2 again takes nothing, and 3 at 80 is refused with only 60 coins.
        Assert.Equal((60, 0), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("PlayerAberto3")));

        shop.Select(3);
        // Locked 3 can't be selected; owned 2 can.
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerSelecionado"));
        shop.Select(2);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerSelecionado"));
    }

    [Fact]
    public void TheCoinCounterFollowsTheSavedCoins()
    {
        PlayerPrefs.SetInt("Coins", 7);
        var counter = Obj("CoinCounter").AddComponent<ContadorDeDinheiro>();
        counter.moedasDisplay = Obj("Coins").AddComponent<Text>();
        Host.Step();
        Assert.Equal("7", counter.moedasDisplay.text);
        PlayerPrefs.SetInt("Coins", 12);
        // The counter reads Coins again on later frames, not only at start.
        Host.Step();
        Assert.Equal("12", counter.moedasDisplay.text);
    }

    [Fact]
    public void SelectShowsOnePreviewItsNameAndItsLockUntilBought()
    {
        PlayerPrefs.SetInt("PlayerAberto1", 1);
        PlayerPrefs.SetInt("PlayerAberto3", 1);
        var select = Obj("Select").AddComponent<SelectChar>();
        select.target = Obj("Target", new Vector3(2, 0, 0));
        select.Players = Enumerable.Range(0, 8).Select(i => Prefab("P" + i)).ToArray();
        select.PlayerAberto = new int[8];
        select.names = new GameObject[8];
        select.unlockers = new GameObject[8];
        select.unlockersMoney = new GameObject[8];
        // The name and lock objects exist only under these names while the arrays hold nulls; the
        // assertions below show SelectChar finds them. Only 7 has a money lock.
        for (int i = 1; i < 8; i++) { Obj("Unlock" + i); Obj("Name" + i); }
        Obj("UnlockMoney7");

        Run(0.1f);
        // Character 1 is previewed first, at the Target's position.
        Assert.Equal(new Vector3(2, 0, 0), Host.FindAll("P1(Clone)").Single().transform.position);
        Assert.Equal("Name1", Shown(select.names));
        Assert.Equal("", Shown(select.unlockers) + Shown(select.unlockersMoney));

        select.Select(2);
        Host.Step();
        // Selecting 2 replaces the preview and shows its lock; because 2 is locked,
        // PlayerSelecionado still reads 0.
        Assert.Equal((0, 1), (Count("P1(Clone)"), Count("P2(Clone)")));
        Assert.Equal(("Name2", "Unlock2"), (Shown(select.names), Shown(select.unlockers)));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerSelecionado"));

        select.Select(3);
        Host.Step();
        Assert.Equal(("Name3", "", 3), (Shown(select.names), Shown(select.unlockers), PlayerPrefs.GetInt("PlayerSelecionado")));

        select.Select(7);
        Host.Step();
        Assert.Equal("UnlockMoney7", Shown(select.unlockersMoney));
        PlayerPrefs.SetInt("PlayerAberto7", 1);
        // Saving 7 as owned hides its lock on the next frame.
        Host.Step();
        Assert.Equal("", Shown(select.unlockers) + Shown(select.unlockersMoney));
    }

    [Fact]
    public void TheSelectSceneStartsWithCharacterOne()
    {
        PlayerPrefs.SetInt("PlayerSelecionado", 5);
        Obj("Reset").AddComponent<selectfistchar>();
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerSelecionado"));
    }

    [Fact]
    public void DraggingThePreviewTurnsItAndReleasingTurnsItBack()
    {
        Obj("Camera", new Vector3(0, 0, -10), "MainCamera").AddComponent<Camera>();
        GameObject preview = Box("Preview", Vector3.zero, new Vector3(1, 2, 1), "Player");
        var turn = Obj("Turntable").AddComponent<rotate1>();
        turn.obj = preview;
        turn.speed = 300;
        turn.speed1 = 10;
        Axis("Mouse X", 1);

        Input.mousePosition = new Vector3(10, 10, 0);
        Input.SetMouseButtonDown(0);
        Run(0.1f);
        // A press at (10, 10) misses the preview, so it keeps facing +z.
        Assert.Equal(new Vector3(0, 0, 1), preview.transform.forward);
        Input.SetMouseButtonUp(0);
        Host.Step();

        Input.mousePosition = new Vector3(640, 360, 0);
        Input.SetMouseButtonDown(0);
        Run(0.25f);
        Vector3 f = preview.transform.forward;
        // A press at the centre of the 1280x720 screen hits the preview from the camera at z =
        // -10, and dragging with Mouse X at 1 turns it about y.
        Assert.True(f.x < -0.9f && System.Math.Abs(f.y) < 1e-4f, "turned about y: " + f);

        Input.SetMouseButtonUp(0);
        Run(2);
        // Two seconds after release it faces +z again.
        Assert.Equal(new Vector3(0, 0, 1), preview.transform.forward);
    }

    [Fact]
    public void EachReleaseFlipsTheButtonBetweenPressedAndNormal()
    {
        GameObject button = Obj("Button");
        Animator anim = button.AddComponent<Animator>();
        var toggle = button.AddComponent<releasebooton>();
        Host.Step();
        toggle.release();
        Assert.Equal((true, "Pressed"), (toggle.apertado, anim.trigger));
        toggle.release();
        Assert.Equal((false, "Normal"), (toggle.apertado, anim.trigger));
    }

    [Fact]
    public void TheStageSpawnsTheSelectedCharacterAtTheSpawner()
    {
        PlayerPrefs.SetInt("PlayerSelecionado", 2);
        var spawner = Obj("Spawner", new Vector3(3, 1, 0)).AddComponent<SpawnPlayers>();
        // Four hero prefabs, one per index of Player; PlayerSelecionado 2 picks Hero2.
        for (int i = 0; i < 4; i++) spawner.Player[i] = Prefab("Hero" + i, "Player");
        Host.Step();
        GameObject hero = Host.FindAll("Hero2(Clone)").Single();
        Assert.Equal((new Vector3(3, 1, 0), "Player"), (hero.transform.position, hero.tag));
        Assert.Equal(0, Count("Hero0(Clone)") + Count("Hero1(Clone)") + Count("Hero3(Clone)"));
    }
}
