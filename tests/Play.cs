/*
 * A base class for the menu tests that routes engine output into a StringWriter and resets the
 * static game and menu fields, since the engine's state lasts from test to test. Begin resets the
 * engine, saves progress and cash and loads a scene. Run then sends commands and returns only what
 * they printed.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the example's scenes and commands, as a player would.</summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Engine.Out = output;
        // A fixed seed makes random rolls repeat in every test.
        Random.InitState(7);
        GameController.isReturnedFromGamePlay = GameController.showDeathScene = GameController.showArrowSlowMotion = false;
        GameController.selectedArrow = MainMenuController.selectedLevel = MainMenuController.selectedMode = 0;
        MainMenuController.currentSelectedGun = MainMenuController.currentSelectedArrow = 0;
        PlayerHealth.isDamageActive = true;
    }

    protected static GameController Game => GameController.instance;
    protected static MainMenuController Menu => MainMenuController.instance;
    protected static int Saved(string key) => PlayerPrefs.GetInt(key);
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static string Screen => Host.Screen();

    /// <summary>
    /// The prefs are written after Engine.Reset and before Host.Load, so the loaded scene sees this
    /// progress and cash.
    /// </summary>
    protected void Begin(int progress = 0, int cash = 0, string scene = "mainmenu")
    {
        Engine.Reset();
        PlayerPrefs.SetInt(PP.levelLockPrefs, progress);
        PlayerPrefs.SetInt(PP.CashPrefs, cash);
        Host.Load(scene);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        // The output length is taken first so that only these commands' text is returned; a
        // failing command fails the test and uses its text as the message.
        int from = output.GetStringBuilder().Length;
        foreach (var command in commands) Assert.True(Host.Command(command), command);
        return output.ToString().Substring(from);
    }

    /// <summary>From the main menu to level n's objective panel.</summary>
    protected void Level(int n, int progress = 0)
    {
        Begin(progress);
        // (n + 3) / 4 gives the mode for level n, e.g. 1 and 4 give 1, 5 gives 2, and 15 gives 4.
        Run("click play", "click " + (n + 3) / 4, "click " + n, "click playgame", "wait 3");
    }

    /// <summary>
    /// Dismisses the objective panel, then fires two shots aimed at the NeckHead target.
    /// </summary>
    protected void ClearWave1() => Run("click Okay", "wait 1", "aim NeckHead", "shoot", "aim NeckHead", "shoot");

    /// <summary>
    /// After the first wave, waits 4.5 seconds more.
    /// </summary>
    protected void ReachWave2() { ClearWave1(); Run("wait 4.5"); }
}
