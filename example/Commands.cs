/*
 * Runs the game from text. Start registers the layer names and scene builders, then opens
 * "Splash". Each Run call parses one command line and then presses a device control, touches,
 * clicks a shown button, picks a list entry, fills a field or calls the engine. Commands that
 * change the game advance it through Frames, which also tracks the player's forward speed for
 * Look, the plain-text picture of what is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using InControl;
using MagneticScrollView;
using TMPro;

/// <summary>
/// The engine's part that a player sees: starts the game at the "Splash" scene and turns typed
/// commands into frames, touches, swipes, key presses and button clicks.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Written by Frames after each frame and read by Look: the player's latest z and its change
    /// per second.
    /// </summary>
    static float lastPlayerZ, playerSpeed;

    /// <summary>Starts the game; player preferences go to the file given, or stay in memory when null.</summary>
    public static void Start(string playerPrefsFile)
    {
        Engine.Reset(playerPrefsFile);
        // GameplayScene looks these two names up with LayerMask.NameToLayer.
        Engine.NameLayer("Towers", 8);
        Engine.NameLayer("Enemy", 9);
        Engine.AddScene("Splash", OtherScenes.Splash);
        Engine.AddScene("MainMenu", MainMenuScene.Build);
        Engine.AddScene("GameplayScene", GameplayScene.Build);
        Engine.AddScene("CreditsScene", OtherScenes.Credits);
        Engine.AddScene("LevelEditor", OtherScenes.LevelEditor);
        Engine.LoadScene("Splash");
    }

    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        // This gives at most three pieces, and the last keeps its inner spaces: "type Name hello
        // world" gives words[2] = "hello world".
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // The line is already trimmed, so argument is all text after the command: "click Retry#1"
        // gives "Retry#1".
        string argument = words.Length > 1 ? line.Substring(words[0].Length).Trim() : "";
        InputDevice device = InputManager.ActiveDevice;
        switch (words[0])
        {
            // Seconds become frames: with a FrameTime of 0.02, "wait 0.5" runs 25 frames. The
            // invariant culture keeps the dot as the decimal mark on every locale.
            case "wait": Frames((int)Math.Round(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture) / Engine.FrameTime)); break;
            case "up": device.DPadUp.Press(); Frames(1); break;
            case "down": device.DPadDown.Press(); Frames(1); break;
            case "left": device.DPadLeft.Press(); Frames(1); break;
            case "right": device.DPadRight.Press(); Frames(1); break;
            case "tap": device.Action4.Press(); Frames(1); break;
            case "hold": TouchManager.Touch(true); Frames(1); break;
            case "release": TouchManager.Touch(false); Frames(1); break;
            case "click": Click(argument); break;
            case "select": Select(int.Parse(argument)); break;
            case "type": Type(words[1], words.Length > 2 ? words[2] : ""); break;
            case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true)); Frames(1); break;
            case "scroll": Engine.Scroll(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture)); Frames(1); break;
            case "scene": Engine.LoadScene(argument); Frames(1); break;
            // Look's text already ends in a newline, hence Write; look advances no frames.
            case "look": Console.Write(Look()); break;
            default: Console.WriteLine("Unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Speed is the z change over one frame divided by FrameTime: z going from 100 to 100.3 with a
    /// FrameTime of 0.02 gives 15.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            if (PlayerController.Instance)
            {
                float z = PlayerController.Instance.transform.position.z;
                playerSpeed = (z - lastPlayerZ) / Engine.FrameTime;
                lastPlayerZ = z;
            }
        }
    }

    /// <summary>
    /// Takes the first T on each active scene object; a Behaviour must also be enabled. Colliders
    /// are not Behaviours, so Look checks their enabled flag itself.
    /// </summary>
    static IEnumerable<T> Shown<T>() where T : Component
    {
        foreach (GameObject go in Engine.SceneObjects)
            if (go.activeInHierarchy && go.GetComponent<T>() is T component && (!(component is Behaviour b) || b.enabled))
                yield return component;
    }

    // The scene's fader lies over the whole screen, so while it blocks raycasts no button can be pressed.
    static IEnumerable<Button> Pressable()
    {
        bool faded = FaderManager.Instance && FaderManager.Instance.fader.blocksRaycasts;
        return Shown<Button>().Where(b => !faded && b.IsInteractable());
    }

    // NAME#N is the N-th, from 0, of those named NAME.
    static T Named<T>(IEnumerable<T> shown, string name) where T : Component
    {
        string[] parts = name.Split('#');
        // Matches follow scene order, so "Retry#1" is the second pressable Retry. An unknown name
        // or an index past the end gives null.
        return shown.Where(c => c.name == parts[0]).ElementAtOrDefault(parts.Length > 1 ? int.Parse(parts[1]) : 0);
    }

    static void Click(string name)
    {
        Button button = Named(Pressable(), name);
        if (button == null)
        {
            Console.WriteLine("No button " + name + " can be pressed now.");
            return;
        }
        // A failing listener is printed rather than ending the script, and the frame still
        // advances afterwards.
        try { button.onClick.Invoke(); }
        catch (Exception e) { Console.WriteLine("[error] " + name + ": " + e.GetType().Name + ": " + e.Message); }
        Frames(1);
    }

    static void Select(int index)
    {
        // Only the first shown list is used, and index counts the children of its content.
        MagneticScrollRect list = Shown<MagneticScrollRect>().FirstOrDefault();
        if (list == null || index < 0 || index >= list.content.childCount)
        {
            Console.WriteLine("No list entry " + index + ".");
            return;
        }
        list.ScrollTo(index);
        Console.WriteLine("Selected " + list.CurrentSelectedObject.GetComponent<MenuLevelViewController>().level.levelName);
    }

    static void Type(string name, string text)
    {
        InputField field = Named(Shown<InputField>(), name);
        if (field == null) Console.WriteLine("No input field " + name + ".");
        else field.text = text;
    }

    /// <summary>What the screen shows: the scene, the buttons, the texts, the player and what lies ahead.</summary>
    public static string Look()
    {
        List<string> lines = new List<string> { "Scene: " + Engine.SceneName };
        lines.Add("Buttons: " + string.Join(", ", Pressable().Select(b => b.name).Distinct()));
        foreach (GameObject go in Engine.SceneObjects.Where(g => g.activeInHierarchy))
        {
            // A TextMeshPro label beats a legacy Text, which beats an InputField. A disabled label
            // falls through to the next kind, and objects with none of the three are skipped.
            string text = go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI tmp && tmp.enabled ? tmp.text
                : go.GetComponent<Text>() is Text plain && plain.enabled ? plain.text
                : go.GetComponent<InputField>()?.text;
            if (text != null) lines.Add("  " + go.name + ": " + text);
        }
        if (PlayerController.Instance)
        {
            Transform player = PlayerController.Instance.transform;
            // Upright means within 45 degrees of z = 90: z = 80 differs by 10 and is upright,
            // while z = 0 differs by 90 and is flat.
            bool upright = Mathf.Abs(Mathf.DeltaAngle(player.eulerAngles.z, 90f)) < 45f;
            lines.Add(string.Format("Player: {0} {1}, speed {2:0.0}", player.position, upright ? "upright" : "flat", playerSpeed));
            // Keeps enabled colliders from 1 behind to 150 ahead of the player, nearest first,
            // leaving out the player's own collider and its bullets.
            IEnumerable<BoxCollider> ahead = Shown<BoxCollider>()
                .Where(c => c.enabled && c.gameObject != player.gameObject && c.tag != "PlayerBullet")
                .Where(c => c.transform.position.z > player.position.z - 1f && c.transform.position.z < player.position.z + 150f)
                .OrderBy(c => c.transform.position.z);
            foreach (BoxCollider c in ahead)
            {
                string name = c.transform.parent == null ? c.name : c.transform.root.name + "/" + c.name;
                lines.Add(string.Format("  ahead: {0} [{1}] {2}", name, c.tag, c.transform.TransformPoint(c.center)));
            }
        }
        if (LevelCreator.Instance && Engine.SceneName == "LevelEditor")
        {
            Transform cursor = Shown<EditorCursorController>().First().transform;
            lines.Add("Cursor: " + cursor.position + " " + string.Join(", ", Enumerable.Range(0, cursor.childCount).Select(i => cursor.GetChild(i).name)));
            Level level = LevelCreator.Instance.level;
            lines.Add("Editing " + level.name + ", section " + LevelCreator.Instance.selectedSection + " selected, obstacle: " + LevelCreator.Instance.currentlySelectedObstacle);
            for (int i = 0; i < level.levelSections.Count; i++)
            {
                LevelSection s = level.levelSections[i];
                // Boss sections show the boss name; other sections show their dialog texts joined
                // by " / ".
                string detail = s.sectionType == "bossFight" ? s.boss.bossName : s.dialogs != null ? string.Join(" / ", s.dialogs.Select(d => d.dialogText)) : "";
                lines.Add("  section " + i + ": " + s.sectionType + " " + detail);
            }
        }
        return string.Join(Environment.NewLine, lines) + Environment.NewLine;
    }
}
