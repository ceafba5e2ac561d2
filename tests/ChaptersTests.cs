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
        menu.valuetocomplete = new[] { 0, 10, 10, 10, 10, 10, 10 };
        menu.ChapterUnlock = new int[7];
        PlayerPrefs.SetInt("ChaptersUnlocked3", 3);
        PlayerPrefs.SetInt("ChaptersUnlocked4", 12);

        Run(0.1f);
        Assert.Equal(2, carousel.minButtonNum);
        Assert.Equal("3/10", menu.texttounlockCont[3].text);
        Assert.True(menu.texttounlock[3].gameObject.active && menu.texttounlockCont[3].gameObject.active);
        Assert.False(menu.texttounlock[2].gameObject.active || menu.texttounlockCont[4].gameObject.active);

        carousel.buttons[3].position = new Vector3(0.2f, 0, 0);
        Run(0.1f);
        Assert.Equal(3, carousel.minButtonNum);
        Assert.True(menu.texttounlock[4].gameObject.active);
        Assert.False(menu.texttounlockCont[4].gameObject.active);
    }
}
