/*
 * Front for ads, Google Play Games sign-in and leaderboards, and in-app purchases. Awake publishes
 * the static Instance. Start creates the MaxAdsManager from the ZendaRaData plugin config, then
 * sets up and activates Play Games and authenticates the local user. The ad methods only forward
 * to that manager, so calling them before Start has run reaches a null field. Leaderboard calls
 * read the Android leaderboard key from the same config, and purchases are passed to
 * XJIAPManager.Instance.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using ZendaRa;

namespace ZendaRa
{
    public class PluginManager : MonoBehaviour
    {
        public static PluginManager Instance
        {
            get { return instance; }
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            PluginManagerConfig config = ZendaRaData.Instance.pluginManagerConfig;
            this.adsManager = new MaxAdsManager(config);

            #region Google play service login

            PlayGamesClientConfiguration playGamesConfig = new PlayGamesClientConfiguration.Builder()
                        .EnableSavedGames()
                        .Build();
            // The configuration must be registered before Activate, which makes Play Games the
            // active Social platform that Social.localUser below talks to.
            PlayGamesPlatform.InitializeInstance(playGamesConfig);
            PlayGamesPlatform.DebugLogEnabled = true;

            // Activate the Google Play Games platform
            PlayGamesPlatform.Activate();

            // Authentication completes asynchronously. The outcome is only logged, with no retry,
            // and SubmitScore later checks the resulting authenticated flag.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    // Sign in was successful.
                    Debug.Log("You've successfully logged in");
                }
                else
                {
                    // Sign in failed.
                    Debug.Log("Login failed for some reason");
                }
            });
            #endregion
        }

        #region Ads functions
        public void RequestInterstitial(AdsPosition position)
        {
            adsManager.RequestInterstitial(position);
        }       

        public void ShowBanner(bool top)
        {
            adsManager.ShowBanner();
        }

        public void HideBanner()
        {
            adsManager.HideBanner();
        }

        public void ShowRewardAds(Action cb)
        {
            adsManager.ShowRewardAds(cb);
        }

        public bool IsRewardedAdsReady()
        {
            return adsManager.IsRewardedAdsReady();
        }

        public void SetDontShowAds()
        {
            adsManager.SetDontShowAds();
        }
        #endregion

        #region On Android Clicked
        public void ShowLeaderBoard()
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(ZendaRaData.Instance.pluginManagerConfig.androidLeaderBoardKey);
        }

        public void SubmitScore(int score)
        {
            string leaderboardKey = ZendaRaData.Instance.pluginManagerConfig.androidLeaderBoardKey;
            // When the user is not signed in, the score is dropped without a log entry; when
            // signed in, the result is reported only through the callback.
            if(Social.localUser.authenticated)
            {
                Social.ReportScore(score, leaderboardKey, (bool success) =>
                                {
                                    if (success)
                                    {
                                        Debug.Log("Update Score Success");
                                    }
                                    else
                                    {
                                        Debug.Log("Update Score Fail");
                                    }
                                });
            }            
        }
        #endregion

        public void LogEvent(string category, string action, string label, long value)
        {

        }

        public void BuyProduct(string productId)
        {
            ZendaRa.XJIAPManager.Instance.BuyProduct(productId);
        }

        private MaxAdsManager adsManager;

        private static PluginManager instance;
    }
}
