/*
 * Drives the main menu. It moves between the title, play, settings and level select screens by
 * fading CanvasGroups while tweening the menu camera's height, rotation and the main camera's
 * field of view. A menu that is leaving loses input at once and is deactivated after its fade. A
 * menu that is arriving blocks raycasts at once and becomes interactable only when its fade
 * completes. Start publishes the static Instance, caps the frame rate and builds the level list.
 * populateLevels derives lock state from stored completion flags and instantiates one entry per
 * unlocked level, and the button handlers pass the chosen level to GameManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Firebase.Analytics;
using MagneticScrollView;
using TMPro;
using com.ootii.Messages;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class MainMenuUIController : MonoBehaviour
{
    public static MainMenuUIController Instance;

    public GameObject menuCamera;
    public GameObject titleScreenMenu, levelSelectMenu, settingsMenu, playMenu, adsButton;
    public TextMeshProUGUI continueGameButton;
    public GameObject menuLevelPrefab, tutorialLevelPrefab;
    public GameObject levelContentList;
    public MagneticScrollRect levelSelectScrollView;

    /// <summary>
    /// Hides the title screen and level select and shows the play menu. The camera rises to Y 7.27,
    /// turns 10 degrees about Y and narrows its field of view to 50, all over 1 s.
    /// </summary>
    public void SwitchToPlayMenu () {
        // Report to Analytics
        FirebaseAnalytics.LogEvent(
            OutRushConstants.EVENT_SHOW_SCREEN,
            OutRushConstants.PARAMETER_SCREEN_NAME, "Play Menu"
        );

        Transform menuCameraTransform = menuCamera.transform;
        
        // Title Screen
        CanvasGroup titleScreenMenuCanvasGroup = titleScreenMenu.GetComponent<CanvasGroup>();
        // Input is cut off at once for a menu that is leaving, so it can't take clicks while it
        // fades. Its object is deactivated only when the 0.5 s fade ends.
        titleScreenMenuCanvasGroup.interactable = false;
        titleScreenMenuCanvasGroup.blocksRaycasts = false;
        titleScreenMenuCanvasGroup.DOFade(0.0f, 0.5f).OnComplete( () => {
            titleScreenMenu.SetActive(false);
        });

        // Play/Start menu
        playMenu.SetActive(true);
        CanvasGroup playMenuCanvasGroup = playMenu.GetComponent<CanvasGroup>();        
        // The arriving menu blocks raycasts immediately but becomes interactable only after its
        // fade reaches full opacity.
        playMenuCanvasGroup.blocksRaycasts = true;
        playMenuCanvasGroup.DOFade(1.0f, 0.5f).OnComplete( () => {
            playMenuCanvasGroup.interactable = true;
        });

        // Level Select Menu
        CanvasGroup levelSelectMenuCanvasGroup = levelSelectMenu.GetComponent<CanvasGroup>();
        levelSelectMenuCanvasGroup.interactable = false;
        levelSelectMenuCanvasGroup.blocksRaycasts = false;
        levelSelectMenuCanvasGroup.DOFade(0.0f, 0.5f).OnComplete( () => {
            levelSelectMenu.SetActive(false);
        });

        // Camera Transition
        menuCameraTransform.DOMoveY(7.27f, 1.0f).SetEase(Ease.InOutCubic);
        menuCameraTransform.DORotate(new Vector3(0.0f, 10.0f, 0.0f), 1.0f).SetEase(Ease.InOutCubic);        
        Camera.main.DOFieldOfView(50.0f, 1.0f).SetEase(Ease.InOutCubic);
    }

    /// <summary>
    /// Follows the same pattern as SwitchToPlayMenu, but only the title screen fades out. The
    /// camera goes to Y 1.27 with no rotation and a field of view of 60.
    /// </summary>
    public void SwitchToSettingsMenu () {
        // Report to Analytics
        FirebaseAnalytics.LogEvent(
            OutRushConstants.EVENT_SHOW_SCREEN,
            OutRushConstants.PARAMETER_SCREEN_NAME, "Settings Menu"
        );

        Transform menuCameraTransform = menuCamera.transform;

        // Title Screen
        CanvasGroup titleScreenMenuCanvasGroup = titleScreenMenu.GetComponent<CanvasGroup>();
        titleScreenMenuCanvasGroup.interactable = false;
        titleScreenMenuCanvasGroup.blocksRaycasts = false;
        titleScreenMenuCanvasGroup.DOFade(0.0f, 0.5f).OnComplete( () => {
            titleScreenMenu.SetActive(false);
        });

        // Settings Menu
        settingsMenu.SetActive(true);
        CanvasGroup settingsMenuCanvasGroup = settingsMenu.GetComponent<CanvasGroup>();        
        settingsMenuCanvasGroup.blocksRaycasts = true;
        settingsMenuCanvasGroup.DOFade(1.0f, 0.5f).OnComplete( () => {
            settingsMenuCanvasGroup.interactable = true;
        });

        // Camera Transition
        menuCameraTransform.DOMoveY(1.27f, 1.0f).SetEase(Ease.InOutCubic);
        menuCameraTransform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 1.0f).SetEase(Ease.InOutCubic);        
        Camera.main.DOFieldOfView(60.0f, 1.0f).SetEase(Ease.InOutCubic);
    }

    /// <summary>
    /// Fades the title screen back in and fades out the play and settings menus; level select is
    /// not touched here. The camera returns to Y 2.27 with a field of view of 70.
    /// </summary>
    public void SwitchToTitleScreen () {
        // Report to Analytics
        FirebaseAnalytics.LogEvent(
            OutRushConstants.EVENT_SHOW_SCREEN,
            OutRushConstants.PARAMETER_SCREEN_NAME, "Title Screen"
        );

        Transform menuCameraTransform = menuCamera.transform;

        // Title Screen
        titleScreenMenu.SetActive(true);
        CanvasGroup titleScreenMenuCanvasGroup = titleScreenMenu.GetComponent<CanvasGroup>();
        titleScreenMenuCanvasGroup.blocksRaycasts = true;
        titleScreenMenuCanvasGroup.DOFade(1.0f, 0.5f).OnComplete( () => {
            titleScreenMenuCanvasGroup.interactable = true;
        });

        // Give Start/Play menu and other menu canvas and collider back
        CanvasGroup playMenuCanvasGroup = playMenu.GetComponent<CanvasGroup>();

        playMenuCanvasGroup.interactable = false;
        playMenuCanvasGroup.blocksRaycasts = false;
        playMenuCanvasGroup.DOFade(0.0f, 0.5f).OnComplete( () => {
            playMenu.SetActive(false);
        });

        CanvasGroup settingsMenuCanvasGroup = settingsMenu.GetComponent<CanvasGroup>();
        settingsMenuCanvasGroup.interactable = false;
        settingsMenuCanvasGroup.blocksRaycasts = false;
        settingsMenuCanvasGroup.DOFade(0.0f, 0.5f).OnComplete( () => {
            settingsMenu.SetActive(false);
        });

        // Camera Transition
        menuCameraTransform.DOMoveY(2.27f, 1.0f);
        menuCameraTransform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 1.0f).SetEase(Ease.InOutCubic);        
        Camera.main.DOFieldOfView(70.0f, 1.0f).SetEase(Ease.InOutCubic);
    }

    /// <summary>
    /// Fades the play menu out and level select in. The camera goes to Y 12.27, turns 10 degrees
    /// about Y and takes a field of view of 40.
    /// </summary>
    public void SwitchToLevelSelectMenu () {
        // Report to Analytics
        FirebaseAnalytics.LogEvent(
            OutRushConstants.EVENT_SHOW_SCREEN,
            OutRushConstants.PARAMETER_SCREEN_NAME, "Level Select Menu"
        );

        Transform menuCameraTransform = menuCamera.transform;

        // Level Select Menu
        levelSelectMenu.SetActive(true);
        CanvasGroup levelSelectMenuCanvasGroup = levelSelectMenu.GetComponent<CanvasGroup>();
        levelSelectMenuCanvasGroup.blocksRaycasts = true;
        levelSelectMenuCanvasGroup.DOFade(1.0f, 0.5f).OnComplete( () => {
            levelSelectMenuCanvasGroup.interactable = true;
        });

        // Start/Play menu
        CanvasGroup playMenuCanvasGroup = playMenu.GetComponent<CanvasGroup>();
        playMenuCanvasGroup.interactable = false;
        playMenuCanvasGroup.blocksRaycasts = false;
        playMenuCanvasGroup.DOFade(0.0f, 0.5f).OnComplete( () => {
            playMenu.SetActive(false);
        });

        // Camera Transition
        menuCameraTransform.DOMoveY(12.27f, 1.0f);
        menuCameraTransform.DORotate(new Vector3(0.0f, 10.0f, 0.0f), 1.0f).SetEase(Ease.InOutCubic);        
        Camera.main.DOFieldOfView(40.0f, 1.0f).SetEase(Ease.InOutCubic);
    }

    // Use this for initialization
    void Start()
    {
        // Instance is set only here, so calls through it, such as
        // MenuLevelViewController.HandleClick, depend on Start having run.
        Instance = this;

        // Turn it off so the game doesn't stutter
        QualitySettings.vSyncCount = 0;
        // Unity ignores targetFrameRate while vSyncCount is above zero, so vSync is turned off
        // first for the 60 fps cap to apply.
        Application.targetFrameRate = 60;

        // If the levels are not loaded yet, loading is requested and the list is not populated in
        // this call. Otherwise the list is built right away.
        if (GameManager.Instance.levels == null) {
            GameManager.Instance.loadAllLevels();
        } else {
            populateLevels();
        }

        FaderManager.Instance.FadeIn(null);
    }

    /// <summary>
    /// Rebuilds the level list: sets locks from the stored completion flags, clears the old entries
    /// and creates a view for each unlocked level. It needs at least one level, since level 0 is
    /// indexed directly.
    /// </summary>
    public void populateLevels()
    {
        MenuLevels levels = GameManager.Instance.levels;

        // Completion is stored as 1 under the level name plus "Complete". Once the first level has
        // that flag, the button reads Continue.
        if(PlayerPrefs.GetInt(levels.levels[0].levelName + "Complete", 0) == 1) {
            continueGameButton.text = "Continue";
        }
        else {
            continueGameButton.text = "Start Game";
        }

        // Set all the levels to locked;
        for(int i = 0; i < levels.levels.Length; i++) {
            levels.levels[i].locked = true;
        }

        // If the level is been completed, unlock the next level
        for(int i = 0; i < levels.levels.Length; i++) {
            // A level is unlocked only by its direct predecessor's flag. With levels A, B and C
            // and only A complete, A and B are unlocked and C stays locked. With only B complete,
            // A and C are unlocked. The bound check keeps i + 1 inside the array.
            if(PlayerPrefs.GetInt(levels.levels[i].levelName + "Complete", 0) == 1 && i < levels.levels.Length - 1) {
                levels.levels[i + 1].locked = false;
            }
        }

        // Always unlock the first level
        levels.levels[0].locked = false;

        for (int i = 0; i < levelContentList.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed during this
            // loop. The old views are removed before the next frame, while the new ones are added
            // below.
            Destroy(levelContentList.transform.GetChild(i).gameObject);
        }

        List<MenuLevel> reverseLevels = levels.levels.ToList();
        // The list is reversed so the last unlocked level is created first and sits at the top of
        // the content list.
        reverseLevels.Reverse();

        foreach (MenuLevel level in reverseLevels)
        {
            // Locked levels get no view at all, and tutorial levels use their own prefab.
            if (!level.locked)
            {
                if (level.tutorial)
                {
                    GameObject genLevel = Instantiate(tutorialLevelPrefab, Vector3.zero, Quaternion.identity, levelContentList.transform);
                    MenuLevelViewController levelView = genLevel.GetComponent<MenuLevelViewController>();
                    levelView.SetLevel(level);
                }
                else
                {
                    GameObject genLevel = Instantiate(menuLevelPrefab, Vector3.zero, Quaternion.identity, levelContentList.transform);
                    MenuLevelViewController levelView = genLevel.GetComponent<MenuLevelViewController>();
                    levelView.SetLevel(level);
                }
            }
        }
    }

    /// <summary>
    /// Loads the first level in array order that lacks a completion flag, or the last level if
    /// every level is complete. For example, with A and B complete and C not, it loads C.
    /// </summary>
    public void continueButtonHandle() {
        MenuLevels levels = GameManager.Instance.levels;

        // If nothing is completed, start with the first level
        bool completed = true;
        for(int i=0; i<levels.levels.Length; i++) {
            if(PlayerPrefs.GetInt(levels.levels[i].levelName + "Complete", 0) == 0) {
                completed = false;
                loadLevel(levels.levels[i]);
                break;
            }
        }

        if(completed){
            loadLevel(levels.levels[levels.levels.Length-1]);
        }
    }

    public void startSpecificLevel()
    {
        // Uses whichever entry the magnetic scroll view is currently on, and that object must
        // carry a MenuLevelViewController.
        MenuLevel level = levelSelectScrollView.CurrentSelectedObject.GetComponent<MenuLevelViewController>().level;
        loadLevel(level);
    }

    public void showCredits() {
        GameManager.Instance.showCredits();
    }

    public void loadLevel(MenuLevel level) {
        GameManager.Instance.loadLevel(level);
    }

    public void initiateAdsPurchase() {
        GameManager.Instance.initiateAdsPurchase();
    }

    protected virtual void OnDisable ()
    {
        // Remove listeners
        MessageDispatcher.RemoveListener("Remove Ads Button", removeAdsButton);
    }

    /// <summary>
    /// The listener is added on enable and removed on disable, so the ads button is hidden only
    /// while this menu is active when the message arrives.
    /// </summary>
    protected virtual void OnEnable ()
    {
        MessageDispatcher.AddListener("Remove Ads Button", removeAdsButton);
    }

    public void removeAdsButton (IMessage message) {
        adsButton.SetActive(false);
    }
}
