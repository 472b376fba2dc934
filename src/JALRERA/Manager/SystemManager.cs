/*
 * Acts as the app-wide singleton that wires up the advertising, session-tracking and purchase
 * plugins and exposes static helpers for the rest of the game. Awake initialises the session
 * plugin, Start registers callbacks and raises InitHandler last, and the pause and quit paths end
 * and restart the session in pairs. Static events let other code veto the Android back-button
 * quit, decide whether a detail dialog closes, and hear about finished purchases. The other static
 * methods send network requests through one retry-or-error dialog rule, show the info web panel,
 * run the review-reward prompts, capture screenshots, and show ads only once the tutorial is
 * completed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace JALRERA.Manager
{
    public class SystemManager : SingletonMonoBehaviour<SystemManager>
    {
        [Header("AD: Adfurikun")]
        public AdfurikunUtility _adfrikun = null;
        public AdfurikunMovieRewardUtility _adfrikunMovie = null;
        public delegate void ADFMovieDelegate (AdfurikunMovieRewardUtility.ADF_MovieStatus status);
        /// <summary>
        /// Holds only the latest callback passed to AdfurikunMovieAdStart. MovieRewardCallback
        /// forwards each reported status to it, so starting a second movie replaces the first
        /// caller's callback.
        /// </summary>
        public static ADFMovieDelegate ADFMovieCompletion;

        // Public Event Handler

        public static event System.Action InitHandler = () =>
        {

        };

        /// <summary>
        /// Starts with an empty handler, so raising it never hits null while nothing is subscribed.
        /// Start raises it with the product id that PurchaseManager reports when a purchase
        /// completes.
        /// </summary>
        public static event System.Action<string> PurchaseCompleteHandler = (string a) =>
        {

        };

        /// <summary>
        /// A multicast Func returns only the last handler's result. The most recently added
        /// subscriber therefore decides the outcome. CheckCloseDetailDialog restores the
        /// false-returning default if every handler has been removed.
        /// </summary>
        public static event System.Func<bool> CloseDetailDalogHandler = () =>
        {
            return false;
        };

        /// <summary>
        /// Update consults this on each Android Escape key-up. The default returns true, so the
        /// quit dialog appears unless the last added subscriber returns false.
        /// </summary>
        public static event System.Func<bool> QuitCheckHandler = () =>
        {
            return true;
        };

        // Public Property

        public static AdfurikunUtility ADF
        {
            get { return SingletonMonoBehaviour<SystemManager>.Instance._adfrikun; }
        }

        public static AdfurikunMovieRewardUtility ADFMovie
        {
            get { return SingletonMonoBehaviour<SystemManager>.Instance._adfrikunMovie; }
        }

        /// <summary>
        /// base.Awake runs first. The plugin is initialised here so that it is ready before Start
        /// calls startSession.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startApplication();
        }

        // Use this for initialization
        void Start()
        {
            // AD : Notification Create Completion handler
            _adfrikunMovie.setMovieRewardSrcObject(gameObject);

            // Start runs these steps in order: the movie utility gets this GameObject as its
            // source object, the package-check result is subscribed, a session is opened, and
            // purchases are initialised. InitHandler fires only after all of them, so its
            // listeners can rely on that setup.
            AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;

            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
            // Each completed purchase's product id is forwarded to every PurchaseCompleteHandler
            // subscriber.
            PurchaseManager.Init (productId => {
                PurchaseCompleteHandler(productId);
            });

            // ChartBoost Setting
            ChartboostSDK.Chartboost.setAutoCacheAds (true);

            // 初期化処理終了時に呼び出す
            if (SystemManager.InitHandler != null)
                SystemManager.InitHandler();
        }

        /// <summary>
        /// This runs only on Android. A released Escape key opens the quit dialog unless
        /// QuitCheckHandler returns false. The handler is evaluated only after the key check
        /// passes, so it runs once per press and not every frame.
        /// </summary>
        void Update()
        {
            if (Utility.Platform.IsAndroid)
            {
				if(Input.GetKeyUp(KeyCode.Escape) && QuitCheckHandler())
    			{
    				ShowQuitDialog();
    			}
			}
		}

        /// <summary>
        /// Ends the session on backgrounding and starts it again on foregrounding. ShowQuitDialog
        /// follows the same pattern: it ends the session while its prompt is open and restarts it
        /// if the player stays.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                Debug.Log("go to Background");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
            }
            else
            {
                Debug.Log("go to Foreground");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
            }
        }

        public static void OpenTwitter(string url)
        {
            SystemManager.CantSchemeOpenTwitter(url);
        }

        /// <summary>
        /// Maps a scheme constant from AppData to its matching web URL and opens it. A url that
        /// matches neither constant opens nothing. OpenTwitter simply delegates here.
        /// </summary>
        public static void CantSchemeOpenTwitter(string url)
        {
            if(url == JALRERA.Utility.AppData.SCHEME_TWITTER)
            {
                Application.OpenURL(JALRERA.Utility.AppData.URL_TWITTER);
            }
            else if(url == JALRERA.Utility.AppData.SCHEME_CV_TWITTER)
            {
                Application.OpenURL(JALRERA.Utility.AppData.URL_CV_TWITTER);
            }
        }

        void OnPackageCheckResult(AN_PackageCheckResult result)
        {
            if (result.IsSucceeded) {
                switch (result.packageName) {
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// If all handlers were removed, the event is null. The ?? reassignment then puts back a
        /// false-returning default, so the call below cannot throw and callers get false.
        /// </summary>
        public static bool CheckCloseDetailDialog ()
        {
            CloseDetailDalogHandler = CloseDetailDalogHandler ?? (() => {
                return false;
            });

            return CloseDetailDalogHandler();
        }

        IEnumerator LoadingCapture(string name, Action<Texture2D> onCompletion)
        {
            WWW www = new WWW("file://" + GetScreenShotPath(name));
            Debug.Log(www.url);
            while (!www.isDone)
            {
                yield return null;
            }
            onCompletion(www.texture);
            www.Dispose();
        }

        /// <summary>
        /// Works in frame-separated steps. It waits one frame, captures the screen, waits one more
        /// frame, and then loads the file in a coroutine on the SystemManager instance. The second
        /// wait gives the capture time to be written before LoadingCapture reads it back.
        /// </summary>
        public static void TakeCapture(string name, Action<Texture2D> onCompletion)
        {
            // １Frame待って画像をキャプチャ
            CoroutineCommon.CallWaitForOneFrame(()=>
            {
                // On devices the relative path resolves to persistentDataPath, which matches
                // GetScreenShotPath; elsewhere the capture is written to GetScreenShotPath itself.
                bool isDevice = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
                Application.CaptureScreenshot(isDevice ? "datas/" + name : GetScreenShotPath(name));
                CoroutineCommon.CallWaitForOneFrame(() =>
                {
                    SingletonMonoBehaviour<SystemManager>.Instance.StartCoroutine(SingletonMonoBehaviour<SystemManager>.Instance.LoadingCapture(name, onCompletion));
                });
            });
        }

        /// <summary>
        /// iOS and Android resolve under persistentDataPath and every other platform under
        /// dataPath, both in a datas subfolder. For example, name shot.png on Android gives
        /// persistentDataPath + /datas/shot.png.
        /// </summary>
        static string GetScreenShotPath(string name)
        {
            string filePath = string.Empty;
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    filePath = Application.persistentDataPath + "/datas/"+ name;
                    break;
                case RuntimePlatform.Android:
                    filePath = Application.persistentDataPath + "/datas/"+ name;
                    break;
                default:
                    filePath = Application.dataPath + "/datas/"+ name;
                    break;
            }

            return filePath;
        }

        /// <summary>
        /// Ends the session and hides the native ad before prompting. Yes quits the application. No
        /// restarts the session and asks for the native ad again, which ShowAMoAdNatural still
        /// keeps hidden until the tutorial is completed.
        /// </summary>
        private static void ShowQuitDialog()
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();

            ShowAMoAdNatural(false);

            var title = string.Format("「{0}」を終了しますか？", JALRERA.Utility.AppData.APP_NAME_FULL);
            var dialog = JALRERA.UI.DefaultDialog.Create(JALRERA.UI.DialogStyle.YesNo, title);
            dialog.SetButtonYes(string.Empty, () => {
                Application.Quit();
            });
            dialog.SetButtonNo(string.Empty, () => {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
                ShowAMoAdNatural(true);
            });
            dialog.Show();
        }

        /// <summary>
        /// The dialog has Yes/No buttons only when Cancel is given; otherwise it has a single OK
        /// button, whose Yes slot still carries the retry label and action. An empty title falls
        /// back to the built-in network-error text. A null Retry makes the button run nothing
        /// extra.
        /// </summary>
        public static void ShowNetWorkRetryDialog(string title = "", System.Action Retry = null, System.Action Cancel = null)
        {
            JALRERA.UI.DefaultDialog dialog = JALRERA.UI.DefaultDialog.Create(Cancel != null ? JALRERA.UI.DialogStyle.YesNo : JALRERA.UI.DialogStyle.OK, title == string.Empty ? "ネットワークエラー" : title);
            dialog.SetButtonYes("リトライ", () => {
                if(Retry != null) Retry ();
            });

            if (Cancel != null)
                dialog.SetButtonNo("キャンセル", () => {
                    Cancel ();
                });

            dialog.Show ();
        }

        /// <summary>
        /// Shows a single-button error dialog. An empty title is replaced by the default
        /// connection-error message, and OK, if given, runs when the button is pressed.
        /// </summary>
        public static void ShowNetWorkErrorDialog(string title = "", System.Action OK = null)
        {
            JALRERA.UI.DefaultDialog dialog = JALRERA.UI.DefaultDialog.Create(JALRERA.UI.DialogStyle.OK, title == string.Empty ? "ネットワーク接続エラー\nネットワーク環境を確認してください。" : title);
            dialog.SetButtonYes(string.Empty, () => {
                if(OK != null) OK ();
            });
            dialog.Show ();
        }

        /// <summary>
        /// Every failure path follows the same rule. A handler supplied by the caller for that path
        /// wins. Otherwise, with retry true, a retry dialog reissues this exact call with all the
        /// original arguments; with retry false, a plain error dialog is shown. With no
        /// reachability, no request is created. Each retry is a fresh call, so it checks
        /// reachability again and can prompt again without limit.
        /// </summary>
        public static void NetworkConnection (string url, Action<WWW> Done, bool retry = true, Action ConnectError = null, Action<WWW> Fail = null, Action Disposed = null)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                if (ConnectError != null) {
                    ConnectError ();
                } else {
                    if (retry) {
                        System.Action retryAction = () => {
                            NetworkConnection (url, Done, retry, ConnectError, Fail, Disposed);
                        };

                        ShowNetWorkRetryDialog(string.Empty, retryAction);
                    } else {
                        ShowNetWorkErrorDialog(string.Empty);
                    }
                }              
            } else {
                Utility.DebugEx.EditorCode (() => {
                    Debug.Log ("Network Connection: [" + url + "]");
                });

                // WWWClient reports three outcomes. Only OnDone reaches Done. OnFail and
                // OnDisposed apply the same handler-or-dialog rule as the unreachable case.
                new Utility.WWWClient (SingletonMonoBehaviour<SystemManager>.instance, url) {
                    Timeout = 120,
                    OnDone = (WWW www) => {
                        Utility.DebugEx.EditorCode (() => {
                            Debug.Log ("Network Connection Result: [" + www.text + "]");
                        });

                        if (Done != null)
                            Done (www);
                    },
                    OnFail = (WWW www) => {
                        if (Fail != null) {
                            Fail (www);
                        } else {
                            if (retry) {
                                System.Action retryAction = () => {
                                    NetworkConnection (url, Done, retry, ConnectError, Fail, Disposed);
                                };

                                ShowNetWorkRetryDialog(string.Empty, retryAction);
                            } else {
                                ShowNetWorkErrorDialog(string.Empty);
                            }
                        }
                    },
                    OnDisposed = () => {
                        if (Disposed != null) {
                            Disposed ();
                        } else {
                            if (retry) {
                                System.Action retryAction = () => {
                                    NetworkConnection (url, Done, retry, ConnectError, Fail, Disposed);
                                };

                                ShowNetWorkRetryDialog(string.Empty, retryAction);
                            } else {
                                ShowNetWorkErrorDialog(string.Empty);
                            }
                        }
                    }
                }.Request ();
            }
        }

        // ダイヤしか買ってないかどうか
        public static bool IsFirstDiaItemPurcharse
        {
            // True only after the setter has stored 1. A missing key reads as 0, and so as false.
            get {
				return PlayerPrefs.GetInt ("PrefKey.OnlyDiaItem", 0) == 1;
			}

            // Assigning false leaves the stored value untouched, so once set to true the flag
            // stays true across launches.
            set {
                if (value) PlayerPrefs.SetInt ("PrefKey.OnlyDiaItem", 1);
			}
        }

        // レビュー報酬があるか
        public static bool CanProvideAppReviewReward(int currentLevel)
        {
            // All four conditions must hold. The info JSON must have enabled reviews (CanReview
            // 1), no reward may have been given yet, the stored ReviewLevel (default 4) must be at
            // most 10, and the player must have reached it. With the defaults and CanReview 1,
            // level 3 gives false and level 4 gives true. ShowProvideAppReviewDialog raises
            // ReviewLevel by one per showing, so after seven showings it reaches 11 and this never
            // returns true again.
            if(	PlayerPrefs.GetInt ("PrefKey.CanReview", 0) == 1 && 
				PlayerPrefs.GetInt ("PrefKey.ReviewRewarded", 0) != 1 && 
				PlayerPrefs.GetInt ("PrefKey.ReviewLevel", 4) <= 10 &&
				PlayerPrefs.GetInt ("PrefKey.ReviewLevel", 4) <= currentLevel)
            {
				return true;
			}

			return false;
        }

        // レビュー報酬X表示
        public static void ShowProvideAppReviewDialog(Action onReward, Action onClose)
        {
            // The level is raised before anything else, so every showing pushes the next offer one
            // level higher, whatever the player answers.
            PlayerPrefs.SetInt ("PrefKey.ReviewLevel", PlayerPrefs.GetInt ("PrefKey.ReviewLevel", 4) + 1);

			var title = string.Format ("「{0}」を\n楽しくプレイされていますか？", JALRERA.Utility.AppData.APP_NAME_FULL);

            var dialog = JALRERA.UI.DefaultDialog.Create(JALRERA.UI.DialogStyle.YesNo, title);
            // Yes leads to a second prompt. Accepting it opens the store page and marks the reward
            // as given, which turns CanProvideAppReviewReward false. It then calls onReward before
            // onClose.
            dialog.SetButtonYes(string.Empty, () => {
                var reviewDialog = JALRERA.UI.DefaultDialog.Create(JALRERA.UI.DialogStyle.YesNo, "アプリの評価をお願いします！\n<size=40>アプリの評価を書いて頂くと\nお礼としてダイヤを１つ\nプレゼント致します。</size>");
                reviewDialog.SetButtonYes(string.Empty, () => {
                    Application.OpenURL(JALRERA.Utility.AppData.URL_APP_STORE);
                    PlayerPrefs.SetInt("PrefKey.ReviewRewarded", 1);
                    
                    if(onReward != null) onReward();
                    if(onClose != null) onClose();
                });
                reviewDialog.SetButtonNo(string.Empty, onClose);
                reviewDialog.Show();
            });
            // No leads to a support prompt. Accepting it opens a prefilled mail through SendMail
            // and then calls onClose. Declining either second prompt hands onClose straight to
            // that button.
            dialog.SetButtonNo(string.Empty, () => {
                var problemDialog = JALRERA.UI.DefaultDialog.Create(JALRERA.UI.DialogStyle.YesNo, "アプリに問題がある場合は\nこちらでお問い合わせください。");
                problemDialog.SetButtonYes(string.Empty, () => {
                    SendMail("ご意見・ご要望");
                    if(onClose != null) onClose();
                });
                problemDialog.SetButtonNo(string.Empty, onClose);
                problemDialog.Show();
            });

            dialog.Show();
        }

        /// <summary>
        /// Builds a mailto link to the support address. The title is the app name plus the subject.
        /// The body has blank lines, a separator, and lines for the device model, OS, bundle
        /// version and language.
        /// </summary>
        public static void SendMail(string subjects = "")
        {
            var enter = "\n";

            var UnderCharacter = "---------以下の内容はそのままで---------" + enter;
            var titleText = JALRERA.Utility.AppData.APP_NAME_FULL + " : " + subjects;
            var modelText = SystemInfo.deviceModel;

            var bodyText = enter + enter + UnderCharacter + enter;
            bodyText += "Device   : " + modelText + enter;
            bodyText += "OS       : " + SystemInfo.operatingSystem + enter;
            bodyText += "Ver      : " + JALRERA.Utility.AppData.BUNDLE_VERSION + enter;
            bodyText += "Language : " + Application.systemLanguage.ToString() + enter;
            // Both parts are percent-escaped so that newlines, spaces, colons and non-ASCII text
            // survive inside the mailto query. For example, each \n becomes %0A.
            bodyText = System.Uri.EscapeDataString(bodyText);
            titleText = System.Uri.EscapeDataString(titleText);

            Application.OpenURL("mailto:" + JALRERA.Utility.AppData.MAIL_SUPPORT + "?subject=" + titleText + "&body=" + bodyText);
        }

        /// <summary>
        /// Fetches the info JSON and shows its page in a web panel. In splash mode, either the
        /// per-day lock from SetInformation or the show_splash flag can skip the panel, and onClose
        /// is then called right away. On the other paths, onClose is handed to the web panel or to
        /// an error dialog.
        /// </summary>
        public static void ShowInformation(bool isSplashShow = true, Action onClose = null)
        {
            // スプラッシュの場合はロックされていたら表示しない
            if(isSplashShow && CanShowInformation() == false)
            {
                if(onClose != null) onClose();
                return;
            }

            var dialog = JALRERA.UI.DefaultDialog.Create(JALRERA.UI.DialogStyle.MessageOnly, "しばらくお待ちください...");
            dialog.Show();

            // Every error path first dismisses the waiting dialog and then shows the
            // connection-error dialog with onClose as its OK action. ConnectError, Fail and
            // Disposed are all supplied, so NetworkConnection's own retry dialog never appears
            // here even though retry is true.
            System.Action connectError = () => {
                dialog.Dismiss();
                System.Action close = onClose;
                ShowNetWorkErrorDialog(string.Empty, close);
            };

            // The timestamp query makes each request URL differ from the previous one.
            NetworkConnection(JALRERA.Utility.AppData.URL_JSON_INFO + "?ts=" + System.DateTime.Now.ToString("yyMMddhhmmss"), www =>
            {
                dialog.Dismiss();
				System.Collections.IDictionary infoObj = MiniJSON.Json.Deserialize(www.text) as System.Collections.IDictionary;

                if (infoObj != null)
                {
                    // The page URL from the JSON gets the same timestamp suffix. The review value,
                    // when present, must be a string holding an integer. It is stored as
                    // CanReview, which CanProvideAppReviewReward checks for 1.
                    string path = infoObj["url"] + "?ts=" + System.DateTime.Now.ToString("yyMMddhhmmss");

                    // レビュー可能かどうか
                    if (infoObj["review"] != null)
                    {
                        var review = int.Parse(infoObj["review"] as string);
                        PlayerPrefs.SetInt("PrefKey.CanReview", review);
                    }

                    if (isSplashShow)
                    {
                        // In splash mode, show_splash and close are parsed as integer strings. A
                        // show_splash of 1 opens the panel, and any other value calls onClose
                        // instead. Whether close equals 1 becomes the second ShowWeb argument.
                        bool shows = int.Parse(infoObj["show_splash"] as string) == 1; //  1 表示

                        if (shows == false)
                        {
                            if(onClose != null) onClose();
                        }
                        else
                        {
                            bool close = int.Parse(infoObj["close"] as string) == 1; // 1の場合常に表示
                            var webview = JALRERA.UI.WebViewPanel.Create();
                            webview.ShowWeb(path, close, true, true, onClose);
                            webview.WebView.AutoWebViewInsets(UIManager.DefaultCanvas.GetComponent<RectTransform>(), 485, 0, new Vector2(900, 750));
                        }
                    }
                    else
                    {
                        // Outside splash mode the panel always appears. The second and third
                        // ShowWeb flags are fixed at true and false, and the panel is 900 by 850
                        // instead of 900 by 750.
                        var webview = JALRERA.UI.WebViewPanel.Create();
                        webview.ShowWeb(path, true, false, true, onClose);
                        webview.WebView.AutoWebViewInsets(UIManager.DefaultCanvas.GetComponent<RectTransform>(), 485, 0, new Vector2(900, 850));
                    }
                }
                else
                {
                    // A response that does not parse to a JSON object is treated as a network
                    // error. The waiting dialog has already been dismissed above.
                    ShowNetWorkErrorDialog(string.Empty, onClose);
                }
            }, true, connectError, (WWW fail) => {
                dialog.Dismiss();
                System.Action close = onClose;
                ShowNetWorkErrorDialog(string.Empty, close);
            }, () => {
                dialog.Dismiss();
                System.Action close = onClose;
                ShowNetWorkErrorDialog(string.Empty, close);
            });
        }

        /// <summary>
        /// Locking stores today's short date string, which blocks the splash showing for the rest
        /// of that day. Unlocking deletes the key, which removes the lock at once.
        /// </summary>
        public static void SetInformation(bool isLock)
        {
            if(isLock)
            {
                PlayerPrefs.SetString("PrefKey.Informations", System.DateTime.Now.ToShortDateString());
            }
            else
            {
                PlayerPrefs.DeleteKey("PrefKey.Informations");
            }
        }

        /// <summary>
        /// Returns false only while the stored date equals today's short date. A lock set with
        /// SetInformation(true) therefore lasts until the calendar day changes. Both sides use the
        /// same current-culture format.
        /// </summary>
        public static bool CanShowInformation()
        {
            Debug.Log(PlayerPrefs.GetString("PrefKey.Informations") + " : " + System.DateTime.Now.ToShortDateString());
            return PlayerPrefs.GetString("PrefKey.Informations") != System.DateTime.Now.ToShortDateString();
        }

        // ChartBoost : 広告表示
        public static void ChartBoost_ShowInterstitialAD(string locationName = null)
        {
            // Shows the interstitial only if one is already cached for the location. Otherwise it
            // requests caching and shows nothing, so a first call may display nothing and a later
            // call displays the ad. The other Chartboost helpers below follow the same
            // show-or-cache pattern.
            var location = ChartboostSDK.CBLocation.locationFromName(locationName);
            if (ChartboostSDK.Chartboost.hasInterstitial(location))
                ChartboostSDK.Chartboost.showInterstitial(location);
            else
                ChartboostSDK.Chartboost.cacheInterstitial(location);
        }

        // ChartBoost : 動画リワード
        public static void ChartBoost_ShowRewardedVideoAD(string locationName = null)
        {
            var location = ChartboostSDK.CBLocation.locationFromName(locationName);
            if (ChartboostSDK.Chartboost.hasRewardedVideo(location))
                ChartboostSDK.Chartboost.showRewardedVideo(location);
            else
                ChartboostSDK.Chartboost.cacheRewardedVideo(location);
        }

        // ChartBoost : 他のアプリを表示
        public static void ChartBoost_ShowMoreApps(string locationName = "Settings")
        {
            var location = ChartboostSDK.CBLocation.locationFromName(locationName);
            if (ChartboostSDK.Chartboost.hasMoreApps(location))
                ChartboostSDK.Chartboost.showMoreApps(location);
            else
                ChartboostSDK.Chartboost.cacheMoreApps(location);
        }

        // ChartBoost : InPlay
        public static void ChartBoost_InPlay(string locationName = null)
        {
            var location = ChartboostSDK.CBLocation.locationFromName(locationName);
            if (ChartboostSDK.Chartboost.hasInPlay(location))
                ChartboostSDK.Chartboost.getInPlay(location);
            else
                ChartboostSDK.Chartboost.cacheInPlay(location);
        }

        /// <summary>
        /// Until the tutorial is completed, the native ad is hidden whatever shown says. After
        /// that, shown passes through unchanged.
        /// </summary>
        public static void ShowAMoAdNatural(bool shown)
        {
            if (TutorialManager.IsCompleted)
			{
				UIManager.ShowAMoAdNatural(shown);
			}
			else
			{
				UIManager.ShowAMoAdNatural (false);
			}
        }

		/// <summary>
		/// Banner slot 0 is used here. Showing requires a completed tutorial and is skipped
		/// silently otherwise, while hiding always goes through.
		/// </summary>
		public static void ShowHeaderAD(bool shown)
        {
            if (shown)
			{
				if(TutorialManager.IsCompleted)
				{
					ADF.showBannerAd (0);
				}
			}
			else
			{
				ADF.hideBannerAd (0);
			}
        }

        /// <summary>
        /// Follows the same rule as ShowHeaderAD, for banner slot 1.
        /// </summary>
        public static void ShowFooterAD(bool shown)
        {
            if (shown)
			{
				if(TutorialManager.IsCompleted)
				{
					ADF.showBannerAd (1);
				}
			}
			else
			{
				ADF.hideBannerAd (1);
			}
        }

		/// <summary>
		/// Shows the slot 0 interstitial, passing this GameObject, and only after the tutorial is
		/// completed.
		/// </summary>
		public static void ShowInterstitialAD()
		{
			if(TutorialManager.IsCompleted)
				ADF.showIntersAd(SingletonMonoBehaviour<SystemManager>.Instance.gameObject, 0);
		}

		/// <summary>
		/// There are three outcomes. During the tutorial nothing happens and completion is never
		/// called. With a prepared movie, the movie plays and completion is stored in
		/// ADFMovieCompletion for MovieRewardCallback to invoke. Otherwise completion is called at
		/// once with NotPrepared.
		/// </summary>
		public static void AdfurikunMovieAdStart(ADFMovieDelegate completion)
		{
			if(TutorialManager.IsCompleted)
			{
                if (ADFMovie.isPreparedMovieReward ())
                {
                    ADFMovie.playMovieReward ();
                    ADFMovieCompletion = completion;
                } else {
                    completion(AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared);
                }
			}
		}

        /// <summary>
        /// Reads the status from the first element of vars and forwards it to the stored
        /// completion, if one is set. The completion is not cleared afterwards, so later statuses
        /// reach it as well.
        /// </summary>
        private void MovieRewardCallback(ArrayList vars)
        {
            // ADF_MovieStatus
            AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)vars[0];

            if (ADFMovieCompletion != null)
                ADFMovieCompletion (status);
        }
    }
}
