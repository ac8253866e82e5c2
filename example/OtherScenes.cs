/*
 * Builds the three smaller scenes that Start registers. Splash holds only its controller and a
 * transparent logo. Credits scrolls a camera over pooled scenery with floating objects, behind a
 * canvas that starts invisible and inert. LevelEditor gives a LevelCreator the gameplay obstacle
 * set, a cursor, a floor that follows the editor camera, list item prefabs and one selection
 * button per level item name.
 */
using UnityEngine;
using UnityEngine.UI;
using HellTap.PoolKit;
using static SceneParts;

/// <summary>
/// The "Splash", "CreditsScene" and "LevelEditor" scenes.
/// </summary>
public static class OtherScenes
{
    public static void Splash()
    {
        SplashScreenController splash = Obj("SplashScreen").AddComponent<SplashScreenController>();
        splash.cynotecLogo = Menu("Logo", splash.gameObject, true);
        // The logo starts fully transparent.
        splash.cynotecLogo.alpha = 0f;
    }

    public static void Credits()
    {
        Fader();
        GameObject scrollLayer = Obj("ScrollLayer");
        // The camera is a child of ScrollLayer, which the credits controller is also given.
        Camera camera = MainCamera("CreditsCamera", scrollLayer, new Vector3(0f, 5f, 0f));

        CreditsScreenBackgroundGenerators background = Obj("CreditsBackground").AddComponent<CreditsScreenBackgroundGenerators>();
        background.camera = camera.gameObject;
        background.GenerationDistance = 200;
        background.DestructionDistance = 50;
        background.generationDepth = 2;
        // Same name as the scenery piece pooled below.
        background.objectToGenerateName = "CreditsScenery";
        Pool pool = Obj("EnvironmentPool").AddComponent<Pool>();
        pool.poolName = "EnvironmentPool";
        pool.prefabs.Add(Engine.MakePrefab(Piece("CreditsScenery", new Vector3(10f, 2f, 20f))));
        for (int i = 1; i <= 3; i++)
        {
            // x = i * 6 - 12 puts the three floaters at -6, 0 and 6, each 60 along z.
            Obj("Floater" + i).AddComponent<Floater>().transform.position = new Vector3(i * 6f - 12f, 10f, 60f);
        }

        CreditsSceneController credits = Obj("CreditsSceneController").AddComponent<CreditsSceneController>();
        credits.camera = camera.gameObject;
        credits.cameraScrollLayer = scrollLayer;
        credits.creditsMusic = Source("CreditsMusic", credits.gameObject, "Credits");
        credits.creditsCanvas = Menu("CreditsCanvas", null, true);
        credits.creditsCanvas.alpha = 0f;
        // With interactable off, IsInteractable is false for Back and Link, so Commands cannot
        // click them until the canvas group turns on.
        credits.creditsCanvas.interactable = false;
        credits.creditsCanvas.blocksRaycasts = false;
        UiText("CreditsText", credits.creditsCanvas.gameObject, "Made by the team. Thanks for playing!");
        Button("Back", credits.creditsCanvas.gameObject, credits.BackToMainMenu);
        Button("Link", credits.creditsCanvas.gameObject, () => credits.openLink("https://example.com/credits"));
    }

    public static void LevelEditor()
    {
        LevelCreator creator = Obj("LevelEditor").AddComponent<LevelCreator>();
        creator.levelFileName = "Level1";
        Camera camera = MainCamera("EditorCamera", null, new Vector3(0f, 10f, -10f));

        EditorCursorController cursor = Obj("Cursor").AddComponent<EditorCursorController>();
        cursor.cameraPosition = camera.transform;
        // These are the same three band heights as GameplayScene.Bands.
        cursor.cursorPositions = new float[] { 2.5f, 6.5f, 10.5f };

        FloorGenerator floor = Obj("FloorGenerator").AddComponent<FloorGenerator>();
        // In editor mode the floor is given the camera in place of a player.
        floor.player = camera.gameObject;
        floor.editorMode = true;
        floor.GenerationDistance = 200;
        Pool pool = Obj("EnvironmentPool").AddComponent<Pool>();
        pool.poolName = "EnvironmentPool";
        pool.prefabs.Add(Engine.MakePrefab(Piece("Ground", new Vector3(12f, 0.1f, 40f))));

        creator.cursor = cursor.transform;
        creator.obstacles = GameplayScene.LevelItems();
        foreach (GameObject obstacle in creator.obstacles) Engine.MakePrefab(obstacle);

        // LevelCreator fills the lists from these item prefabs.
        GameObject lists = Obj("EditorLists", null, typeof(RectTransform));
        creator.sectionList = Obj("SectionList", lists, typeof(RectTransform)).transform;
        creator.dialogList = Obj("DialogList", lists, typeof(RectTransform)).transform;
        // Section and dialog rows are built without parents and stored as prefabs, while the boss
        // row stays in the scene under EditorLists.
        LevelBroadcastListItem section = Obj("SectionItem", null, typeof(RectTransform)).AddComponent<LevelBroadcastListItem>();
        section.broadcastNameText = UiText("SectionName", section.gameObject, "");
        Button("Edit", section.gameObject, section.editBroadcast);
        Button("Delete", section.gameObject, section.deleteBroadcast);
        creator.sectionListItem = Engine.MakePrefab(section.gameObject).GetComponent<LevelBroadcastListItem>();
        DialogListItem dialog = Obj("DialogItem", null, typeof(RectTransform)).AddComponent<DialogListItem>();
        dialog.dialogText = Obj("Dialog", dialog.gameObject, typeof(RectTransform)).AddComponent<InputField>();
        Button("Save", dialog.gameObject, dialog.updateDialogText);
        creator.dialogListItem = Engine.MakePrefab(dialog.gameObject).GetComponent<DialogListItem>();
        BossListItem boss = Obj("BossItem", lists, typeof(RectTransform)).AddComponent<BossListItem>();
        boss.bossName = "Guardian";
        boss.bossNameText = UiText("BossName", boss.gameObject, "");
        Button("Guardian", boss.gameObject, boss.updateBossName);

        foreach (string obstacle in GameplayScene.LevelItemNames)
        {
            string name = obstacle;
            // Adds one button per name in LevelItemNames, labelled with that name; the section
            // triggers get none.
            Button(name, lists, () => creator.selectObstacle(name));
        }
    }
}
