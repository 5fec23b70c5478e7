/*
 * Plays scripted levels of the game and checks its rules: wave pacing, enemy fire, hit counting,
 * health, winning and losing, saved progress, ads and scene changes. Each test starts through
 * Level or Begin, drives play with Run commands such as click, wait, aim and shoot, and then
 * checks UI objects, saved prefs, Time.timeScale or the printed lines that Run returns. LevelNow
 * and Walking read the live level and whether the player's path movement is playing.
 */
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    static LevelController LevelNow => LevelController.instance;
    /// <summary>
    /// True while the player's splineMove tween plays, that is, while the player walks between
    /// waypoints; tween is null until StartMove has run, so read this only after the level has
    /// begun moving the player.
    /// </summary>
    static bool Walking => GameObject.Find("FPS Player").GetComponent<splineMove>().tween.IsPlaying();

    [Fact]
    public void LevelStartsThenFreezesUntilOkay()
    {
        Level(1);
        Assert.Contains("text objectiveText: Level 1:", Screen);
        Assert.Contains("text remainingEnemiesText: 0/4", Screen);
        // The objective panel holds the game at timeScale 0 until Okay is clicked.
        Assert.Equal(0, Time.timeScale);
        Run("click Okay");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.objectivePanel.activeSelf);
    }

    [Fact]
    public void TimeAttackIsLostOnceWhenTheTimerRunsOut()
    {
        // Level 4 with 3 as the second argument is the time-attack case here: no health bar, and
        // the timer reads 15 after 4.5 seconds of play.
        Level(4, 3);
        Assert.False(Game.healthGO.activeSelf);
        Run("click Okay", "wait 4.5");
        Assert.Equal("15", Game.timerText.text);
        // Huge health stops enemy fire from ending the level first, so only the timer can lose it.
        PlayerHealth.instance.health = 10000;
        Run("wait 18");
        Assert.True(Game.losePanel.activeSelf);
        Assert.Equal("0", Game.timerText.text);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PlayerStopsForEachWaveAndAClearedWaveSendsItOn(bool playerIsStatic)
    {
        Level(1);
        Run("click Okay", "wait 1");
        Assert.False(Walking);
        Assert.True(LevelNow.waves[0].activeSelf);
        Assert.False(LevelNow.waves[1].activeSelf);
        LevelNow.PlayerPositionIsStatic = playerIsStatic;
        // Two headshots clear wave 0; a moving player then walks on while wave 1 waits, and a
        // static player gets wave 1 at once.
        Run("aim NeckHead", "shoot", "aim NeckHead", "shoot");
        Assert.Equal(!playerIsStatic, Walking);
        Assert.Equal(playerIsStatic, LevelNow.waves[1].activeSelf);
        // Either way, wave 1 is up within 4 seconds.
        Run("wait 4");
        Assert.True(LevelNow.waves[1].activeSelf);
    }

    [Fact]
    public void SoldiersFireBurstsThenMoveOn()
    {
        Level(1);
        var soldier = LevelNow.waves[0].transform.GetChild(1);
        Assert.Contains("[sound] fire", Run("click Okay", "wait 2.5"));
        Assert.Equal(5, Object.FindObjectsOfType<BulletDamage>().First().bulletDamage);
        Vector3 toPlayer = (GameObject.Find("FPS Player").transform.position - soldier.position).normalized;
        // A dot product above 0.9 means the soldier faces within about 26 degrees of the player,
        // since acos(0.9) is about 25.8 degrees.
        Assert.True(Vector3.Dot(soldier.forward, toPlayer) > 0.9f);
        Run("wait 3");
        Assert.Equal(-6, soldier.position.x, 1);
    }

    [Fact]
    public void HelicopterFiresOnlyInItsZoneAndItsWreckExplodes()
    {
        Level(1);
        ReachWave2();
        var rotor = GameObject.Find("rotor").transform;
        Quaternion turn = rotor.localRotation;
        // The helicopter holds fire for its first half second while its rotor already turns, fires
        // within the next 3 seconds, and stops once 6 more seconds take it out of its zone.
        Assert.DoesNotContain("[sound] helifire", Run("wait 0.5"));
        Assert.NotEqual(turn.x, rotor.localRotation.x);
        Assert.Contains("[sound] helifire", Run("wait 3"));
        PlayerHealth.instance.health = 10000;
        Run("wait 6");
        Assert.DoesNotContain("[sound] helifire", Run("wait 1"));
        Run("aim Metal", "shoot");
        Assert.False(Shown("helicopter"));
        Assert.True(Shown("wreck"));
        Run("wait 1.5");
        Assert.True(Shown("explosion"));
        Run("wait 2");
        Assert.False(Shown("wreck"));
    }

    [Fact]
    public void BoardsAppearAndAHitCountsOnce()
    {
        Level(1);
        ReachWave2();
        Run("wait 1");
        Assert.True(Shown("C1"));
        // Hitting board C1 logs C2 and counts one enemy; shooting C2 afterwards leaves the count
        // at 3/4, so the boards count only once.
        Assert.Contains("[log] C2", Run("aim C1", "shoot"));
        Assert.Equal("3/4", Game.remainingEnemiesText.text);
        Run("aim C2", "shoot");
        Assert.Equal("3/4", Game.remainingEnemiesText.text);
    }

    [Fact]
    public void HitsKillHeadshotsShowAndTheLastKillSlowsTime()
    {
        Level(1);
        // A shot at the ground kills nothing, so the count stays at 0/4.
        Run("click Okay", "wait 1", "aim ground", "shoot");
        Assert.Equal("0/4", Game.remainingEnemiesText.text);
        Run("aim Body", "shoot");
        Assert.Equal("1/4", Game.remainingEnemiesText.text);
        Assert.False(Game.popupTextGo.activeSelf);
        Assert.True(Shown("deadBody"));
        // The headshot that clears the wave pops up HeadShot++; for the next few seconds time runs
        // at 0.25, the pause button is hidden and player damage is off.
        Assert.Contains("[sound] headshot", Run("aim NeckHead", "shoot"));
        Assert.Equal("HeadShot++", Game.popupTextGo.GetComponent<Text>().text);
        Run("wait 0.1");
        Assert.Equal(0.25f, Time.timeScale);
        Assert.False(Shown("pause"));
        Assert.False(PlayerHealth.isDamageActive);
        Run("wait 3");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("pause"));
        Assert.True(PlayerHealth.isDamageActive);
        Run("wait 2");
        Assert.False(Shown("deadBody"));
    }

    [Fact]
    public void OnlyTheStruckEnemyTakesTheHit()
    {
        Level(1);
        string shot = Run("click Okay", "wait 1", "aim NeckHead", "shoot");
        // Split gives one more piece than there are matches, so 2 pieces means the headshot sound
        // played exactly once.
        Assert.Equal(2, shot.Split("[sound] headshot").Length);
        Assert.Equal("1/4", Game.remainingEnemiesText.text);
    }

    /// <summary>
    /// With 2 as the second Level argument, losing offers no rewarded video, and with 3 it does; in
    /// both rows a loss freezes time and mutes all sound.
    /// </summary>
    [Theory]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void BulletsTakeHealthUntilTheLevelIsLost(int progress, bool videoOffer)
    {
        Level(1, progress);
        Run("click Okay", "wait 4");
        Assert.InRange(Game.healthImage.fillAmount, 0.05f, 0.95f);
        Run("wait 12");
        Assert.Equal(videoOffer, Game.VP.activeSelf);
        Assert.True(Game.losePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
    }

    /// <summary>
    /// Each row gives the level, the second Level argument, the health left at the final shot, the
    /// saved unlock value and the stars: 100 health earns 3 stars, 60 earns 2 and 40 earns 1.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 100, 1, 3)]
    [InlineData(1, 3, 60, 3, 2)]
    [InlineData(15, 14, 40, 14, 1)]
    public void WinUnlocksFromTheNewestLevelPaysAndSavesStars(int level, int progress, float health, int unlocked, int stars)
    {
        Level(level, progress);
        ReachWave2();
        Run("wait 1", "aim C1", "shoot");
        PlayerHealth.instance.health = health;
        Assert.Contains("[sound] win", Run("aim Metal", "shoot"));
        Assert.True(SoundManager.instance.BackGroundSoundSOurce.mute);
        Assert.Equal(unlocked, Saved(PP.levelLockPrefs));
        // Saved cash is 100 plus 10 per level: 110 for level 1 and 250 for level 15.
        Assert.Equal(100 + 10 * level, Saved(PP.CashPrefs));
        // The key joins the prefix with two integers: (level + 3) / 4 groups the levels by four,
        // and level - 1 follows it, so level 1 reads the prefix plus "10", and level 15 reads the
        // prefix plus "414" (18 / 4 = 4, then 14).
        Assert.Equal(stars, Saved(PP.StarsPrefs + (level + 3) / 4 + (level - 1)));
        Run("wait 4");
        Assert.True(Game.winPanel.activeSelf);
        // Calling showLosePanelBefore after a win must not open the lose panel, even 3 seconds
        // later.
        Game.showLosePanelBefore();
        Run("wait 3");
        Assert.False(Game.losePanel.activeSelf);
    }

    [Fact]
    public void PauseFreezesAndMutesResumeRestoresTheSavedSound()
    {
        Level(1);
        Run("click Okay", "click pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Run("click resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Game.pausePanel.activeSelf);
    }

    [Fact]
    public void LeavingShowsAnInterstitialPastTwoLevelsAndHomeSkipsModes()
    {
        Level(1, 3);
        // With 3 as the second argument, a restart after the 20-second loss shows an interstitial
        // and opens mode selection; with 2, going home shows no ad and skips mode selection.
        Assert.Contains("[ad] interstitial", Run("click Okay", "wait 20", "click restart"));
        Assert.True(Menu.modeSelectionPanel.activeSelf);
        Level(1, 2);
        Assert.DoesNotContain("[ad]", Run("click Okay", "click pause", "click home"));
        Assert.False(Menu.modeSelectionPanel.activeSelf);
    }

    /// <summary>
    /// A watched video raises the saved unlock from 3 to 4 but leaves 15 at 15.
    /// </summary>
    [Theory]
    [InlineData(3, 4)]
    [InlineData(15, 15)]
    public void AWatchedVideoAfterALossUnlocksALevel(int progress, int unlocked)
    {
        Level(1, progress);
        Assert.Contains("[ad] rewarded video", Run("click Okay", "wait 20", "click watch"));
        Assert.Equal(unlocked, Saved(PP.levelLockPrefs));
        Assert.True(Menu.modeSelectionPanel.activeSelf);
    }

    [Fact]
    public void StartNewLevelReloadsOnTheButtonsLevel()
    {
        Level(1);
        // The name of the button's object, "3", picks the level that is loaded again.
        Game.startnewlevel(new GameObject("3").AddComponent<Button>());
        Run("wait 0.1");
        Assert.Equal(3, GameController.levelToLoad);
        Assert.StartsWith("Level 3:", Game.objectiveText.text);
    }

    [Fact]
    public void HealthBarShowsHitPointsOverMaximum()
    {
        Level(1);
        GameObject.Find("FPS Player").GetComponent<FPSPlayer>().hitPoints = 40;
        Game.calculatingHealth();
        // 40 hit points over the maximum of 100 fill the bar to 0.4.
        Assert.Equal(0.4f, Game.healthImage.fillAmount, 3);
    }

    [Fact]
    public void CrosshairIsRedOverFleshOnly()
    {
        Level(1);
        Run("click Okay", "wait 1", "aim Body");
        // The expected line embeds Color.ToString, so it matches whatever format that method
        // prints.
        Assert.Contains("image AimObject: 1 " + Color.red, Screen);
        Assert.True(RedDot.instance.sendHitObjectBoolean());
        Run("aim ground");
        Assert.Contains("image AimObject: 1 " + Color.white, Screen);
        Assert.False(RedDot.instance.sendHitObjectBoolean());
    }

    [Fact]
    public void ArrowModelExplosionsAimAndPopup()
    {
        Level(1);
        GameController.selectedArrow = 1;
        Game.selectArrow();
        // Selecting arrow 1 shows only the second arrow model.
        Assert.Equal(new[] { false, true }, Game.ArcherArrows.Select(a => a.activeSelf));
        Game.makeExplosion(new Vector3(1, 2, 3));
        Game.makeExplosionBlast(Vector3.zero);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("explosion").transform.position);
        Assert.True(Shown("explosionBlast"));
        Game.AimObject.SetActive(false);
        Game.enableAimObject();
        Assert.True(Game.AimObject.activeSelf);
        Run("click Okay");
        Game.PopUpTextDisplay("Health++");
        Assert.True(Game.popupTextGo.activeSelf);
        Run("wait 2.6");
        Assert.False(Game.popupTextGo.activeSelf);
    }

    [Fact]
    public void OneSoundManagerThroughSceneLoads()
    {
        Begin();
        var first = SoundManager.instance;
        // Clicking through the menus into a game and then loading the main menu again must keep
        // the first SoundManager and add no second one.
        Assert.Contains("[sound] click", Run("click play", "click 1", "click 1", "click playgame", "wait 2"));
        Host.Load("mainmenu");
        Assert.Same(first, SoundManager.instance);
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
    }

    [Fact]
    public void BulletsFlyForwardAndAreRemovedAfterTenSeconds()
    {
        Level(1);
        Run("click Okay", "wait 2");
        PlayerHealth.instance.health = 10000;
        var bullet = Object.FindObjectsOfType<MoverBullet>().Last().transform;
        Vector3 from = bullet.position;
        Run("wait 0.02");
        // 0.5 units over 0.02 seconds is a speed of 25 units a second.
        Assert.Equal(0.5f, Vector3.Distance(from, bullet.position), 3);
        Assert.True(Vector3.Dot(bullet.position - from, bullet.forward) > 0);
        // 10.1 seconds is past the ten-second lifetime; the destroyed bullet then compares equal
        // to null.
        Run("wait 10.1");
        Assert.True(bullet == null);
    }

    [Fact]
    public void AboutHalfTheSoldiersSpeak()
    {
        Level(1);
        // Twenty copies of wave 0 are switched on at once, and the voiceover lines are counted as
        // pieces minus one; the wide band from 10 to 30 allows for chance in which soldiers speak.
        for (int i = 0; i < 20; i++) Object.Instantiate(Game.levelsPrefabs[0].GetComponent<LevelController>().waves[0]).SetActive(true);
        int spoken = Run("wait 0.02").Split("[sound] voiceover").Length - 1;
        Assert.InRange(spoken, 10, 30);
    }
}
