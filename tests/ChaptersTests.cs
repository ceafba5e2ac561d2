/*
 * Checks the chapter and stage scripts against values saved in PlayerPrefs under
 * ChaptersUnlockedN, Wave and inimigosmortos. The tests cover the carousel's nearest button, which
 * chapter's unlock text shows, which buttons are interactable, how a stage finishes and loads the
 * next level, a random stage pick, and a kill counter's text. Each test writes the saved values
 * first, then steps the host so the scripts read them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChaptersTests : SceneTest
{
    [Fact]
    public void TheChapterNearestTheCentreShowsItsProgressAndTheOthersHide()
    {
        var carousel = Obj("Chapters").AddComponent<asas>();
        carousel.center = Obj("Centre", new Vector3(0, 0, 0)).transform;
        carousel.buttons = new Transform[6];
        // The buttons stand at x = -5.5, -2.5, 0.5, 3.5, 6.5 and 9.5. The one at 0.5, index 2, is
        // nearest the centre at the origin.
        for (int i = 0; i < 6; i++) carousel.buttons[i] = Obj("Chapter" + (i + 1), new Vector3((i - 2) * 3 + 0.5f, 0, 0)).transform;
        var menu = Obj("Menu").AddComponent<missinoschapters>();
        menu.chapeterscontroller = carousel.gameObject;
        menu.texttounlock = new Text[7];
        menu.texttounlockCont = new Text[7];
        for (int i = 0; i < 7; i++)
        {
            menu.texttounlock[i] = Obj("Lock" + i).AddComponent<Text>();
            menu.texttounlockCont[i] = Obj("Counter" + i).AddComponent<Text>();
        }
        // Chapter 0 needs nothing; each later chapter needs 10.
        menu.valuetocomplete = new[] { 0, 10, 10, 10, 10, 10, 10 };
        menu.ChapterUnlock = new int[7];
        // Saved progress: key 3 holds 3, and key 4 holds 12, which is above its 10.
        PlayerPrefs.SetInt("ChaptersUnlocked3", 3);
        PlayerPrefs.SetInt("ChaptersUnlocked4", 12);

        Run(0.1f);
        Assert.Equal(2, carousel.minButtonNum);
        // With index 2 nearest, the texts at index 3 show, and the counter reads 3/10: key 3's
        // value over valuetocomplete[3]. The neighbouring entries stay hidden.
        Assert.Equal("3/10", menu.texttounlockCont[3].text);
        Assert.True(menu.texttounlock[3].gameObject.active && menu.texttounlockCont[3].gameObject.active);
        Assert.False(menu.texttounlock[2].gameObject.active || menu.texttounlockCont[4].gameObject.active);

        // Moving button 3 to x 0.2 makes it nearest. The index 4 lock text then shows, but its
        // counter stays hidden, with key 4 at 12.
        carousel.buttons[3].position = new Vector3(0.2f, 0, 0);
        Run(0.1f);
        Assert.Equal(3, carousel.minButtonNum);
        Assert.True(menu.texttounlock[4].gameObject.active);
        Assert.False(menu.texttounlockCont[4].gameObject.active);
    }

    [Fact]
    public void EachChapterUnlocksWhenTheChapterBeforeReachesItsCount()
    {
        var unlock = Obj("Chapters").AddComponent<Unlockstage>();
        unlock.chapters = new int[7];
        unlock.valuetocomplete = new[] { 0, 5, 5, 5, 5, 5, 5 };
        unlock.chaptersobj = Enumerable.Range(0, 7).Select(i => Obj("Chapter" + i)).ToArray();
        foreach (GameObject chapter in unlock.chaptersobj) chapter.AddComponent<Button>();
        unlock.texttounlock = Enumerable.Range(0, 7).Select(i => Obj("Lock" + i).AddComponent<Text>()).ToArray();
        foreach (Text lockText in unlock.texttounlock) lockText.text = "locked";
        // Keys ChaptersUnlocked1 to 5 hold 5, 4, 9, 0 and 5, against a need of 5 each.
        int[] saved = { 5, 4, 9, 0, 5 };
        for (int i = 1; i <= 5; i++) PlayerPrefs.SetInt("ChaptersUnlocked" + i, saved[i - 1]);

        Host.Step();
        // Chapters 2 to 6 read keys 1 to 5. The values 5, 9 and 5 meet the 5 needed, so those
        // chapters get interactable buttons and a single-space lock text. The values 4 and 0 fall
        // short and stay locked.
        Assert.Equal(new[] { true, false, true, false, true }, unlock.chaptersobj.Skip(2).Select(c => c.GetComponent<Button>().interactable));
        Assert.Equal(new[] { " ", "locked", " ", "locked", " " }, unlock.texttounlock.Skip(2).Select(t => t.text));
    }

    [Fact]
    public void TheStageFinishesOnceTheLastWaveIsClearedAndLoadsTheNextLevel()
    {
        // stagelevel 2 ties this stage to key ChaptersUnlocked2, which finishing raises from 6 to
        // 7.
        Obj("definestage").AddComponent<defineStage>().stagelevel = 2;
        var waves = Obj("Waves").AddComponent<Waves>();
        // At Wave 3 the stage does not finish. At Wave 5, the last entry, it finishes only once no
        // Enemy-tagged object remains.
        waves.wavestoboss = new[] { 3, 5 };
        var finish = Obj("Finish").AddComponent<StageFinish>();
        finish.waveobj = waves.gameObject;
        finish.anim = Obj("Cleared").AddComponent<Animator>();
        finish.anim.gameObject.active = false;
        finish.level = 4;
        PlayerPrefs.SetInt("ChaptersUnlocked2", 6);
        PlayerPrefs.SetInt("Wave", 3);
        Run(2.5f);
        Assert.False(finish.anim.gameObject.active);

        GameObject enemy = Obj("Enemy", tag: "Enemy");
        PlayerPrefs.SetInt("Wave", 5);
        Run(2.5f);
        Assert.False(finish.anim.gameObject.active);
        Object.Destroy(enemy);
        Run(0.1f);
        // 0.1 s after the last enemy goes, the cleared animation shows. Within a further 2.8 s the
        // key rises to 7, and level 4 is loaded only between 2.9 and 3.1 s after the enemy went.
        Assert.True(finish.anim.gameObject.active);
        Run(2.8f);
        Assert.Equal((7, 0), (PlayerPrefs.GetInt("ChaptersUnlocked2"), Application.loadedLevel));
        Run(0.2f);
        Assert.Equal((7, 4), (PlayerPrefs.GetInt("ChaptersUnlocked2"), Application.loadedLevel));
    }

    [Fact]
    public void TheRandomlyPickedStageIsShown()
    {
        var change = Obj("Stages").AddComponent<Changestage>();
        change.maxrand = 3;
        change.stage = Enumerable.Range(0, 3).Select(i => Obj("Stage" + i)).ToArray();
        foreach (GameObject stage in change.stage) stage.active = false;
        Host.Step();
        // For maxrand 3, rand must be 0, 1 or 2, and only the stage at that index is turned on.
        Assert.InRange(change.rand, 0, 2);
        Assert.Equal(new[] { change.stage[change.rand] }, change.stage.Where(s => s.active));
    }

    [Fact]
    public void TheKillCounterFollowsTheSavedKills()
    {
        PlayerPrefs.SetInt("inimigosmortos", 4);
        var counter = Obj("Kills").AddComponent<ContadorInimigosMortos>();
        counter.continterf = Obj("KillText").AddComponent<Text>();
        Host.Step();
        // The text follows each change of inimigosmortos on the next step.
        Assert.Equal("4", counter.continterf.text);
        PlayerPrefs.SetInt("inimigosmortos", 5);
        Host.Step();
        Assert.Equal("5", counter.continterf.text);
    }
}
