/*
 * Builds the main menu in code. It creates a GameManager, a fader and a menu camera, menu audio
 * started by a timeline that plays on awake, and four menus under one MainMenuUIController, of
 * which only the title menu is created shown. Button actions come from the controller, every
 * button also plays the selection sound, and the settings buttons flip option toggles.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using MagneticScrollView;
using static SceneParts;

/// <summary>
/// The "MainMenu" scene: title, play, level select and settings menus over a moving menu camera.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        // This is the only GameManager created among these scenes; gameplay buttons reach it
        // through GameManager.Instance.
        Obj("GameManager").AddComponent<GameManager>();
        Fader();
        Camera camera = MainCamera("MenuCamera", null, new Vector3(0f, 2.27f, -10f));
        camera.fieldOfView = 70f;

        MenuAudioPlayer audio = Obj("MenuAudioPlayer").AddComponent<MenuAudioPlayer>();
        audio.music = Source("MenuMusic", audio.gameObject, "MenuTheme");
        audio.selectionSound = Source("SelectionSound", audio.gameObject, "Selection");
        TimelineAsset opening = new TimelineAsset { name = "MenuOpening" };
        // The director plays this timeline on awake, so menu music starts at time 0 without a call
        // from the controller.
        opening.AddCall(0f, audio.playMenuMusic);
        PlayableDirector director = Obj("MenuDirector").AddComponent<PlayableDirector>();
        director.playableAsset = opening;
        director.playOnAwake = true;

        MainMenuUIController menu = Obj("MainMenuUI", null, typeof(RectTransform)).AddComponent<MainMenuUIController>();
        menu.menuCamera = camera.gameObject;
        menu.menuLevelPrefab = LevelEntry("MenuLevel");
        menu.tutorialLevelPrefab = LevelEntry("TutorialLevel");
        // Wraps Button so that the selection sound is added as a listener after the given actions.
        Func<string, GameObject, Action[], UnityEngine.UI.Button> button = (name, parent, calls) => {
            UnityEngine.UI.Button b = Button(name, parent, calls);
            b.onClick.AddListener(audio.playSelectionSound);
            return b;
        };

        GameObject title = Menu("TitleMenu", menu.gameObject, true).gameObject;
        menu.titleScreenMenu = title;
        button("Play", title, new Action[] { menu.SwitchToPlayMenu });
        button("Settings", title, new Action[] { menu.SwitchToSettingsMenu });
        button("Credits", title, new Action[] { menu.showCredits });
        menu.adsButton = button("RemoveAds", title, new Action[] { menu.initiateAdsPurchase }).gameObject;

        GameObject play = Menu("PlayMenu", menu.gameObject, false).gameObject;
        menu.playMenu = play;
        GameObject continueButton = button("Continue", play, new Action[] { menu.continueButtonHandle }).gameObject;
        // continueGameButton holds the label inside Continue, not the button itself.
        menu.continueGameButton = Label("ContinueLabel", continueButton, "Start Game");
        button("LevelSelect", play, new Action[] { menu.SwitchToLevelSelectMenu });
        button("Back", play, new Action[] { menu.SwitchToTitleScreen });

        GameObject levelSelect = Menu("LevelSelectMenu", menu.gameObject, false).gameObject;
        menu.levelSelectMenu = levelSelect;
        MagneticScrollRect list = Obj("LevelList", levelSelect, typeof(RectTransform)).AddComponent<MagneticScrollRect>();
        menu.levelContentList = Obj("LevelContent", list.gameObject, typeof(RectTransform));
        // Level entries go under LevelContent, and Commands' select counts its children by index.
        list.content = menu.levelContentList.transform;
        menu.levelSelectScrollView = list;
        button("Start", levelSelect, new Action[] { menu.startSpecificLevel });
        // The selected entry is read when the button is clicked, not when it is built.
        button("Leaderboard", levelSelect, new Action[] { () => list.CurrentSelectedObject.GetComponent<MenuLevelViewController>().showLeaderBoardForLevel() });
        button("Back", levelSelect, new Action[] { menu.SwitchToPlayMenu });

        GameObject settings = Menu("SettingsMenu", menu.gameObject, false).gameObject;
        menu.settingsMenu = settings;
        // Sound and haptics default to 1, skip story to 0.
        ToggleController sound = Toggle("Sound", settings, OutRushConstants.Option.SOUNDOPTION, 1);
        ToggleController haptics = Toggle("Haptics", settings, OutRushConstants.Option.HAPTICFEEDBACKOPTION, 1);
        ToggleController skipStory = Toggle("SkipStory", settings, OutRushConstants.Option.SKIPSTORYOPTION, 0);
        // ToggleOption is listed before checkMute, so the mute check comes after the option flips.
        button("Sound", settings, new Action[] { sound.ToggleOption, audio.checkMute });
        button("Haptics", settings, new Action[] { haptics.ToggleOption });
        button("SkipStory", settings, new Action[] { skipStory.ToggleOption });
        button("Back", settings, new Action[] { menu.SwitchToTitleScreen });
    }

    static GameObject LevelEntry(string name)
    {
        MenuLevelViewController entry = Obj(name, null, typeof(RectTransform)).AddComponent<MenuLevelViewController>();
        entry.levelTitle = Label("LevelTitle", entry.gameObject, "");
        entry.levelDescription = Label("LevelDescription", entry.gameObject, "");
        entry.bestScore = Label("BestScore", entry.gameObject, "");
        // Returns the prefab, whose three labels start empty.
        return Engine.MakePrefab(entry.gameObject);
    }

    static ToggleController Toggle(string name, GameObject parent, OutRushConstants.Option option, int defaultValue)
    {
        ToggleController toggle = Obj(name + "Toggle", parent, typeof(RectTransform)).AddComponent<ToggleController>();
        toggle.option = option;
        toggle.defaultValue = defaultValue;
        // Adds two text children named NAMEOn and NAMEOff; for example, "SoundOn" reads "Sound:
        // on".
        toggle.onToggle = UiText(name + "On", toggle.gameObject, name + ": on").gameObject;
        toggle.offToggle = UiText(name + "Off", toggle.gameObject, name + ": off").gameObject;
        return toggle;
    }
}
