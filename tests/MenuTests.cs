/*
 * xUnit tests that drive the main menu through Play's Begin and Run commands, then check
 * MainMenuController's panels and buttons, saved PlayerPrefs values and the text the engine
 * printed. Each test first calls Begin or Level, which resets the engine and seeds level progress
 * and cash, so no test depends on another's state. Tests that start gameplay pass through the
 * loading step and then check GameController's static fields.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void PlayOpensModesAndBackAndTimeMove()
    {
        Begin();
        // Run returns only the text the click printed, and Screen adds the current screen listing;
        // at progress 0 the second mode button is listed as locked.
        Assert.Contains("button 1\nbutton 2 (locked)", Run("click play") + Screen);
        Run("click modesback");
        Assert.False(Menu.modeSelectionPanel.activeSelf);
        Run("click play", "click time");
        Assert.True(Menu.levelSelectionPanel.activeSelf);
        Assert.False(Menu.modeSelectionPanel.activeSelf);
    }

    /// <summary>
    /// Each case is progress / 4 + 1 open modes, e.g. 15 / 4 = 3, plus one gives 4.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(3, 1)]
    [InlineData(4, 2)]
    [InlineData(15, 4)]
    public void OneModeOpensForEveryFourLevels(int progress, int open)
    {
        Begin(progress);
        Assert.Equal(open, Menu.modesButtonsList.Count(m => m.GetComponent<Button>().interactable));
    }

    /// <summary>
    /// Buttons are named with absolute level numbers, and levels up to progress + 1 are open, e.g.
    /// progress 5 in mode 2 shows levels 5 to 8 with 5 and 6 open, so the last open one is "6".
    /// </summary>
    [Theory]
    [InlineData(0, 1, 1, "1")]
    [InlineData(3, 1, 4, "4")]
    [InlineData(5, 2, 2, "6")]
    [InlineData(4, 1, 4, "4")]
    [InlineData(15, 4, 3, "15")]
    public void LevelsOpenUpToProgressWithAbsoluteNumbers(int progress, int mode, int open, string last)
    {
        Begin(progress);
        Run("click play", "click " + mode);
        var shown = Menu.levelsButtonList.Where(l => l.activeSelf).ToList();
        // Mode 4 shows only three level buttons; every other mode shows four.
        Assert.Equal(mode == 4 ? 3 : 4, shown.Count);
        Assert.Equal(open, shown.Count(l => l.GetComponent<Button>().interactable));
        // Open buttons come before locked ones, so index open - 1 is the last open button.
        Assert.Equal(last, shown[open - 1].name);
    }

    [Fact]
    public void SavedStarsShow()
    {
        Begin(5);
        // The key joins the stars prefix, the mode and a level number; the expected stars land on
        // the second level button of mode 2.
        PlayerPrefs.SetInt(PP.StarsPrefs + 2 + 5, 2);
        Run("click play", "click 2");
        Assert.Equal(new[] { 0, 2 }, Menu.levelsButtonList.Take(2).Select(l => l.GetComponent<Stars>().stars.Count(s => s.activeSelf)));
    }

    [Fact]
    public void ArchersAreBoughtWithCashAndPlayed()
    {
        Begin(cash: 500);
        // Mode 1, level 1, then the first archer, which is free, so Play shows at once.
        Run("click play", "click 1", "click 1", "click 1");
        Assert.True(Menu.playButtonGo.activeSelf);
        Run("click 2");
        Assert.Equal("300", Menu.priceText.text);
        Assert.True(Menu.buyButton.activeSelf);
        Run("click buy");
        // 500 - 300 leaves 200, and archer 2 is saved under the unlock key with index 1.
        Assert.Equal(200, Saved(PP.CashPrefs));
        Assert.Equal(1, Saved(PP.gunsUnlockPrefs + 1));
        Assert.True(Menu.playButtonGo.activeSelf);
        Assert.True(Shown("particles"));
        Run("click playgame", "wait 2");
        Assert.Equal("archer2", GameObject.Find("archerBody").GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void TooLittleCashOpensWatchAdAndKeepsCash()
    {
        Begin(cash: 200);
        // Archer 3 costs more than 200, so buying fails: cash and the unlock key stay unchanged
        // and the watch-ad panel replaces the 3D showcase.
        Run("click play", "click 1", "click 1", "click 3", "click buy");
        Assert.Equal(200, Saved(PP.CashPrefs));
        Assert.Equal(0, Saved(PP.gunsUnlockPrefs + 2));
        Assert.True(Menu.VP.activeSelf);
        Assert.False(Menu.Objects3D.activeSelf);
    }

    [Fact]
    public void ArrowsAreBoughtAndTheBoughtOneIsPlayed()
    {
        Begin(cash: 300);
        Run("click play", "click 1", "click 1", "click arrows", "click 2");
        Assert.Equal("200", Menu.priceText.text);
        Run("click buyarrow");
        // 300 - 200 leaves 100 cash.
        Assert.Equal(100, Saved(PP.CashPrefs));
        Assert.True(Menu.playButtonGo.activeSelf);
        Run("click playgame", "wait 2");
        // Index 1 is the arrow bought with "click 2", and it is the only one active in gameplay.
        Assert.True(Game.ArcherArrows[1].activeSelf);
        Assert.False(Game.ArcherArrows[0].activeSelf);
    }

    [Fact]
    public void SoundSettingIsSavedAndShownAgain()
    {
        Begin();
        // Clicking the sound-on button mutes, so volume drops to 0.
        Run("click settings", "click soundon", "click closesettings");
        Assert.Equal(0, AudioListener.volume);
        // Reloading the menu shows that the mute was saved and read back.
        Host.Load("mainmenu");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Menu.soundOn[1].activeSelf);
        Assert.DoesNotContain("button soundon", Run("click settings") + Screen);
        Run("click soundoff");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void FreeCashFromAWatchedVideoElseNoVideoPanel()
    {
        Begin(3);
        Assert.Contains("[ad] rewarded video", Run("click freecash", "click watch"));
        Assert.Equal("100", Menu.cashText.text);
        Assert.False(Menu.VP.activeSelf);
        Assert.True(Menu.Objects3D.activeSelf);
        // A second watch gets no video, so the no-video panel opens, and the saved cash stays at
        // 100.
        Run("click freecash", "click watch");
        Assert.True(Menu.NVP.activeSelf);
        Run("click ok");
        Assert.False(Menu.NVP.activeSelf);
        Assert.Equal(100, Saved(PP.CashPrefs));
    }

    [Fact]
    public void PlayLoadsTheChosenLevelAfterASecond()
    {
        Begin(1);
        Run("click play", "click 1", "click 2", "click playgame");
        Assert.True(Menu.loadingPanel.activeSelf);
        // The gameplay scene only loads after the one-second wait, while the loading panel shows.
        Assert.Contains("[scene] gameplay", Run("wait 1"));
        Assert.Equal(2, GameController.levelToLoad);
    }

    [Fact]
    public void LinksOpenTheStorePages()
    {
        Begin();
        var printed = Run("click rateus", "click more");
        Assert.Contains("[url] market://details?id=" + Application.identifier, printed);
        Assert.Contains("[url] market://search?q=pub:cybetec", printed);
    }

    [Fact]
    public void BackShowsTheLoadedAdThenQuits()
    {
        Begin();
        // The first Escape shows the back ad without quitting; only the second quits.
        Assert.Contains("[ad] back ad", Run("key Escape"));
        Assert.False(Engine.quit);
        Assert.Contains("[quit]", Run("key Escape"));
        // Begin resets the engine so the exit button is tested from a fresh menu.
        Begin();
        Run("click exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BackFromGameplayOpensOnModesWithMusic()
    {
        Level(1);
        // After the level ends, "levels" returns to the menu on the mode panel with the music
        // playing.
        Run("click Okay", "wait 20", "click levels");
        Assert.True(Menu.modeSelectionPanel.activeSelf);
        Assert.Equal("0", Menu.cashText.text);
        Assert.False(SoundManager.instance.BackGroundSoundSOurce.mute);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void ShowcaseSlidesToTheChosenStopPoint()
    {
        Begin();
        Run("click play", "click 1", "click 1", "click 3", "click arrows", "click 2", "wait 2");
        // The last argument rounds both values to one decimal place before comparing them.
        Assert.Equal(10, Menu.MainObjectGO.transform.position.x, 1);
        Assert.Equal(5, Menu.MainObjectGo2.transform.position.x, 1);
    }

    [Fact]
    public void LevelPlayButtonChoosesTheLevelThatLoads()
    {
        Begin();
        // The level number is read from the button object's name, here "2".
        Menu.levelplayButtonClick(new GameObject("2").AddComponent<Button>());
        Run("click playgame", "wait 2");
        Assert.Equal(2, GameController.levelToLoad);
        Assert.StartsWith("Level 2:", Game.objectiveText.text);
    }

    [Fact]
    public void ThreadingTutorialLogsFromAChildThread()
    {
        Begin();
        Menu.threadingTutorial();
        // The log comes from another thread and may arrive after the call returns, so the output
        // is polled for up to 2000 ms.
        Assert.True(SpinWait.SpinUntil(() => output.ToString().Contains("[log] Child Thread Started"), 2000));
    }
}
