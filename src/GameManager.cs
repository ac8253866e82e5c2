/*
 * Keeps one persistent object that loads the level list, moves between scenes and decides when to
 * show interstitial ads. Awake sets up the singleton, starts EasyMobile and fills levels with
 * saved best scores and ranks. Start sets ad loading and, once Firebase dependencies resolve,
 * reads remote config values into the ad fields. The load methods change currentLevel, retries and
 * restartingLevel only inside the fade-out callback, while restartLevel counts the retry and sets
 * its flag at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using EasyMobile;
using UnityEngine.SocialPlatforms; 
using com.ootii.Messages;

using Firebase;
using Firebase.Analytics;

using Firebase.RemoteConfig;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public bool instantiated;
    public bool restartingLevel;

    public MenuLevels levels; 
    public MenuLevel currentLevel;
    public Vector3 currentInitialPlayerPosition = Vector3.zero;

    public int currentSection;
    public int levelsPlayed;

    public int retries;

    // FireBase.
    private FirebaseApp firebaseApp;
    private bool firebaseReadyToUse = false;

    // Ads.
    private bool adsPurchased = false;

    void Awake()
    {
        // Singleton.
        if(Instance != null && Instance != this)
        {
            // A second copy destroys its whole object and returns before any setup, so only the
            // first instance loads levels.
            Destroy(this.gameObject);
            return;
        }
        else
        {
            Instance = this;
            // Kept across scene loads so levels, currentLevel and retries survive the LoadScene
            // calls below.
            DontDestroyOnLoad(this.gameObject);
        }

        // Initialize EasyMobile.
        if (!RuntimeManager.IsInitialized())
            RuntimeManager.Init();

        loadAllLevels();
    }

    void OnEnable()
    {
        InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;
    }

    void OnDisable()
    {
        InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;

    }

    void Start()
    {
        Advertising.AutoAdLoadingMode = AutoAdLoadingMode.LoadAllDefinedPlacements;

        // Runs after the dependency check completes. Only on Available does it set defaults, start
        // a fetch and read the three values into the ad fields; otherwise the field initial values
        // stay in effect.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            var dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available) {
                // Create and hold a reference to your FirebaseApp,
                // where app is a Firebase.FirebaseApp property of your application class.
                firebaseApp = Firebase.FirebaseApp.DefaultInstance;
                firebaseReadyToUse = true;

                // Set a flag here indicating that Firebase is ready to use by your
                // application.
                System.Collections.Generic.Dictionary<string, object> defaults = 
  new System.Collections.Generic.Dictionary<string, object>();

// These are the values that are used if we haven't fetched data from the
// server
// yet, or if we ask for values that the server doesn't have:
                defaults.Add("ads_enabled_bool", true);
                // Defaults give an interstitial every 3rd retry; "levels" is read but not used.
                defaults.Add("ads_on_retries_long", 3);
                defaults.Add("ads_on_levels_long", 2);

                FirebaseRemoteConfig.SetDefaults(defaults);

                FirebaseRemoteConfig.FetchAsync().ContinueWith(activateFetchedTask => {
                    FirebaseRemoteConfig.ActivateFetched();
                });
                    


                    adsEnabled = FirebaseRemoteConfig.GetValue("ads_enabled_bool").BooleanValue;
                    adsOnRetries = FirebaseRemoteConfig.GetValue("ads_on_retries_long").LongValue;
                    adsOnLevels = FirebaseRemoteConfig.GetValue("ads_on_levels_long").LongValue;
            } else {
                UnityEngine.Debug.LogError(System.String.Format(
                "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                // Firebase Unity SDK is not safe to use here.
            }
            });

        // Ads.
        adsPurchased = InAppPurchasing.IsProductOwned("remove_ads");
    }

    #region gameservices.
    /// <summary>
    /// Shows the board only when game services are up. Otherwise it starts initialization and shows
    /// nothing, so the player has to ask again.
    /// </summary>
    public void ShowLeaderBoardForCurrentLevel()
    {
        if (GameServices.IsInitialized())
        {
            GameServices.ShowLeaderboardUI(currentLevel.levelName);
            FirebaseAnalytics.LogEvent(OutRushConstants.EVENT_SHOW_SCREEN, OutRushConstants.PARAMETER_SCREEN_NAME, "LeaderBoards for " + currentLevel.levelName);
        }
        else
            GameServices.Init();
    }

    public void ShowLeaderBoard(string leaderboardName)
    {
        if (GameServices.IsInitialized())
        {
            GameServices.ShowLeaderboardUI(leaderboardName);
            FirebaseAnalytics.LogEvent(OutRushConstants.EVENT_SHOW_SCREEN, OutRushConstants.PARAMETER_SCREEN_NAME, "LeaderBoards for " + leaderboardName);
        }
        else
            GameServices.Init();
    }

    public void reportHighScore(string levelName, long score)
    {
        GameServices.ReportScore(score, Instance.currentLevel.levelName);
    }

    /// <summary>
    /// Hands the callback to GameServices unchanged; the result arrives through it, not as a return
    /// value.
    /// </summary>
    public void getHighScore(string levelName, Action<string, IScore> callback)
    {
        GameServices.LoadLocalUserScore(levelName, callback);
    }
    #endregion



    #region level loader.
    public void loadMainMenu()
    {
        FaderManager.Instance.FadeOut(() =>
        {
            restartingLevel = false;
            SceneManager.LoadScene("MainMenu");
        });
    }

    public void loadLevelByName(string level)
    {
        // Builds a minimal, unlocked MenuLevel whose fileName equals the given name, for levels
        // not taken from the levels list, such as GameEnd.
        MenuLevel levelToLoad = new MenuLevel();
        levelToLoad.levelName = level;
        levelToLoad.description = string.Empty;
        levelToLoad.tutorial = false;
        levelToLoad.fileName = level;
        levelToLoad.locked = false;
        levelToLoad.rank = 0;
        levelToLoad.best = 0;
        FaderManager.Instance.FadeOut(() =>
        {
            restartingLevel = false;
            retries = 0;
            currentLevel = levelToLoad;
            SceneManager.LoadScene("GameplayScene");
        });
    }

    public void loadLevel(MenuLevel level)
    {
        FaderManager.Instance.FadeOut(() =>
        {
            restartingLevel = false;
            // A fresh load resets the retry count that drives ad frequency.
            retries = 0;
            currentLevel = level;
            SceneManager.LoadScene("GameplayScene");
        });
    }

    public void restartLevel()
    {
        // Ownership is checked on every restart, so a purchase made since Start takes effect here.
        adsPurchased = InAppPurchasing.IsProductOwned("remove_ads");

        // The retry is counted before the check. With adsOnRetries at 3, the third, sixth and
        // ninth restarts since the last load qualify, and an ad shows only if one is loaded and
        // ads are enabled.
        retries++;
        if(!adsPurchased && retries % adsOnRetries == 0)
        {
            bool adIsReady = Advertising.IsInterstitialAdReady();
            if(adIsReady && adsEnabled)
            {
                Advertising.ShowInterstitialAd();
            }
        }

        // Set right away, before the fade, unlike the load methods, which clear it inside their
        // callbacks.
        restartingLevel = true;

        FaderManager.Instance.FadeOut(() =>
        {
            SceneManager.LoadScene("GameplayScene");
        });
    }

    public void showCredits()
    {
        FaderManager.Instance.FadeOut(() => {
            SceneManager.LoadScene("CreditsScene");
        });
    }

    public void loadNextLevel()
    {
        // Finds the current level by fileName and loads the one after it. On the last entry it
        // loads GameEnd by name, and if nothing matches, nothing loads. Example: with three levels
        // and the current one at index 1, index 2 loads; at index 2, GameEnd loads.
        for(int i = 0; i < levels.levels.Length; i++)
        {
            if (levels.levels[i].fileName == currentLevel.fileName)
            {
                if (i < levels.levels.Length-1)
                {
                    loadLevel(levels.levels[i + 1]);
                    break;
                } else if(i == (levels.levels.Length-1))
                {
                    loadLevelByName("GameEnd");
                }

            }
        }
    }

    public void loadAllLevels()
    {
        // Best is read from PlayerPrefs under the level's fileName and rank under fileName plus
        // Rank, both 0 when absent.
        string levelsText = ResourceLoader.LoadResourceTextfile("levels");
        levels = LevelParser.LoadMenuLevels(levelsText);

        for (int i = 0; i < levels.levels.Length; i++)
        {
            levels.levels[i].best = PlayerPrefs.GetInt(levels.levels[i].fileName, 0);
        }

        for (int i = 0; i < levels.levels.Length; i++)
        {
            int rank = PlayerPrefs.GetInt(levels.levels[i].fileName + "Rank", 0);
            levels.levels[i].rank = rank;
        }
    }
    #endregion


    public void setCurrentSection(int section)
    {
        currentSection = section;
    }



    public void setCurrentInitialPlayerPosition(Vector3 initialPlayerPosition)
    {
        currentInitialPlayerPosition = initialPlayerPosition;
    }

    public void initiateAdsPurchase()
    {
        InAppPurchasing.Purchase("remove_ads");
    }

    /// <summary>
    /// Only remove_ads is handled: it sets the flag and sends the Remove Ads Button message, and
    /// other product names are ignored.
    /// </summary>
    private void PurchaseCompletedHandler(IAPProduct product)
    {
        switch (product.Name)
        {
            // Non-consumable.
            case "remove_ads":
                adsPurchased = true;
                MessageDispatcher.SendMessage("Remove Ads Button");
                break;
        }
    }

    /// <summary>
    /// These values hold until remote config replaces them. adsOnRetries is the divisor in
    /// restartLevel's modulo, so it must stay above 0.
    /// </summary>
    private bool adsEnabled = true;
    private long adsOnRetries = 3;
    private long adsOnLevels = 2;
    private void PurchaseFailedHandler(IAPProduct product)
    {
        Debug.Log("The purchase of product " + product.Name + " has failed.");
    }
}
