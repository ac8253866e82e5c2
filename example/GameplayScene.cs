/*
 * Builds the gameplay scene entirely in code. Build creates the player, one pool per kind of
 * spawned object, the camera rig, the UI panels, the themes and three generators tied to the
 * player, the sound, dialog and tutorial objects, and last the LevelManager with a boss prefab and
 * two timelines. Fields are assigned directly, so each component holds references to the objects
 * made for it. LevelItems is public because the level editor builds the same obstacle set, and
 * LevelItemNames lists the items that the editor's buttons select. Most helpers return what they
 * create, so Build can keep configuring it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using EZCameraShake;
using Funly.SkyStudio;
using HellTap.PoolKit;
using UI.ThreeDimensional;
using static SceneParts;

/// <summary>
/// The "GameplayScene": the player, the camera rig, the generators and their pools, the sound, the
/// dialogs and tutorial panels, the screens of UIManager and the LevelManager that runs the level.
/// Objects are made in the scene's order, so Start runs in that order too.
/// </summary>
public static class GameplayScene
{
    /// <summary>
    /// Fourteen names: every item LevelItems makes except the two section triggers. LevelItems
    /// builds them in a different order, with all horizontal blocks before the vertical ones and
    /// each band's destruction block next to its shootable one. Items therefore line up with this
    /// list by name, not by index.
    /// </summary>
    public static readonly string[] LevelItemNames = {
        "BlockLowerHorizontal", "BlockLowerVertical", "BlockMidHorizontal", "BlockMidVertical", "BlockUpperHorizontal", "BlockUpperVertical",
        "UpperDestructionBlock", "MiddleDestructionBlock", "LowerDestructionBlock", "UpperShootableBlock", "MiddleShootableBlock", "LowerShootableBlock",
        "MoveableGrinder", "Fragment" };

    /// <summary>
    /// These are the y centres of the lower, middle and upper bands, parallel to BandNames. With a
    /// 4-high box each band spans 2 either side of its centre, so the lower band runs from 0.5 to
    /// 4.5 and the upper from 8.5 to 12.5. The level editor's cursor uses the same three heights.
    /// </summary>
    static readonly float[] Bands = { 2.5f, 6.5f, 10.5f };
    static readonly string[] BandNames = { "Lower", "Middle", "Upper" };

    public static void Build()
    {
        GameObject player = Obj("Player");
        // y = 2.5 puts the player at the centre of the lower band.
        player.transform.position = new Vector3(0f, 2.5f, 0f);
        Box(player.AddComponent<PlayerController>(), "Player", Vector3.zero, new Vector3(2f, 1f, 2f));
        PlayerShakeController playerShake = player.AddComponent<PlayerShakeController>();
        // The shaker sits on the PlayerModel child rather than on the object that holds the
        // player's box.
        playerShake.shakerInstance = Obj("PlayerModel", player).AddComponent<CameraShaker>();
        playerShake.shakeMagnitude = 0.5f;
        playerShake.shakeRoughness = 1f;
        playerShake.fadeInTime = 1f;
        Obj("TouchController").AddComponent<TouchController>();

        // Kept in variables because the same two objects go into the environment pool and into the
        // Day and Night themes below.
        GameObject dayScenery = Piece("DayScenery", new Vector3(8f, 4f, 20f)), nightScenery = Piece("NightScenery", new Vector3(8f, 6f, 20f));
        MakePool("EnvironmentPool", Piece("Ground", new Vector3(12f, 0.1f, 40f)), dayScenery, nightScenery);
        MakePool("LevelItemsPool", LevelItems());
        // Each pool takes its object's name, and its prefabs are the MakePrefab results in
        // argument order.
        MakePool("ParticlePool", Particles("BulletHitParticles"), Particles("DestructibleObstacleParticles"));
        MakePool("ProjectilePool", Bullet());

        GameObject cameraRoot = Obj("CameraRoot");
        FollowPlayerScript follow = cameraRoot.AddComponent<FollowPlayerScript>();
        // The root follows the player with a z offset of -12. The camera sits under it at local
        // (0, 6, -4), the same position as the "Default" entry, while "Wide" raises it, pulls it
        // back and widens the field of view.
        follow.zOffSet = -12f;
        CameraRootController rootController = cameraRoot.AddComponent<CameraRootController>();
        rootController.shakerInstance = cameraRoot.AddComponent<CameraShaker>();
        rootController.shakeMagnitude = 1f;
        rootController.shakeRoughness = 1f;
        rootController.fadeInTime = 1f;
        Camera camera = MainCamera("Main Camera", cameraRoot, new Vector3(0f, 6f, -4f));
        CameraController cameraController = camera.gameObject.AddComponent<CameraController>();
        cameraController.cameras = new[] {
            new CameraController.CameraSettings { name = "Default", position = new Vector3(0f, 6f, -4f), rotation = new Vector3(10f, 0f, 0f), scale = Vector3.one, FOV = 60 },
            new CameraController.CameraSettings { name = "Wide", position = new Vector3(0f, 9f, -8f), rotation = new Vector3(15f, 0f, 0f), scale = Vector3.one, FOV = 75 } };
        Obj("LensFlare", null, typeof(LensFlare)).AddComponent<LensFlareController>();

        UserInterface();

        Obj("LevelSession").AddComponent<LevelSessionController>();
        ThemeController theme = Obj("ThemeController").AddComponent<ThemeController>();
        theme.skySystemController = Obj("Sky").AddComponent<TimeOfDayController>();
        theme.themes = new[] {
            new ThemeController.Theme { name = "Day", skyProfile = new SkyProfile { name = "DaySky" }, environmentalPrefab = dayScenery, generationHeight = 0, generationDepth = 1 },
            new ThemeController.Theme { name = "Night", skyProfile = new SkyProfile { name = "NightSky" }, environmentalPrefab = nightScenery, generationHeight = 0, generationDepth = 1 } };
        // Look lists colliders up to 150 ahead, the same reach as the obstacle generator's
        // GenerationDistance here.
        BackgroundGenerator background = Obj("BackgroundGenerator").AddComponent<BackgroundGenerator>();
        background.player = player;
        background.GenerationDistance = 150;
        background.DestructionDistance = 100;
        background.doubleSided = true;
        FloorGenerator floor = Obj("FloorGenerator").AddComponent<FloorGenerator>();
        floor.player = player;
        floor.GenerationDistance = 250;
        floor.DestructionDistance = 100;
        ObstacleGenerator2 obstacles = Obj("ObstacleGenerator").AddComponent<ObstacleGenerator2>();
        obstacles.player = player;
        obstacles.GenerationDistance = 150;
        obstacles.DestructionDistance = 100;

        Sound();
        Obj("HapticFeedback").AddComponent<HapticFeedbackController>();
        BoostNotifierController notifier = Obj("BoostNotifier", null, typeof(RectTransform), typeof(Image)).AddComponent<BoostNotifierController>();
        notifier.boostNotifierImage = notifier.GetComponent<Image>();
        // The boost bar starts empty.
        notifier.boostNotifierImage.fillAmount = 0f;
        BackGroundParticlesController particles = Obj("BackgroundParticles").AddComponent<BackGroundParticlesController>();
        particles.backgroundParticles = particles.gameObject.AddComponent<ParticleSystem>();
        particles.backgroundParticles.duration = 600f;
        Fader();

        DialogManager dialogs = Obj("DialogManager").AddComponent<DialogManager>();
        // DialogBox and NextIndicator hang under DialogCanvas, which is created through Hidden.
        dialogs.dialogCanvas = Hidden(Obj("DialogCanvas", dialogs.gameObject, typeof(RectTransform))).AddComponent<Canvas>();
        dialogs.dialogBoxAnimator1 = Obj("DialogBox", dialogs.dialogCanvas.gameObject, typeof(RectTransform), typeof(Text)).AddComponent<DialogBoxAnimator>();
        dialogs.dialogBoxAnimator1.nextIndicatorAnimator = Obj("NextIndicator", dialogs.dialogCanvas.gameObject).AddComponent<Animator>();

        LevelManager levelManager = Obj("LevelManager").AddComponent<LevelManager>();
        Tutorials(levelManager);
        // The level has a single boss, the Guardian, stored as a prefab.
        levelManager.bosses = new[] { Engine.MakePrefab(Guardian()) };
        levelManager.director = levelManager.gameObject.AddComponent<PlayableDirector>();
        TimelineAsset intro = new TimelineAsset { name = "Intro" };
        // Intro schedule: background particles at 0.5 s, player speed 15 and the level music at 1
        // s, then StartLevel at 2 s. The lambda reads BackGroundParticlesController.Instance only
        // when the call fires, after the controller made above exists.
        intro.AddCall(0.5f, () => BackGroundParticlesController.Instance.PlayBackGroundParticles());
        intro.AddCall(1f, () => levelManager.SetPlayerSpeed(15));
        intro.AddCall(1f, levelManager.StartLevelMusic);
        intro.AddCall(2f, levelManager.StartLevel);
        TimelineAsset ending = new TimelineAsset { name = "Ending" };
        ending.AddCall(2f, levelManager.EndGameAndShowCredits);
        // Intro is index 0 and Ending is index 1.
        levelManager.timelines = new[] { intro, ending };
    }

    static void MakePool(string name, params GameObject[] prefabs)
    {
        Pool pool = Obj(name).AddComponent<Pool>();
        pool.poolName = name;
        foreach (GameObject prefab in prefabs) pool.prefabs.Add(Engine.MakePrefab(prefab));
    }

    // Each level item is a piece on the "Towers" layer whose collider says how the player may pass.
    public static GameObject[] LevelItems()
    {
        int towers = LayerMask.NameToLayer("Towers");
        GameObject[] items = new GameObject[LevelItemNames.Length + 2];
        int n = 0;
        // Builds six full-height walls, horizontal ones first. Band 1 with "Vertical" gives the
        // name BlockMidVertical, since band 1 uses "Mid" and not "Middle", and the Box label "MV"
        // from the first letters of band and orientation.
        foreach (string orientation in new[] { "Horizontal", "Vertical" })
            for (int band = 0; band < 3; band++)
            {
                string name = "Block" + (band == 1 ? "Mid" : BandNames[band]) + orientation;
                // Each wall's box is 12 wide and 13 high, centred at y = 6.5, so it covers heights
                // 0 to 13 whatever band its name gives.
                items[n++] = Box(Item(name, towers), BandNames[band].Substring(0, 1) + orientation.Substring(0, 1), new Vector3(0f, 6.5f, 0f), new Vector3(12f, 13f, 1f)).gameObject;
            }
        // Each band gets a destruction block and a shootable block, both 4 high at the band's
        // centre.
        for (int band = 0; band < 3; band++)
        {
            items[n++] = Box(Item(BandNames[band] + "DestructionBlock", towers), "Block", new Vector3(0f, Bands[band], 0f), new Vector3(12f, 4f, 1f)).gameObject;
            GameObject shootable = Box(Item(BandNames[band] + "ShootableBlock", towers), "Obstacle", new Vector3(0f, Bands[band], 0f), new Vector3(12f, 4f, 1f)).gameObject;
            // The shootable part is Frame/Block under the item. It is set 1.5 toward negative z
            // from the band centre, is 2 deep, and has its own box and controller apart from the
            // outer "Obstacle" box.
            GameObject block = Obj("Block", Obj("Frame", shootable));
            block.layer = towers;
            block.transform.localPosition = new Vector3(0f, Bands[band], -1.5f);
            block.AddComponent<MeshRenderer>().size = new Vector3(12f, 4f, 2f);
            Box(block.AddComponent<ShootableBlockController>(), "ShootableObstacle", Vector3.zero, new Vector3(12f, 4f, 2f)).originalColor = new Color(0.8f, 0.2f, 0.2f);
            items[n++] = shootable;
        }
        // The grinder item's moving part is its Grinder child, a 12 by 2 box on the Towers layer,
        // given speed 8.
        MoveableGrinderController grinder = Item("MoveableGrinder", towers).gameObject.AddComponent<MoveableGrinderController>();
        grinder.grinder = Obj("Grinder", grinder.gameObject);
        grinder.grinder.layer = towers;
        Box(grinder.grinder.transform, "Obstacle", Vector3.zero, new Vector3(12f, 2f, 1f));
        grinder.movingSpeed = 8f;
        items[n++] = grinder.gameObject;
        // Fragments and the two triggers stay on layer 0, not Towers. The Gem child carries the
        // 2-unit box, and the item spins about y.
        GameObject fragment = Item("Fragment", 0).gameObject;
        fragment.AddComponent<Rotator>().rotation = new Vector3(0f, 1f, 0f);
        Box(Obj("Gem", fragment).transform, "Fragment", Vector3.zero, new Vector3(2f, 2f, 2f));
        items[n++] = fragment;
        // Section triggers span the full 12 by 13 cross-section, and StartGate hangs under the
        // start trigger, items[n - 1].
        items[n++] = Box(Item("SectionStartTrigger", 0), "SectionStart", new Vector3(0f, 6.5f, 0f), new Vector3(12f, 13f, 1f)).gameObject;
        Obj("StartGate", items[n - 1]);
        items[n++] = Box(Item("SectionEndTrigger", 0), "SectionEnd", new Vector3(0f, 6.5f, 0f), new Vector3(12f, 13f, 1f)).gameObject;
        // n ends at 6 + 6 + 1 + 1 + 2 = 16, the array length of 14 names plus 2.
        return items;
    }

    static Transform Item(string name, int layer)
    {
        // Every item starts as a 12 by 13 by 1 piece with an ObstacleController, whatever boxes
        // are added later.
        GameObject item = Piece(name, new Vector3(12f, 13f, 1f));
        item.layer = layer;
        item.AddComponent<ObstacleController>();
        return item.transform;
    }

    // Kept ahead of the player within reach of its bullets, covering the three bands it shoots from.
    static GameObject Guardian()
    {
        GameObject guardian = Piece("Guardian", new Vector3(12f, 13f, 6f));
        guardian.layer = LayerMask.NameToLayer("Enemy");
        guardian.AddComponent<FollowPlayerScript>().zOffSet = 25f;
        Box(guardian.AddComponent<BossController>(), "Enemy", new Vector3(0f, 6.5f, 0f), new Vector3(12f, 13f, 6f)).bossLife = 5;
        return guardian;
    }

    static GameObject Particles(string name)
    {
        GameObject go = Obj(name);
        // Each particle object is a half-second system with ParticleSystemAutoDestroy on the same
        // object.
        go.AddComponent<ParticleSystem>().duration = 0.5f;
        go.AddComponent<ParticleSystemAutoDestroy>();
        return go;
    }

    static GameObject Bullet()
    {
        GameObject bullet = Obj("PlayerBullet", null, typeof(TrailRenderer));
        BulletController controller = bullet.AddComponent<BulletController>();
        controller.bulletSpeed = 6f;
        controller.bulletLifeSpan = 1f;
        Box(bullet.AddComponent<PlayerBulletCollisionController>(), "PlayerBullet", Vector3.zero, new Vector3(0.5f, 0.5f, 1f));
        return bullet;
    }

    static void Sound()
    {
        // All seven AudioSources sit on the AudioPlayer's own object, and each clip field gets
        // Clip's result for the name given.
        AudioPlayer audio = Obj("AudioPlayer").AddComponent<AudioPlayer>();
        GameObject layers = audio.gameObject;
        audio.musicLayer = Source("Music", layers);
        audio.SoundEffectsLayer = Source("Effects", layers);
        audio.SoundEffectsLayer2 = Source("Effects2", layers);
        audio.SoundEffectsLoopLayer = Source("EffectsLoop", layers);
        audio.EnemySoundEffectsLayer = Source("EnemyEffects", layers);
        audio.PitchSoundEffectsLayer = Source("PitchEffects", layers);
        audio.PitchSoundEffectsLayer2 = Source("PitchEffects2", layers);
        audio.boostSound = Clip("Boost");
        audio.slowDownSound = Clip("SlowDown");
        audio.shootingSound = Clip("Shot");
        audio.crashSound = Clip("Crash");
        audio.disruptorGun = Clip("DisruptorGun");
        audio.enemyDeath = Clip("EnemyDeath");
        audio.bossIntro = Clip("BossIntro");
        audio.textLoop = Clip("TextLoop");
        audio.greenGemCollection = Clip("Gem");
        audio.wallDestruction = Clip("WallDestruction");
        audio.starSound = Clip("Star");
        audio.selectionSound = Clip("Selection");
        audio.startSectionSound = Clip("SectionStart");
    }

    static void UserInterface()
    {
        // Four panels go under UIManager, each created through Hidden. UIManager keeps each
        // panel's GameObject, and each controller keeps its own parts.
        UIManager ui = Obj("UIManager", null, typeof(RectTransform)).AddComponent<UIManager>();

        GameplayUIController gameplay = Hidden(Obj("GameplayPanel", ui.gameObject, typeof(RectTransform))).AddComponent<GameplayUIController>();
        ui.gameplayPanel = gameplay.gameObject;
        gameplay.gameplayPanel = (RectTransform)gameplay.transform;
        // The gameplay panel starts 150 above its anchor.
        gameplay.gameplayPanel.anchoredPosition = new Vector2(0f, 150f);
        gameplay.gameVariablesPanel = Obj("GameVariables", gameplay.gameObject, typeof(RectTransform));
        gameplay.fragmentsCollected = Label("Fragments", gameplay.gameVariablesPanel, "0");
        gameplay.timeElapsed = Label("Time", gameplay.gameVariablesPanel, "0.00");
        gameplay.fragments = Obj("FragmentIcon", gameplay.gameVariablesPanel).AddComponent<UIObject3D>();
        gameplay.clock = Obj("ClockIcon", gameplay.gameVariablesPanel).AddComponent<UIObject3D>();

        ChallengeFailedUIController failed = Hidden(Obj("ChallengeFailedPanel", ui.gameObject, typeof(RectTransform), typeof(Image))).AddComponent<ChallengeFailedUIController>();
        ui.challengeFailedPanel = failed.gameObject;
        failed.challengeFailedPanel = failed.GetComponent<Image>();
        failed.challengeFailedLabel = Label("FailedLabel", failed.gameObject, "Challenge failed").gameObject;
        failed.buttonPanel = Obj("FailedButtons", failed.gameObject, typeof(RectTransform));
        // GameManager is created by MainMenuScene, not here; these lambdas read
        // GameManager.Instance only when clicked.
        Button("Retry", failed.buttonPanel, () => GameManager.Instance.restartLevel());
        Button("Menu", failed.buttonPanel, () => GameManager.Instance.loadMainMenu());

        ChallengeCompleteUIController complete = Hidden(Obj("ChallengeCompletePanel", ui.gameObject, typeof(RectTransform), typeof(CanvasGroup))).AddComponent<ChallengeCompleteUIController>();
        ui.challengeCompletePanel = complete.gameObject;
        complete.challengeCompletePanel = complete.GetComponent<CanvasGroup>();
        complete.challengeCompleteTransform = (RectTransform)complete.transform;
        Label("CompleteLabel", complete.gameObject, "Challenge complete");
        complete.numberOfFragmentsCollectedText = Label("FragmentsCollected", complete.gameObject, "");
        complete.timeElapsedText = Label("TimeElapsed", complete.gameObject, "");
        complete.totalScoreText = Label("TotalScore", complete.gameObject, "");
        complete.highScoreText = Label("HighScore", complete.gameObject, "");
        complete.newHighScoreTextLabel = Label("NewHighScore", complete.gameObject, "New high score!");
        StarUIController star = Obj("Star", complete.gameObject, typeof(RectTransform)).AddComponent<StarUIController>();
        star.softFlare = Obj("SoftFlare", star.gameObject, typeof(RectTransform));
        star.sharpFlare = Obj("SharpFlare", star.gameObject, typeof(RectTransform));
        Obj("Spinner", complete.gameObject, typeof(RectTransform)).AddComponent<UIRotator>().rotation = new Vector3(0f, 0f, 1f);
        complete.buttonPanel = Obj("CompleteButtons", complete.gameObject, typeof(RectTransform));
        // The panels reuse the names Retry, Menu and Next. Commands picks among pressable buttons
        // only, so a click by name goes to whichever copy can be pressed.
        Button("Next", complete.buttonPanel, () => GameManager.Instance.loadNextLevel());
        Button("Retry", complete.buttonPanel, () => GameManager.Instance.restartLevel());
        Button("Menu", complete.buttonPanel, () => GameManager.Instance.loadMainMenu());
        Button("Leaderboard", complete.buttonPanel, () => GameManager.Instance.ShowLeaderBoardForCurrentLevel());

        TutorialCompleteUIController tutorial = Hidden(Obj("TutorialCompletePanel", ui.gameObject, typeof(RectTransform), typeof(CanvasGroup))).AddComponent<TutorialCompleteUIController>();
        ui.tutorialCompletePanel = tutorial.gameObject;
        tutorial.tutorialCompletePanel = tutorial.GetComponent<CanvasGroup>();
        tutorial.tutorialCompleteTransform = (RectTransform)Label("TutorialCompleteLabel", tutorial.gameObject, "Tutorial complete").transform;
        tutorial.buttonPanel = Obj("TutorialButtons", tutorial.gameObject, typeof(RectTransform));
        Button("Next", tutorial.buttonPanel, () => GameManager.Instance.loadNextLevel());
        Button("Menu", tutorial.buttonPanel, () => GameManager.Instance.loadMainMenu());
    }

    static void Tutorials(LevelManager levelManager)
    {
        TutorialManager tutorials = Obj("TutorialManager").AddComponent<TutorialManager>();
        tutorials.tutorialCanvas = Hidden(Obj("TutorialCanvas", tutorials.gameObject, typeof(RectTransform))).AddComponent<Canvas>();
        GameObject canvas = tutorials.tutorialCanvas.gameObject;
        tutorials.SwipeTutorial = Hidden(UiText("SwipeTutorial", canvas, "Swipe up or down to change height, right to stand upright, left to lie flat.").gameObject);
        tutorials.TapTutorial = Hidden(UiText("TapTutorial", canvas, "Tap to shoot. A shootable block breaks on the second hit.").gameObject);
        tutorials.BoostTutorial = Hidden(UiText("BoostTutorial", canvas, "Hold to boost, let go to slow down.").gameObject);
        tutorials.CombatTutorial = Hidden(UiText("CombatTutorial", canvas, "Collect fragments and beat the clock.").gameObject);
        // Each panel holds its own Continue, so it can be pressed only once a panel shows.
        foreach (GameObject panel in new[] { tutorials.SwipeTutorial, tutorials.TapTutorial, tutorials.BoostTutorial, tutorials.CombatTutorial })
        {
            GameObject shown = panel;
            // Continue first hides its panel and the tutorial canvas, then calls
            // StartNextWithoutMessage.
            Button("Continue", panel, () => { shown.SetActive(false); canvas.SetActive(false); }, levelManager.StartNextWithoutMessage);
        }
    }
}
