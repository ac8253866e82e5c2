/*
 * Checks single game rules in two ways. Some tests build components directly and drive them with
 * MessageDispatcher messages and Engine.Run. Others load Drill or Boss through GameTest, spawn
 * objects from PoolKit pools at chosen positions, and look for the failed panel or for screen
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.ootii.Messages;
using EZCameraShake;
using HellTap.PoolKit;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void ASessionIsTimedForAnyNonZeroLimit()
    {
        // Any nonzero limit counts as timed, even -1; only zero gives an untimed session.
        Assert.False(new LevelSessionController.LevelSession(3, 0).timed);
        Assert.True(new LevelSessionController.LevelSession(3, 10).timed);
        Assert.True(new LevelSessionController.LevelSession(3, -1).timed);
    }

    /// <summary>
    /// Builds a bare session controller on a new object and starts session 0 with the given limit;
    /// tests then drive it only by messages.
    /// </summary>
    static LevelSessionController Session(int timeLimit)
    {
        LevelSessionController session = new GameObject("LevelSession").AddComponent<LevelSessionController>();
        session.startNewSession(0, timeLimit);
        return session;
    }

    [Fact]
    public void TheCountdownStopsAtZeroSendsTimeUpOnceAndPauses()
    {
        int timeUps = 0;
        MessageDispatcher.AddListener("Time Up", m => timeUps++);
        // A 1 s limit run for 2 s sends Time Up once, and the time left stops at zero.
        LevelSessionController session = Session(1);
        MessageDispatcher.SendMessage("Start Count Down");
        Engine.Run(2f);
        Assert.Equal(1, timeUps);
        Assert.Equal(0f, session.getLevelTimeLeft());

        // The limit is restarted at 5 s, with 1 s counted and 1 s paused, so 4 s remain.
        session.startNewSession(0, 5);
        MessageDispatcher.SendMessage("Start Count Down");
        Engine.Run(1f);
        MessageDispatcher.SendMessage("Pause Count Down");
        Engine.Run(1f);
        Assert.Equal(4f, session.getLevelTimeLeft(), 1);
    }

    [Fact]
    public void TheTimerPausesAndResumesOnlyWhenItWasRunning()
    {
        LevelSessionController session = Session(0);
        // Resume before any start counts nothing, so the time stays 0.
        MessageDispatcher.SendMessage("Resume Timer");
        Engine.Run(1f);
        Assert.Equal(0f, session.getLevelTime());
        MessageDispatcher.SendMessage("Start Timer");
        Engine.Run(1f);
        MessageDispatcher.SendMessage("Pause Timer");
        Engine.Run(1f);
        MessageDispatcher.SendMessage("Resume Timer");
        Engine.Run(1f);
        // The timer runs 1 s, pauses 1 s and resumes 1 s, so 2 s are counted.
        Assert.Equal(2f, session.getLevelTime(), 1);
    }

    [Fact]
    public void ScoreIsFragmentsPerSecondTimesAThousandAndAnEqualScoreIsANewBest()
    {
        LoadByName("Drill");
        LevelSessionController.LevelSession session = LevelSessionController.Instance.getLevelSession();
        // 12 fragments in 6 s is 2 a second, times 1000, a score of 2000.
        session.FragmentsCollected = 12;
        session.TimeElapsed = 6f;
        PlayerPrefs.SetInt("Drill", 2000);
        UIManager.Instance.showChallengeCompleteScreen(true);
        Play("wait 3");
        Assert.Contains("TotalScore: 2000", Commands.Look());
        // A score equal to the stored best of 2000 counts as a new high score.
        Assert.Contains("NewHighScore: New high score!", Commands.Look());

        PlayerPrefs.SetInt("Drill", 3000);
        UIManager.Instance.showChallengeCompleteScreen(true);
        Play("wait 3");
        // Against a best of 3000, the stored best is shown and no new high score.
        Assert.Contains("HighScore: Best  3000", Commands.Look());
    }

    [Fact]
    public void ALevelUnlocksWhenTheOneBeforeIsCompleteAndTheFirstIsAlwaysOpen()
    {
        // With only Level 1 complete, the Tutorial is open as the first level, Level 1 is locked
        // because the Tutorial is not complete, and Level 2 is open.
        Completed("Level 1");
        Play("wait 6");
        MenuLevel[] levels = GameManager.Instance.levels.levels;
        Assert.Equal(new[] { false, true, false }, levels.Select(l => l.locked));
        Play("click Play\nwait 1\nclick LevelSelect\nwait 1");
        // A locked level does not appear in level select.
        Assert.DoesNotContain("LevelTitle: Level 1", Commands.Look());
    }

    [Fact]
    public void TheLastLevelLeadsToGameEndAndAnUnlistedLevelToNothing()
    {
        Play("wait 6");
        // Drill is not in the level list, so asking for the next level leaves the game in the main
        // menu.
        GameManager.Instance.currentLevel = new MenuLevel { levelName = "Drill", fileName = "Drill" };
        GameManager.Instance.loadNextLevel();
        Play("wait 1");
        Assert.Equal("MainMenu", Engine.SceneName);

        // The last listed level leads on to GameEnd in the gameplay scene.
        GameManager.Instance.currentLevel = GameManager.Instance.levels.levels[2];
        GameManager.Instance.loadNextLevel();
        Play("wait 1");
        Assert.Equal("GameEnd", GameManager.Instance.currentLevel.levelName);
        Assert.Equal("GameplayScene", Engine.SceneName);
    }

    [Fact]
    public void AdjacentDialogSectionsAreAllDropped()
    {
        // With skip story on, every dialog section is dropped, including neighbouring ones,
        // leaving only the boss fight.
        PlayerPrefs.SetInt("SKIPSTORYOPTION", 1);
        LoadByName("Boss");
        List<LevelSection> sections = Find<LevelManager>("LevelManager").level.levelSections;
        Assert.Equal(new[] { "bossFight" }, sections.Select(s => s.sectionType));
    }

    [Fact]
    public void BulletsPassABlockOnlyInsideItsGapBand()
    {
        LoadByName("Drill");
        // A mid-band horizontal block is spawned at z 20, and bullets at z 10 are fired at five
        // heights.
        PoolKit.GetPool("LevelItemsPool").SpawnGO("BlockMidHorizontal", new Vector3(30f, 0f, 20f), Quaternion.identity, null);
        Pool projectiles = PoolKit.GetPool("ProjectilePool");
        float[] heights = { 3f, 5.5f, 6.5f, 7.4f, 7.5f };
        GameObject[] bullets = heights.Select(y => projectiles.SpawnGO("PlayerBullet", new Vector3(30f, y, 10f), Quaternion.identity, null)).ToArray();
        Play("wait 0.3");
        // Only bullets at 6.5 and 7.4 get through; those at 3, 5.5 and 7.5 are stopped.
        Assert.Equal(new[] { false, false, true, true, false }, bullets.Select(b => b.activeSelf));
    }

    [Theory]
    [InlineData("BlockLowerHorizontal", "", false)]
    [InlineData("BlockLowerHorizontal", "right", true)]
    [InlineData("BlockLowerVertical", "right", false)]
    [InlineData("BlockMidHorizontal", "", true)]
    [InlineData("BlockMidHorizontal", "up", false)]
    [InlineData("MiddleDestructionBlock", "up", true)]
    public void ThePlayerPassesABlockOnlyInItsBandAndOrientation(string block, string swipes, bool crashes)
    {
        LoadByName("Drill");
        Play(swipes + "\nwait 0.3");
        // The block is spawned 10 units ahead of the player after the swipes; for example, a lower
        // horizontal block is passed flat but hit after "right" turns the player upright.
        PoolKit.GetPool("LevelItemsPool").SpawnGO(block, new Vector3(0f, 0f, Player.position.z + 10f), Quaternion.identity, null);
        Play("wait 1");
        Assert.Equal(crashes, Shown("ChallengeFailedPanel"));
    }

    [Fact]
    public void TheGeneratorFramesASectionWithTriggersAhead()
    {
        List<Obstacle> obstacles = new List<Obstacle> {
            new Obstacle { obstacleType = "Fragment", obstaclePosition = new Vector3(1f, 2.5f, 30f) },
            new Obstacle { obstacleType = "BlockMidVertical", obstaclePosition = new Vector3(0f, 0f, 10f) } };
        // The output is checked with these numbers: from start z 100, the start trigger sits at
        // 140, the fragment moves from 30 to 170, the block moves from 10 to 150, and the end
        // trigger sits at 190.
        ObstaclePositionGenerator.GenerateObstaclePositions(new Vector3(0f, 2.5f, 100f), ref obstacles, false, true);
        Assert.Equal(new[] { "SectionStartTrigger", "Fragment", "BlockMidVertical", "SectionEndTrigger" }, obstacles.Select(o => o.obstacleType));
        Assert.Equal(new[] { 140f, 170f, 150f, 190f }, obstacles.Select(o => o.obstaclePosition.z));
        // x and y of the obstacles are kept, and the input order is kept between the two triggers.
        Assert.Equal(1f, obstacles[1].obstaclePosition.x);
        Assert.Equal(2.5f, obstacles[1].obstaclePosition.y);
    }

    [Fact]
    public void CameraUtilitiesDampTheShortWayRoundAndMultiplyEachAxis()
    {
        // Each axis is multiplied on its own: (1·2, 2·0, 3·1).
        Assert.Equal(new Vector3(2f, 0f, 3f), CameraUtilities.MultiplyVectors(new Vector3(1f, 2f, 3f), new Vector3(2f, 0f, 1f)));
        Play("wait 0.1");
        Vector3 velocity = Vector3.zero;
        Vector3 damped = CameraUtilities.SmoothDampEuler(new Vector3(350f, 0f, 0f), new Vector3(10f, 0f, 0f), ref velocity, 0.3f);
        // From 350° to 10°, the short way is +20°, so the damped angle lies between 350.1 and 370
        // and the velocity is positive.
        Assert.InRange(damped.x, 350.1f, 370f);
        Assert.True(velocity.x > 0f);
    }
}
