/*
 * Drives the menus from the splash screen onward and checks Commands.Look text, the camera pose of
 * each menu, saved settings, purchases and the level editor. Each test starts from a fresh game
 * created by the GameTest constructor. Six seconds of waiting reach the main menu, and after each
 * click a one-second wait passes before any check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EasyMobile;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashScreenLeadsToTheMainMenu()
    {
        // The splash lasts more than 4 s and at most 6 s; carriage returns are removed so the
        // match works with either newline form.
        Assert.Contains("Scene: Splash", Commands.Look());
        Play("wait 4");
        Assert.Contains("Scene: Splash", Commands.Look());
        Play("wait 2");
        Assert.Contains("Scene: MainMenu\nButtons: Play, Settings, Credits, RemoveAds", Commands.Look().Replace("\r", ""));
    }

    [Fact]
    public void EachMenuHasItsCameraHeightAndFieldOfView()
    {
        // Each menu moves the camera to its own height and field of view, as follows: play menu
        // 7.27/50, level select 12.27/40, main 2.27/70, settings 1.27/60.
        Play("wait 6\nclick Play\nwait 1");
        Assert.Contains("Buttons: Continue, LevelSelect, Back", Commands.Look());
        Assert.Equal(7.27f, Camera.main.transform.position.y, 2);
        Assert.Equal(50f, Camera.main.fieldOfView, 1);
        Play("click LevelSelect\nwait 1");
        Assert.Contains("Buttons: Start, Leaderboard, Back", Commands.Look());
        Assert.Equal(12.27f, Camera.main.transform.position.y, 2);
        Assert.Equal(40f, Camera.main.fieldOfView, 1);
        // Two Backs go from level select through the play menu to the main menu.
        Play("click Back\nwait 1\nclick Back\nwait 1");
        Assert.Equal(2.27f, Camera.main.transform.position.y, 2);
        Assert.Equal(70f, Camera.main.fieldOfView, 1);
        Play("click Settings\nwait 1");
        Assert.Contains("Buttons: Sound, Haptics, SkipStory, Back", Commands.Look());
        Assert.Equal(1.27f, Camera.main.transform.position.y, 2);
        Assert.Equal(60f, Camera.main.fieldOfView, 1);
    }

    [Fact]
    public void StartGameBecomesContinueOnceTheFirstLevelIsComplete()
    {
        Play("wait 6\nclick Play\nwait 1");
        // With nothing complete, the Continue button reads "Start Game" and opens the Tutorial in
        // the gameplay scene.
        Assert.Contains("ContinueLabel: Start Game", Commands.Look());
        Play("click Continue\nwait 1");
        Assert.Equal("Tutorial", GameManager.Instance.currentLevel.levelName);
        Assert.Equal("GameplayScene", Engine.SceneName);

        Commands.Start(null);
        // Once the tutorial is complete, the same button reads "Continue" and opens Level 1.
        Completed("Tutorial");
        Play("wait 6\nclick Play\nwait 1");
        Assert.Contains("ContinueLabel: Continue", Commands.Look());
        Play("click Continue\nwait 1");
        Assert.Equal("Level 1", GameManager.Instance.currentLevel.levelName);
    }

    [Fact]
    public void LevelSelectListsUnlockedLevelsAndStartsTheSelectedOne()
    {
        Completed("Tutorial");
        // A local best of 150 is stored before level select loads scores.
        PlayerPrefs.SetInt("Level 1", 150);
        Play("wait 6\nclick Play\nwait 1\nclick LevelSelect\nwait 1");
        // With no leaderboard score the local best is kept.
        Assert.Equal(150, PlayerPrefs.GetInt("Level 1"));
        string look = Commands.Look();
        Assert.Contains("LevelTitle: Level 1", look);
        Assert.Contains("LevelTitle: Tutorial", look);
        // Level 2 is still locked, so it is not listed, and entry 0 is Level 1.
        Assert.DoesNotContain("Level 2", look);
        Play("select 0\nclick Start\nwait 1");
        Assert.Equal("GameplayScene", Engine.SceneName);
        Assert.Equal("Level 1", GameManager.Instance.currentLevel.levelName);
    }

    [Fact]
    public void SettingsAreKeptAndTakeEffect()
    {
        Play("wait 6\nclick Settings\nwait 1\nclick Sound\nclick SkipStory");
        // The Sound toggle writes 0 against a default of 1, the SkipStory toggle writes 1 against
        // a default of 0, and the menu music is muted.
        Assert.Equal(0, PlayerPrefs.GetInt("SOUNDOPTION", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("SKIPSTORYOPTION", 0));
        Assert.True(Find<MenuAudioPlayer>("MenuAudioPlayer").music.mute);
        Assert.Contains("SoundOff: Sound: off", Commands.Look());
        // Leaving settings and opening them again shows that the saved toggles are read back.
        Play("click Back\nwait 1\nclick Settings\nwait 1");
        Assert.Contains("SkipStoryOn: SkipStory: on", Commands.Look());

        string played = Play("click Back\nwait 1\nclick Play\nwait 1\nclick Continue\nwait 6\nup\nwait 1");
        // With sound off and skip story on, the game prints no sound line and its level keeps no
        // dialog sections.
        Assert.DoesNotContain("[sound]", played);
        Assert.DoesNotContain(Find<LevelManager>("LevelManager").level.levelSections, s => s.sectionType == "dialog");
    }

    [Fact]
    public void CreditsOpenTheirLinkAndGoBack()
    {
        // Credits leaves the main menu at once, so a Play click right after it finds no button
        // that can be pressed.
        Assert.Contains("No button Play can be pressed now.", Play("wait 6\nclick Credits\nclick Play\nwait 1"));
        Assert.Equal("CreditsScene", Engine.SceneName);
        // The credits list no buttons until 13 s have passed.
        Assert.Contains("Buttons: \n", Commands.Look().Replace("\r", ""));
        Play("wait 13");
        Assert.Contains("[link] https://example.com/credits", Play("click Link"));
        Play("click Back\nwait 1");
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void RemovingAdsNeedsAPurchase()
    {
        // A failed purchase leaves the RemoveAds button on screen, and a successful one removes
        // it.
        Assert.Contains("purchase of product remove_ads has failed", Play("wait 6\nclick RemoveAds"));
        Assert.Contains("RemoveAds", Commands.Look());

        InAppPurchasing.SellForTesting(true);
        Play("click RemoveAds");
        Assert.DoesNotContain("RemoveAds", Commands.Look());
    }

    [Fact]
    public void LevelEditorListItemsChangeTheLevelAndTheCursorShowsTheObstacle()
    {
        // The editor opens on Level 1, and the "#n" suffix picks among controls that share a name.
        Play("scene LevelEditor");
        Level level = LevelCreator.Instance.level;
        Assert.Equal("Level 1", level.name);
        // After Edit#0, typing into Dialog#1 and saving with Save#1 changes dialog 1 of section 0.
        Play("click Edit#0\ntype Dialog#1 Fly fast.\nclick Save#1");
        Assert.Equal("Fly fast.", level.levelSections[0].dialogs[1].dialogText);
        // While item 1 is being edited, Save#0 cannot be pressed.
        Assert.Contains("No button Save#0 can be pressed now.", Play("click Edit#1\nclick Save#0"));
        // Choosing Guardian for section 2 makes it a boss fight with that boss.
        Play("click Edit#2\nclick Guardian");
        Assert.Equal("bossFight", level.levelSections[2].sectionType);
        Assert.Equal("Guardian", level.levelSections[2].boss.bossName);
        Play("click MoveableGrinder\nscroll 1\nwait 0.2");
        Assert.Equal("MoveableGrinder", LevelCreator.Instance.currentlySelectedObstacle);
        // After selecting the grinder and one scroll, the cursor shows that obstacle at y 6.5 and
        // z -10.
        Assert.Contains("Cursor: (0.00, 6.50, -10.00) MoveableGrinder(Clone)", Commands.Look());
    }

    [Fact]
    public void DeletingASectionRebuildsTheListSoTheIndicesShift()
    {
        Play("scene LevelEditor\nclick Delete#0");
        List<LevelSection> sections = LevelCreator.Instance.level.levelSections;
        // Deleting section 0 leaves four sections, and the listed names follow the list's new
        // order.
        Assert.Equal(4, sections.Count);
        Assert.Equal(sections.Select(s => "  SectionName: " + s.sectionType), Commands.Look().Split(Environment.NewLine).Where(l => l.Contains("SectionName")));
        // Indices are renumbered, so Edit#4 no longer exists.
        Assert.Contains("No button Edit#4 can be pressed now.", Play("click Edit#4"));
        Play("click Edit#3\nclick Delete#3");
        // Deleting the last of the four leaves obstacles, interval, obstacles.
        Assert.Equal(new[] { "obstacles", "interval", "obstacles" }, sections.Select(s => s.sectionType));
    }
}
