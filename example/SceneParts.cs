/*
 * Builds the example's scene objects in code. Each helper makes a GameObject through Obj,
 * optionally under a parent, adds one component and sets the fields a scene file would. It returns
 * what it made, so calls can nest. UI helpers pass RectTransform to the GameObject constructor so
 * the object has one from the start. Box sets the tag that collision code such as
 * PlayerController.OnCollisionEnter switches on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// What a scene file holds, made in code: objects, components, inspector values and button wiring.
/// </summary>
public static class SceneParts
{
    public static GameObject Obj(string name, GameObject parent = null, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        // With worldPositionStays false, the object keeps its local position, rotation and scale,
        // so values set afterwards are relative to the parent; with no parent it stays at the
        // scene root.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Returns the same object so it can wrap an Obj or other call inline.
    /// </summary>
    public static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>A button whose On Click list holds these calls, in order.</summary>
    public static Button Button(string name, GameObject parent, params Action[] calls)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        // Listeners run in the order they were added, so calls[0] runs first on each click.
        foreach (Action call in calls) button.onClick.AddListener(call);
        return button;
    }

    public static TextMeshProUGUI Label(string name, GameObject parent, string text)
    {
        TextMeshProUGUI label = Obj(name, parent, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    public static Text UiText(string name, GameObject parent, string text)
    {
        Text label = Obj(name, parent, typeof(RectTransform)).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static AudioSource Source(string name, GameObject parent, string clip = null)
    {
        AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
        if (clip != null) source.clip = Clip(clip);
        return source;
    }

    /// <summary>
    /// The clip carries only a name.
    /// </summary>
    public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>A screen that starts hidden: transparent, not interactable and inactive.</summary>
    public static CanvasGroup Menu(string name, GameObject parent, bool shown)
    {
        CanvasGroup group = Obj(name, parent, typeof(RectTransform)).AddComponent<CanvasGroup>();
        if (!shown)
        {
            group.alpha = 0f;
            group.interactable = false;
            group.blocksRaycasts = false;
            // With blocksRaycasts off, the transparent screen catches no clicks meant for what
            // lies under it.
            group.gameObject.SetActive(false);
        }
        return group;
    }

    public static void Fader()
    {
        FaderManager fader = Obj("Fader", null, typeof(RectTransform), typeof(CanvasGroup)).AddComponent<FaderManager>();
        // Adding FaderManager to this active object runs its Awake at once, which sets
        // FaderManager.Instance; the group it fades is the CanvasGroup created with it here.
        fader.fader = fader.GetComponent<CanvasGroup>();
    }

    public static Camera MainCamera(string name, GameObject parent, Vector3 position)
    {
        Camera camera = Obj(name, parent).AddComponent<Camera>();
        // Camera.main finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.transform.localPosition = position;
        return camera;
    }

    public static T Box<T>(T component, string tag, Vector3 center, Vector3 size) where T : Component
    {
        BoxCollider box = component.gameObject.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        // The tag is set on the whole object and replaces any earlier one.
        component.gameObject.tag = tag;
        return component;
    }

    public static GameObject Piece(string name, Vector3 size)
    {
        GameObject go = Obj(name);
        go.AddComponent<MeshRenderer>().size = size;
        return go;
    }
}
