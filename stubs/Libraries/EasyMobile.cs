// Stand-in for the EasyMobile library (store, ads, game services; not rebuilt). The store answers unpaid
// unless a test's own call says otherwise; ads and leaderboards print; scores are kept with the player
// preferences.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;

        public static bool IsInitialized() { return initialized; }

        public static void Init()
        {
            initialized = true;
            GameServices.Init();
        }

        internal static void Reset()
        {
            initialized = false;
            InAppPurchasing.Reset();
            Advertising.AutoAdLoadingMode = AutoAdLoadingMode.None;
            GameServices.Reset();
        }
    }

    public class IAPProduct
    {
        public string Name { get; internal set; }
    }

    public static class InAppPurchasing
    {
        static readonly HashSet<string> owned = new HashSet<string>();
        static bool sells;

        public static event Action<IAPProduct> PurchaseCompleted;
        public static event Action<IAPProduct> PurchaseFailed;

        public static bool IsProductOwned(string productName) { return owned.Contains(productName); }

        public static void Purchase(string productName)
        {
            IAPProduct product = new IAPProduct { Name = productName };
            if (!sells)
            {
                PurchaseFailed?.Invoke(product);
                return;
            }
            owned.Add(productName);
            PurchaseCompleted?.Invoke(product);
        }

        /// <summary>For tests only: lets the store sell (true) or keeps it answering unpaid (false).</summary>
        public static void SellForTesting(bool sell) { sells = sell; }

        internal static void Reset()
        {
            owned.Clear();
            sells = false;
            PurchaseCompleted = null;
            PurchaseFailed = null;
        }
    }

    public enum AutoAdLoadingMode { None, LoadDefaultAds, LoadAllDefinedPlacements }

    public static class Advertising
    {
        public static AutoAdLoadingMode AutoAdLoadingMode { get; set; }

        public static bool IsInterstitialAdReady() { return AutoAdLoadingMode == AutoAdLoadingMode.LoadAllDefinedPlacements; }

        public static void ShowInterstitialAd() { Console.WriteLine("[ad] interstitial shown"); }
    }

    public static class GameServices
    {
        class Score : IScore
        {
            public long value { get; set; }
        }

        static bool signedIn;

        public static bool IsInitialized() { return signedIn; }

        public static void Init() { signedIn = true; }

        // Each leaderboard keeps the player's best with the player preferences, so it lasts as long as they do.
        static string Key(string leaderboardName) { return "[leaderboard] " + leaderboardName; }

        static Score Best(string leaderboardName)
        {
            return PlayerPrefs.HasKey(Key(leaderboardName)) ? new Score { value = PlayerPrefs.GetInt(Key(leaderboardName)) } : null;
        }

        public static void ReportScore(long score, string leaderboardName)
        {
            Score best = Best(leaderboardName);
            // The score is cut to an int to be kept with the player preferences, while
            // EasyMobile's own ReportScore takes the long and sends it on to the game service.
            if (best == null || score > best.value) PlayerPrefs.SetInt(Key(leaderboardName), (int)score);
        }

        public static void LoadLocalUserScore(string leaderboardName, Action<string, IScore> callback)
        {
            callback(leaderboardName, Best(leaderboardName));
        }

        public static void ShowLeaderboardUI(string leaderboardName)
        {
            Score best = Best(leaderboardName);
            Console.WriteLine("[leaderboard] " + leaderboardName + ": " + (best != null ? "best " + best.value : "no scores"));
        }

        internal static void Reset() { signedIn = false; }
    }
}
