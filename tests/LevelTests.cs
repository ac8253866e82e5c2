/*
 * Plays whole levels through the GameTest driver and checks what they leave behind: printed sound,
 * analytics and vibration lines, the screen text from Commands.Look, player preferences, and the
 * player's and camera's positions. Each test gets a fresh game with in-memory preferences from the
 * base constructor, marks earlier levels complete so the level wanted is level select entry 0, and
 * starts it there or loads it by file name. A check placed between two Play calls sees the game at
 * that moment of its waits, and Play returns only what its own commands printed.
 */
using System.Linq;
using UnityEngine;
using EasyMobile;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void SectionsRunInOrderWithTheirCameraThemeAndMusic()
    {
        // With only the tutorial complete, Level 1 is the last unlocked level, so entry 0 starts
        // it.
        Completed("Tutorial");
        // The outputs of both Play calls are joined so that the music line can be searched for
        // after the later wait.
        string played = StartLevel(0) + Play("wait 0.6");
        Assert.Equal("DaySky", Find<ThemeController>("ThemeController").skySystemController.skyProfile.name);
        Assert.Equal("DayScenery", BackgroundGenerator.Instance.objectToGenerateName);
        // Six seconds after Start, the section-0 music has been announced and the level is still
        // in section 0.
        played += Play("wait 5.4");
        Assert.Contains("[sound] Music: Level1", played);
        Assert.Equal(0, GameManager.Instance.currentSection);
        // Three taps, spaced as in Level1ToLastShot, end the opening dialog; one second later
        // section 1 runs at a 60° field of view.
        Play("tap\nwait 0.5\ntap\nwait 1\ntap\nwait 1");
        Assert.Equal(1, GameManager.Instance.currentSection);
        Assert.Equal(60f, Camera.main.fieldOfView, 0);
        // These are the gate swipes of Level1ToLastShot; after them the level is in section 3 with
        // the field of view widened to 75°.
        Play("wait 3.5\nup\nwait 2\nright\nwait 2\nup\nwait 2\nleft\nwait 2\ndown\ndown\nright\nwait 8");
        Assert.Equal(3, GameManager.Instance.currentSection);
        Assert.Equal(75f, Camera.main.fieldOfView, 0);
    }

    [Fact]
    public void SwipesChangeBandAndOrientationToPassTheGaps()
    {
        Completed("Tutorial");
        StartLevel(0);
        // A band change does not stop a turn under way: upright in the middle band, then flat again.
        Play("wait 6\ntap\nwait 0.5\ntap\nwait 1\ntap\nwait 4.5\nright\nup\nwait 0.3");
        // A height of 6.5 is the middle band reached by "up", and a z angle of 90° is the upright
        // turn from "right".
        Assert.Equal(6.5f, Player.position.y, 2);
        Assert.Equal(90f, Player.eulerAngles.z, 1);
        // "Right" comes 1.7 s after "left"; 0.3 s later the player reads upright again.
        Play("left\nwait 1.7\nright\nwait 0.3");
        Assert.Equal(90f, Player.eulerAngles.z, 1);
        Play("wait 1.7");
        // Passing z 212 with no failed panel shows that these bands and turns fit the gaps.
        Assert.True(Player.position.z > 212f);
        Assert.False(Shown("ChallengeFailedPanel"));
    }

    [Fact]
    public void CrashShowsTheFailedScreenAndRetryRestarts()
    {
        Completed("Tutorial");
        StartLevel(0);
        // Without swipes, the 9 s after the dialog end on the first mid-band horizontal block, and
        // the failure names that block's clone.
        string played = Play("wait 6\ntap\nwait 0.5\ntap\nwait 1\ntap\nwait 9");
        Assert.Contains("level_failed_event obstacle_name=BlockMidHorizontal(Clone)", played);
        Assert.Contains("[vibration] MediumImpact", played);
        Assert.Contains("Buttons: Retry, Menu", Commands.Look());
        Assert.Contains("FailedLabel: Challenge failed", Commands.Look());
        // Position is sampled again one second later to show that movement stopped at the crash.
        float stoppedAt = Player.position.z;
        Play("wait 1");
        Assert.Equal(stoppedAt, Player.position.z);

        // Retry counts one retry, hides the failed panel and puts the player back below z 20.
        Play("click Retry\nwait 1");
        Assert.Equal(1, GameManager.Instance.retries);
        Assert.False(Shown("ChallengeFailedPanel"));
        Assert.True(Player.position.z < 20f);
    }

    [Fact]
    public void ShootingBreaksAShootableBlockOnTheSecondHit()
    {
        LoadByName("Drill");
        // Four seconds into Drill, a tap and a one-second wait land a single hit, which the block
        // survives.
        Play("wait 4\ntap\nwait 1");
        GameObject block = GameObject.Find("Block");
        Assert.NotNull(block);
        // The second hit plays the destruction sound and deactivates the block.
        Assert.Contains("[sound] PitchEffects: WallDestruction", Play("tap\nwait 1"));
        Assert.False(block.activeSelf);
        // With the shootable block's collider off, the next 3 s pass with no failure.
        Assert.False(GameObject.Find("LowerShootableBlock(Clone)").GetComponent<BoxCollider>().enabled);
        Play("wait 3");
        Assert.False(Shown("ChallengeFailedPanel"));
    }

    [Fact]
    public void HoldBoostsAndReleaseSlowsDown()
    {
        LoadByName("Drill");
        // The distance is measured after 0.3 s of holding: 20 units in 0.5 s is 40 units per
        // second.
        Play("wait 4\nhold\nwait 0.3");
        float z = Player.position.z;
        Play("wait 0.5");
        Assert.Equal(20f, Player.position.z - z, 0);
        // While boosting, the flare reads 0.3, the boost notifier is full and the field of view is
        // above 70°.
        Assert.Equal(0.3f, Find<LensFlare>("LensFlare").brightness);
        Assert.Equal(1f, Find<UnityEngine.UI.Image>("BoostNotifier").fillAmount);
        Assert.True(Camera.main.fieldOfView > 70f);
        Play("release\nwait 0.2");
        z = Player.position.z;
        Play("wait 0.5");
        // After release, 7.5 units in 0.5 s is 15 units per second, and the flare is back at 0.1.
        Assert.Equal(7.5f, Player.position.z - z, 0);
        Assert.Equal(0.1f, Find<LensFlare>("LensFlare").brightness);

        // A crash during a boost ends its effects as letting go does.
        Play("hold\nwait 3");
        // Holding for 3 s ends on an obstacle; flare, field of view (60°) and notifier then read
        // their unboosted values.
        Assert.True(Shown("ChallengeFailedPanel"));
        Assert.Equal(0.1f, Find<LensFlare>("LensFlare").brightness);
        Assert.Equal(60f, Camera.main.fieldOfView, 0);
        Assert.Equal(0f, Find<UnityEngine.UI.Image>("BoostNotifier").fillAmount);
    }

    [Fact]
    public void FragmentsAreCountedOnTheHudAndInTheScore()
    {
        Completed("Tutorial", "Level 1");
        // With Tutorial and Level 1 complete, entry 0 is Level 2, and the inputs in these two Play
        // calls together make up Level2Win.
        StartLevel(0);
        Play("wait 5\nup\nwait 1");
        Assert.Contains("Fragments: 1", Commands.Look());
        Play("hold\nwait 1.4\nrelease\ndown\nright\nwait 18");
        // The final score screen reports all three fragments that were collected.
        Assert.Contains("FragmentsCollected: 3", Commands.Look());

        // A short interval between sections leaves the HUD shown when the next section starts.
        Commands.Start(null);
        // In Drill, two taps break the block, and 8 s later the HUD still reads one fragment.
        LoadByName("Drill");
        Play("wait 4\ntap\nwait 1\ntap\nwait 8");
        Assert.Contains("Fragments: 1", Commands.Look());
    }

    [Fact]
    public void TimeUpInATimedLevelShowsTheFailedScreen()
    {
        Completed("Tutorial", "Level 1");
        StartLevel(0);
        // These are the Level2Win swipes without its hold, run over 12 s against Level 2's 6 s
        // limit.
        string played = Play("wait 5\nup\nwait 4\ndown\nright\nwait 3");
        Assert.Contains("level_failed_event obstacle_name=Time Up", played);
        Assert.Contains("Buttons: Retry, Menu", Commands.Look());
        // The time left stops at zero and does not go negative.
        Assert.Equal(0f, LevelSessionController.Instance.getLevelTimeLeft());
    }

    [Fact]
    public void DialogsRevealSkipAndAdvanceAndAreDroppedOnRetry()
    {
        Completed("Tutorial");
        StartLevel(0);
        // At 5.45 s the first dialog is being revealed with its text loop sound.
        Assert.Contains("[sound] EffectsLoop: TextLoop", Play("wait 5.45"));
        string text = GameObject.Find("DialogBox").GetComponent<UnityEngine.UI.Text>().text;
        // The partly revealed text is not empty but is shorter than the full first line.
        Assert.True(text.Length > 0 && text.Length < "The gates are open.".Length);
        // D mid-reveal starts the next dialog alone; a tap mid-reveal shows it whole, the next ends it.
        Play("key D\nwait 0.4\ntap");
        // The second dialog's whole text is shown after the tap.
        Assert.Contains("DialogBox: Collect every fragment.", Commands.Look());
        Play("tap\nwait 1");
        Assert.False(Shown("DialogCanvas"));
        // Ending the dialogs moves the level on to section 1.
        Assert.Equal(1, GameManager.Instance.currentSection);

        // One second after the dialog plus 8 s makes the same 9 s without swipes as the crash
        // test, so Retry is offered.
        Play("wait 8\nclick Retry\nwait 1");
        // After a retry, the level that is loaded holds no dialog sections.
        Assert.DoesNotContain(Find<LevelManager>("LevelManager").level.levelSections, s => s.sectionType == "dialog");
    }

    [Fact]
    public void TutorialPanelsLeadToTheTutorialCompleteScreen()
    {
        // With nothing complete, Continue starts the Tutorial, and the taps end its dialog.
        Play("wait 6\nclick Play\nwait 1\nclick Continue\nwait 5\ntap\nwait 0.5\ntap\nwait 1\ntap\nwait 1");
        Assert.True(Shown("TutorialCanvas"));
        Assert.False(Shown("SwipeTutorial"));
        // A Continue button may exist and still not be pressable, since Button.IsInteractable also
        // checks every CanvasGroup up its hierarchy.
        Assert.Contains("No button Continue can be pressed now.", Play("click Continue"));
        Play("wait 2.3");
        Assert.True(Shown("SwipeTutorial"));
        // Each Continue click dismisses a panel, and the swipes, shots and boost between them pass
        // the steps that follow.
        Play("click Continue\nwait 2\nup\nwait 7\nclick Continue\nwait 1.5\ntap\nwait 0.3\ntap\nwait 8\nclick Continue\nwait 1\nhold\nwait 3\nrelease\nwait 5");
        Assert.True(Shown("CombatTutorial"));
        Assert.False(Shown("BoostTutorial"));
        Play("click Continue\nwait 6");
        Assert.Contains("Buttons: Next, Menu", Commands.Look());
        Assert.Contains("TutorialCompleteLabel: Tutorial complete", Commands.Look());
        // Finishing the tutorial writes its completion flag, which unlocks Level 1.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialComplete"));
    }

    [Fact]
    public void LevelCompleteCountsUpSavesReportsAndUnlocksTheNext()
    {
        // A temporary file as the preferences store lets a second Commands.Start read back what
        // this run saved.
        string prefsFile = System.IO.Path.GetTempFileName();
        Commands.Start(prefsFile);
        Completed("Tutorial");
        StartLevel(0);
        Play(Level1ToLastShot + "\nwait 9");
        // After the boss's last shot and 9 s more, the player leaves at the boost-out speed of 80
        // and is past z 520.
        Assert.Equal(80f, PlayerController.Instance.boostOutSpeed);
        Assert.True(Player.position.z > 520f);
        Play("wait 19");
        string look = Commands.Look();
        Assert.Contains("Buttons: Next, Retry, Menu, Leaderboard", look);
        Assert.Contains("NewHighScore: New high score!", look);
        int score = PlayerPrefs.GetInt("Level 1");
        Assert.True(score > 0);
        // The total shown on screen equals the best stored under the level's name.
        Assert.Contains("TotalScore: " + score, look);
        Assert.Equal(1, PlayerPrefs.GetInt("Level 1Complete"));
        // The leaderboard's local best is checked to equal the saved score.
        GameServices.LoadLocalUserScore("Level 1", (board, best) => Assert.Equal(score, best.value));
        Assert.Contains("[leaderboard] Level 1: best " + score, Play("click Leaderboard"));

        // Next goes on to Level 2, and Level 2 then appears in level select because Level 1 is
        // marked complete.
        Play("click Next\nwait 1");
        Assert.Equal("Level 2", GameManager.Instance.currentLevel.levelName);
        Play("wait 7\nclick Menu\nwait 6\nclick Play\nwait 1\nclick LevelSelect\nwait 1");
        Assert.Contains("LevelTitle: Level 2", Commands.Look());

        // The best is kept for the next start of the program.
        Commands.Start(prefsFile);
        Play("wait 6\nclick Play\nwait 1\nclick LevelSelect\nwait 1");
        Assert.Contains("BestScore: Best : " + score, Commands.Look());
        // The temporary preferences file is deleted when the test ends.
        System.IO.File.Delete(prefsFile);
    }

    [Fact]
    public void GameEndTimelineOpensTheCredits()
    {
        Completed("Tutorial", "Level 1");
        StartLevel(0);
        // Level2Win reaches the complete screen, with no failed panel on the way.
        Play(Level2Win);
        Assert.False(Shown("ChallengeFailedPanel"));
        Play("click Next\nwait 2");
        // GameEnd is loaded as a level in the gameplay scene, and 2 s later its timeline has
        // switched to the credits scene.
        Assert.Equal("GameEnd", GameManager.Instance.currentLevel.levelName);
        Assert.Equal("GameplayScene", Engine.SceneName);
        Play("wait 2");
        Assert.Equal("CreditsScene", Engine.SceneName);
    }

    [Fact]
    public void CutscenePlaysOnFirstPlayAndIsSkippedOnRestart()
    {
        Completed("Tutorial");
        StartLevel(0);
        Play("wait 0.5");
        // During the first 0.5 s of the cutscene the player has not moved.
        Assert.Equal(0f, Player.position.z);
        Play("wait 1");
        Assert.True(Player.position.z > 0f);
        // The player moves while the gameplay panel is still hidden, and the panel appears about a
        // second later.
        Assert.False(Shown("GameplayPanel"));
        Play("wait 1");
        Assert.True(Shown("GameplayPanel"));

        // A restart skips the cutscene, so the panel shows and the player is moving within 0.6 s.
        GameManager.Instance.restartLevel();
        Play("wait 0.6");
        Assert.True(Shown("GameplayPanel"));
        float z = Player.position.z;
        Play("wait 0.1");
        Assert.True(Player.position.z > z);
    }

    [Fact]
    public void EveryThirdRetryShowsAnInterstitialUnlessAdsAreRemoved()
    {
        LoadByName("Level2");
        string played = "";
        for (int i = 0; i < 3; i++)
        {
            // Each round fails within 9 s and retries, and output accumulates across rounds; the
            // count of interstitial lines is 0, 0, then 1.
            played += Play("wait 9\nclick Retry\nwait 0.6");
            Assert.Equal(i == 2 ? 1 : 0, played.Split("[ad] interstitial shown").Length - 1);
        }

        Commands.Start(null);
        // From a fresh start with the purchase set to succeed, RemoveAds is bought before Level2
        // loads.
        InAppPurchasing.SellForTesting(true);
        Play("wait 6\nclick RemoveAds");
        GameManager.Instance.loadLevelByName("Level2");
        played = Play("wait 1");
        for (int i = 0; i < 3; i++) played += Play("wait 9\nclick Retry\nwait 0.6");
        // Three retries after the purchase print no ad line at all.
        Assert.DoesNotContain("[ad]", played);
    }

    [Fact]
    public void ShotsBringTheBossDownAndTheLevelCompletes()
    {
        LoadByName("Boss");
        // The boss is absent when the level loads and arrives with its intro sound, more than 10
        // units ahead of the player.
        Assert.Null(GameObject.Find("Guardian(Clone)"));
        Assert.Contains("[sound] Effects: BossIntro", Play("wait 3\ntap\ntap\nwait 2\ntap\ntap\nwait 1"));
        Assert.True(GameObject.Find("Guardian(Clone)").transform.position.z > Player.position.z + 10f);

        // A boss that is not shot keeps the level from completing.
        Play("wait 20");
        Assert.NotNull(GameObject.Find("Guardian(Clone)"));
        // The boss is still there after 20 s without shots, and the level stays in section 2.
        Assert.Equal(2, GameManager.Instance.currentSection);

        // Five shots 0.3 s apart kill the boss, log the level end and show the complete panel.
        string played = Play("tap\nwait 0.3\ntap\nwait 0.3\ntap\nwait 0.3\ntap\nwait 0.3\ntap\nwait 3");
        Assert.Contains("[sound] EnemyEffects: EnemyDeath", played);
        Assert.Contains("level_end level_name=Boss", played);
        Assert.Null(GameObject.Find("Guardian(Clone)"));
        Assert.True(Shown("ChallengeCompletePanel"));
    }
}
