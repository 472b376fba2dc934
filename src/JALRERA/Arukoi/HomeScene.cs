/*
 * Runs the home farm screen. On start it wires the menu buttons and the watering-can event, puts
 * saved vegetables back onto their soils, credits growth for the time spent away, and then routes
 * to the tutorial, a scenario scene or the start-up popups. Update ripens one vegetable per growth
 * interval into the free soil with the lowest ID, and starts or ends the rain effect from the
 * saved rain start time. Harvesting a soil adds its price to the crop list, and once the list
 * reaches the farm's crop size the Cropping coroutine pays out money. While _isAcitveWaiting is
 * true, growth and rain are frozen.
 */
using LitJson;
using MiniJSON;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi {

    /// <summary>
    /// Scene component whose static Instance is the last HomeScene that ran Awake; nothing in this
    /// class clears it, so it stays set after the object is gone.
    /// </summary>
    public class HomeScene : BaseScene {

        /// <summary>
        /// ホームシーンのインスタンス.
        /// </summary>
        private static HomeScene _instance;
        public static HomeScene Instance {
            get { return _instance; }
        }


        #region Property

        //========================
        // Home Scene
        //========================

        [SerializeField]
        [Header("Home UI")]
        private HomeHeader _header = null;
        [SerializeField]
        private CropsStatus _cropsStatus = null;
        [SerializeField]
        private Farm _farm = null;
        [SerializeField]
        private GameObject _soilArea = null;
        /// <summary>
        /// Start looks soils up by ID when restoring the save, and VegetableRipening fills the
        /// enabled, empty soil with the smallest ID first.
        /// </summary>
        [SerializeField]
        private List<Soil> _soils = null;
        /// <summary>
        /// Start binds its full-meter event to WateringMeterMaxEvent, which plants a vegetable in
        /// every free enabled soil at once.
        /// </summary>
        [SerializeField]
        private WateringCans _wateringCans = null;
        /// <summary>
        /// 下画面お助けアイテムステータス親.
        /// </summary>
        [SerializeField]
        private Transform _tSIStatusParent = null;
        /// <summary>
        /// 上画面お助けアイテムステータス親.
        /// </summary>
        [SerializeField]
        private Transform _tSIStatusParentUp = null;


        [SerializeField]
        private HomeMenu _btnMemories = null;
        [SerializeField]
        private HomeMenu _btnShareSNS = null;
        [SerializeField]
        private HomeMenu _btnNewGame = null;
        [SerializeField]
        private HomeMenu _btnMovieAD = null;
        /// <summary>
        /// Popup animation next to the movie-ad button; it is shown whenever a movie reward is
        /// available, but only played once the tutorial is complete.
        /// </summary>
        [SerializeField]
        private Animation _animeMoviePopup = null;
        [SerializeField]
        private Image _imgRainyEffectBackground = null;
        [SerializeField]
        private Image _imgNewIcon = null;
        [SerializeField]
        private Image _imgCaw = null;
        /// <summary>
        /// Rain effect with three animations: "start" plays once, then "animation" loops, then
        /// "end" plays once before the object is hidden.
        /// </summary>
        [SerializeField]
        private Spine.Unity.SkeletonAnimation _rainyEffect = null;


        //========================
        // AD SQApp
        //========================
        [SerializeField]
        [Header("AD SQApp")]
        private SQApps _sqAppPrefab = null;
        /// <summary>
        /// Holds the promoted-app cells built by SQPRAppUpdate; it sits under _tSIStatusParent and
        /// is hidden while a rain status cell occupies that area.
        /// </summary>
        [SerializeField]
        private RectTransform _rtSQAppParent = null;


        //========================
        // Debug
        //========================
        [SerializeField]
        [Header("Debug")]
        private float _VegetableGrowthTime = 10f;
        /// <summary>
        /// Seconds per ripening step while the rain item is in use; with the defaults of 0.1
        /// against 10, vegetables appear a hundred times as often.
        /// </summary>
        [SerializeField]
        private float _RainyVegetableGrowthTime = 0.1f;
        #endregion

        #region Field

        /// <summary>
        /// Seconds accumulated since the last ripening step; it is reset to zero rather than
        /// reduced by the interval, so any time past the interval is dropped.
        /// </summary>
        private float _timeCountGrowing = 0f;

        /// <summary>
        /// While true, Update returns at once. Awake sets it, and it is cleared by the tutorial
        /// start delay, by the end of the start-up popup chain, or by the scenario branch of Start.
        /// Tutorial_Cropping holds it true while the player harvests.
        /// </summary>
        bool _isAcitveWaiting = true;
        /// <summary>
        /// Guards Cropping so that only one payout runs at a time, even if several harvests reach
        /// the crop size during the truck animation.
        /// </summary>
        bool _isCropping = false;
        #endregion



        /// <summary>
        /// The instance is published in Awake, so other components can call HomeStatusUpdate from
        /// their own Start methods in the same scene load.
        /// </summary>
        protected override void Awake() {
            base.Awake();

            _instance = this;
            _isAcitveWaiting = true;
        }

        /// <summary>
        /// Sets up UI visibility from the save data, then calls CheckTutorial, whose callback runs
        /// only when the tutorial is already complete; the three status updates at the end run in
        /// either case.
        /// </summary>
        void Start() {
            GameManager.IsHomeScene = true;

            // Header広告非表示
            SystemManager.ShowHeaderAD(false);
            SoundManager.PlayBGM("home", 0.9f);


            // ボタンイベントセット
            FindObjectsOfType<HomeMenu>().ToList().ForEach(button => {
                // Every HomeMenu in the scene gets OnClickMenus as its handler, whatever its type;
                // OnClickMenus acts only on ShareSNS, NewGame and MovieAD.
                button.OnClickMenu = OnClickMenus;
            });

            _wateringCans.WateringMeterMaxEvent = WateringMeterMaxEvent;

            // The memories button needs two or more scenario roots. The new-game button appears at
            // the last charm level, meaning a level equal to the charm table's row count, or when
            // there are exactly ten roots.
            _btnMemories.gameObject.SetActive(
                GameManager.SaveData.ScenarioRoots.Count > 1);
            _btnNewGame.gameObject.SetActive(
                GameManager.SaveData.CharmLevel == Google2u.CharmLevels.Instance.Rows.Count ||
                GameManager.SaveData.ScenarioRoots.Count == 10);

            _imgRainyEffectBackground.gameObject.SetActive(false);

            // Each VegetableSoils key is a soil ID written as a decimal string, and each value is
            // a vegetable row name, the same name that VegetableRipening stores in VagetableID.
            CheckTutorial(onCompleted: () => {
                GameManager.SaveData.VegetableSoils.ToList().ForEach(kvp => {
                    var targetSoil = _soils.Find(soil => soil.ID.ToString("D") == kvp.Key);
                    var vegetable = Google2u.Vegetables.Instance.GetRow(kvp.Value);
                    targetSoil.VagetableID = kvp.Value;
                    targetSoil.GetVegetable = delegate { GetVegetable(vegetable); };
                });
                // OnDisable writes LastLogin, so this is the time since the home screen was last
                // disabled.
                var passedTime = DateTime.Now - GameManager.SaveData.LastLogin;
                AppForwardBackground(passedTime.TotalSeconds);

                //「目標売上」を超えていない場合はメインシナリオへ飛び、超えている場合は「次の出会い」を選んだかどうか判定し、選択していない場合は繰り返し表示する。
                if (!GameManager.SaveData.ScenarioRoots.Last().ContainsKey(GameManager.SaveData.CharmLevel.ToString("D"))) {
                    // The last scenario root is a dictionary keyed by charm level. If the current
                    // level has no entry, the last row in table order whose _CharmLevel does not
                    // exceed the current level is loaded; with rows at levels 1, 3 and 6 and a
                    // current level of 4, the level-3 row is chosen.
                    GameManager.LoadScenarioScene(
                        Google2u.Scenarios.Instance.Rows.FindLast(row => row._CharmLevel <= GameManager.SaveData.CharmLevel), true);

                } else {
                    // With no scenario row set, normal start-up runs, and ShowStartUp clears
                    // _isAcitveWaiting only after its popup chain ends.
                    if (GameManager.ScenariosRow == null) {
                        ShowStartUp();

                    } else if (SystemManager.CanProvideAppReviewReward(GameManager.SaveData.CharmLevel)) {
                        // The reward callback adds one Dia and refreshes the header; the
                        // first-finish message is tied to onClose.
                        SystemManager.ShowProvideAppReviewDialog(onReward: () => {
                            JALRERA.UI.DefaultDialog.Create(style: JALRERA.UI.DialogStyle.OK,
                                message: "レビューしていただき\nありがとうございました！\nダイヤを１つプレゼントしました！").Show();
                            GameManager.SaveData.Dia++;
                            _header.StatusUpdate();


                        }, onClose: () => {
                            ShowFirstFinishMessage();
                        });

                    } else {
                        ShowFirstFinishMessage();
                    }
                    // With a scenario row set, growth resumes right away instead of waiting for
                    // popups.
                    if (GameManager.ScenariosRow != null) _isAcitveWaiting = false;
                }
            });

            // These refreshes run even while the tutorial is pending or a scenario scene is being
            // loaded.
            SQPRAppUpdate();
            RewardStatusUpdate();
            HomeStatusUpdate();
        }

        void OnEnable() {
            // Subscribing here and unsubscribing in OnDisable means a disabled or destroyed screen
            // no longer receives background-return callbacks.
            GameManager.AppForwardBackgroundEvent += AppForwardBackground;
        }

        void OnDisable() {
            GameManager.AppForwardBackgroundEvent -= AppForwardBackground;
            // Stamped on every disable so that the next Start can credit growth for the time away.
            GameManager.SaveData.LastLogin = DateTime.Now;
        }

        void Update() {
            if (_isAcitveWaiting == true) {
                return;
            }

            // Rain is active while UsingSupportItems holds Rain's decimal key; the stored value is
            // the rain's start time, which is read below.
            bool isActiveRainy = GameManager.SaveData.UsingSupportItems.ContainsKey(SupportItemType.Rain.ToString("D"));

            //----------
            //成長
            //----------
            _timeCountGrowing += Time.deltaTime;
            // Only one step is taken per frame, even when deltaTime exceeds the interval. At 10 s
            // one vegetable ripens about every ten seconds; at the rain value of 0.1 s, growth is
            // limited to at most one step per frame.
            float growTime = isActiveRainy
                ? _RainyVegetableGrowthTime
                : _VegetableGrowthTime;
            if (_timeCountGrowing > growTime) {
                _timeCountGrowing = 0;
                VegetableRipening();
            }


            //----------
            //雨
            //----------
            if (GameManager.SaveData.UsingSupportItems.ContainsKey(SupportItemType.Rain.ToString("D"))) {
                // Rain starts only when both the effect and its background are inactive. RainyEnd
                // hides the background at once, but the effect stays active until its end
                // animation completes.
                if (!_rainyEffect.isActiveAndEnabled && !_imgRainyEffectBackground.isActiveAndEnabled) {
                    RainyStart();

                } else {
                    // あと
                    int remain = (int)(GameData.RainyLimitSeconds - (DateTime.Now - GameManager.SaveData.UsingSupportItems[SupportItemType.Rain.ToString("D")]).TotalSeconds);
                    // remain is the limit minus the seconds since the rain began, truncated to an
                    // int. With a limit of 600 s and 599.5 s elapsed, (int)0.5 gives 0, which ends
                    // the rain.
                    if (remain < 1) {
                        RainyEnd();
                    }
                }
            }
        }


        /// <summary>
        /// Credits one ripening step per interval for the time away, capped at the soil count
        /// because each step fills at most one soil. Example: 35 s at 10 s per step gives (int)3.5
        /// = 3 steps; under rain at 0.1 s, the 350 steps are capped to the number of soils. The
        /// rain state used is the one at return, not during the absence.
        /// </summary>
        void AppForwardBackground(double backgroundTotalSeconds) {
            var areaCropingSecond = GameManager.SaveData.UsingSupportItems.ContainsKey(SupportItemType.Rain.ToString("D"))
                ? _RainyVegetableGrowthTime
                : _VegetableGrowthTime;

            int count = (int)(backgroundTotalSeconds / areaCropingSecond);
            if (count > _soils.Count) {
                count = _soils.Count;
            }

            Utility.Logic.Loop(count, () => {
                VegetableRipening();
            });
        }

        void OnApplicationPause(bool pauseStatus) {
            // This runs when the app comes back from the background (pauseStatus false). Login
            // bonus and rewards are checked then, but only outside the tutorial and waiting state.
            if (!_isAcitveWaiting && TutorialManager.IsCompleted && !pauseStatus) {
                RewardStatusUpdate();
                ProvideLoginBonus(onComplete: () => {
                    if (GameManager.IsHomeScene) {
                        // pauseStatus is false inside this block, so the argument is always true;
                        // the natural ad is shown only if the home scene is still current.
                        SystemManager.ShowAMoAdNatural(!pauseStatus);
                    }
                    SystemManager.ShowInterstitialAD();
                });
            }
        }


        /// <summary>
        /// ホームのステータスを更新する
        /// </summary>
        public static void HomeStatusUpdate() {
            // Does nothing when no HomeScene exists. The farm level is checked with 0, every soil
            // re-checks its level, and the support-item cells are rebuilt.
            if (_instance != null) {
                _instance._header.StatusUpdate();
                _instance._farm.CheckLevel(0);
                _instance._soils.ForEach(soil => soil.CheckCurrentLevel());
                _instance._cropsStatus.StatusUpdate();
                _instance.SupportItemStatusUpdate();

                // Shown when SupportItems, not UsingSupportItems, holds the Caw key.
                _instance._imgCaw.gameObject.SetActive(GameManager.SaveData.SupportItems.ContainsKey(SupportItemType.Caw.ToString("D")));
            }
        }



        #region User Action

        /// <summary>
        /// プレイ開始時の処理
        /// </summary>
        private void CheckTutorial(System.Action onCompleted) {
            // With the tutorial unfinished, onCompleted is never invoked, so Start skips save
            // restoration, offline growth and scenario routing for that run.
            if (TutorialManager.IsCompleted == false) {
                SystemManager.ShowAMoAdNatural(false);
                TutorialScene nextScene = TutorialScene.Intro1;

                // Returning from a scenario mid-tutorial resumes one step later: ScenarioStart1
                // leads to ScenarioEnd1 and CharmUp4 to CharmUp5. Any other current step restarts
                // from Intro1.
                if (GameManager.ScenariosRow != null) {
                    switch (TutorialManager.CurrentScene) {
                        case TutorialScene.ScenarioStart1:
                            nextScene = TutorialScene.ScenarioEnd1;
                            break;

                        case TutorialScene.CharmUp4:
                            nextScene = TutorialScene.CharmUp5;
                            break;

                        default:
                            break;
                    }

                } else {
                    // A tutorial run with no scenario row resets the save data with true, and
                    // refreshes the header to match.
                    GameManager.SaveData.Reset(true);
                    _header.StatusUpdate();
                }

                // After half a second, growth is unfrozen and the tutorial starts with the
                // scene-start and scene-complete callbacks.
                CoroutineCommon.CallWaitForSeconds(0.5f, () => {
                    _isAcitveWaiting = false;
                    TutorialManager.StartTutorial(nextScene, onSceneStart: Tutorial_SceneStart, onSceneComplete: Tutorial_SceneComplete);
                });

            } else {
                if (onCompleted != null) {
                    onCompleted();
                }
            }
        }

        /// <summary>
        /// 畑を自動で耕す
        /// </summary>
        /// <returns></returns>
        IEnumerator Tutorial_Cropping() {
            // Freezes growth, then waits frame by frame until no enabled soil holds a vegetable,
            // meaning all planted vegetables have been harvested. It then calls Next for Cropping1
            // and then Watering1.
            _isAcitveWaiting = true;

            while (_soils.FindAll(soil => soil.IsEnable && !string.IsNullOrEmpty(soil.VagetableID) == true).Count > 0) {
                yield return null;
            }

            _isAcitveWaiting = false;
            TutorialManager.Next(TutorialScene.Cropping1);
            TutorialManager.Next(TutorialScene.Watering1);
        }

        /// <summary>
        /// あるシーンが始まる瞬間
        /// </summary>
        ///<param name="startScene">始まったシーンのenum</param>
        void Tutorial_SceneStart(TutorialScene startScene) {
        }


        /// <summary>
        /// あるシーンが終わった瞬間
        /// </summary>
        /// <param name="completeScene">終わったシーンのenum</param>
        void Tutorial_SceneComplete(TutorialScene completeScene) {
            // Cases that only highlight UI do not call Next here; those steps advance elsewhere,
            // for example Share2 from the share dialog and SupportItem2 when the rain ends.
            switch (completeScene) {
                case TutorialScene.Intro1:
                    #region 広告トラッキング
                    // iOS
                    AdBrixPluginIOS.Retention("tutorial-start");
                    AdBrixPluginIOS.FirstTimeExperience("tutorial-start");
                    // Android
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("tutorial-start");
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial-start");
                    #endregion

                    TutorialManager.Next();
                    break;

                case TutorialScene.Cropping1:
                    // Three ripening steps plant up to three vegetables, or fewer if fewer soils
                    // are free, before the soil area is highlighted.
                    Utility.Logic.Loop(3, () => VegetableRipening());

                    UIManager.PickupUI(_soilArea, false, true, false);
                    StartCoroutine(Tutorial_Cropping());
                    break;

                case TutorialScene.Watering1:
                    UIManager.PickupUI(_wateringCans.gameObject, false, true, true);
                    break;

                case TutorialScene.Vegetable1:
                    // Grants 10000 Money and 15000 FarmMoney before highlighting the vegetables
                    // menu button.
                    GameManager.SaveData.Money += 10000;
                    GameManager.SaveData.FarmMoney += 15000;
                    UIManager.PickupUI(HomeMenu.FindHomeMemu(HomeMenu.Type.Vegetables).gameObject, false, true, true);
                    break;

                case TutorialScene.Vegetable4:
                    // Highlights the list cell for vegetable ID 2, and VegetableUp1 below picks ID
                    // 1. The Find result is used directly, so the cell must already be on screen.
                    UIManager.PickupUI(FindObjectsOfType<VegetableItemCell>().ToList().Find(vegetable => vegetable.Vegetable._VegetableID == 2).gameObject, false, true, false);
                    break;

                case TutorialScene.Vegetable5:
                    FindObjectOfType<JALRERA.UI.TweenAnimeObject>().Close(() => {
                        TutorialManager.Next();
                    });
                    break;

                case TutorialScene.VegetableUp1:
                    UIManager.PickupUI(FindObjectsOfType<VegetableItemCell>().ToList().Find(vegetable => vegetable.Vegetable._VegetableID == 1).gameObject, false, true, false);
                    break;

                case TutorialScene.VegetableUp2:
                    UIManager.UnloadNowScene(0f, false, () => TutorialManager.Next());
                    break;

                case TutorialScene.ScenarioStart1:
                    // Loads the ID_3 scenario; on return, CheckTutorial resumes at ScenarioEnd1.
                    GameManager.LoadScenarioScene(Google2u.Scenarios.Instance.GetRow(Google2u.Scenarios.rowIds.ID_3), true);
                    break;

                case TutorialScene.Share2:
                    UIManager.PickupUI(_btnShareSNS.gameObject, false, true, false);
                    break;

                case TutorialScene.SupportItem2:
                    // Gives one ID_1 support item and lights the new-item icon. This step is
                    // advanced later by the rain handling in RainyEnd and
                    // Animation_RainyEndComplete.
                    Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1).Get();

                    ShowNewIconSupportItem(true);
                    UIManager.PickupUI(HomeMenu.FindHomeMemu(HomeMenu.Type.SupportItem).gameObject, false, true, false);
                    break;

                case TutorialScene.SupportItem4:
                    // Highlights the scene object named "Brown_Flame2" and advances after three
                    // seconds.
                    UIManager.PickupUI(GameObject.Find("Brown_Flame2"), false, true, false);
                    CoroutineCommon.CallWaitForSeconds(
                        time: 3,
                        onComplete: () => TutorialManager.Next()
                   );
                    break;

                case TutorialScene.SupportItem5:
                    UIManager.PickupUI(HomeMenu.FindHomeMemu(HomeMenu.Type.Shop).gameObject, false, true, false);
                    // The shop button is disabled during the three-second highlight and re-enabled
                    // just before advancing, so it cannot be pressed in between.
                    HomeMenu.FindHomeMemu(HomeMenu.Type.Shop).GetComponent<Button>().enabled = false;
                    CoroutineCommon.CallWaitForSeconds(
                        time: 3,
                        onComplete: () => {
                            HomeMenu.FindHomeMemu(HomeMenu.Type.Shop).GetComponent<Button>().enabled = true;
                            TutorialManager.Next();
                        });
                    break;

                case TutorialScene.CharmUp4:
                    UIManager.PickupUI(HomeMenu.FindHomeMemu(HomeMenu.Type.CharmUP).gameObject, false, true, true);
                    break;

                case TutorialScene.Completed:
                    // Completion resets the login state, then runs the start-up popups, which end
                    // by clearing _isAcitveWaiting.
                    GameManager.SaveData.LoginReset();
                    ShowStartUp();
                    RewardStatusUpdate();

                    #region 広告トラッキング
                    // iOS
                    AdBrixPluginIOS.Retention("tutorial-complete");
                    AdBrixPluginIOS.FirstTimeExperience("tutorial-complete");
                    // Android
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("tutorial-complete");
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial-complete");
                    #endregion

                    break;

                default:
                    // Steps without special handling advance immediately.
                    TutorialManager.Next();
                    break;
            }
        }


        /// <summary>
        /// お知らせ表示＆ログインボーナス＆広告ボタン
        /// </summary>
        void ShowStartUp() {
            // Runs in this order: information popup, then tips or text ad, then login bonus, then
            // ads. Growth is unfrozen only at the very end.
            SystemManager.ShowInformation(isSplashShow: true, onClose: () => {

                UIManager.ShowTipsOrTextAD(onComplete: () => {
                    ProvideLoginBonus(onComplete: () => {
                        SystemManager.ShowAMoAdNatural(true);
                        SystemManager.ChartBoost_ShowInterstitialAD("Home Screen");
                        _isAcitveWaiting = false;
                    });
                });
            });
        }


        /// <summary>
        /// ログインボーナス提供処理
        /// </summary>
        /// <param name="onComplete"></param>
        void ProvideLoginBonus(System.Action onComplete = null) {
            // A day value of -1 means there is no bonus to give, and onComplete runs directly;
            // otherwise onComplete is handed to the bonus screen.
            GameManager.SaveData.ProvideLoginBonus(onCompleted: (currentLoginDay) => {
                if (currentLoginDay != -1) {
                    UIManager.ShowLoginBonus(currentLoginDay,
                        onSelected: (type) => {
                            switch (type) {
                                case LoginBonusType.Diamond:
                                    GameManager.SaveData.Dia++;
                                    _header.StatusUpdate();
                                    break;

                                default:
                                    // Non-diamond bonus types are cast to int and matched against
                                    // _SupportItemID, so those enum values must equal support-item
                                    // IDs.
                                    Google2u.SupportItems.Instance.Rows.Find(row => row._SupportItemID == (int)type).Get();
                                    ShowNewIconSupportItem(true);
                                    break;
                            }
                        },
                        onComplete: onComplete);
                } else {
                    if (onComplete != null) {
                        onComplete();
                    }
                }
            });
        }

        /// <summary>
        /// 報酬ステータス更新
        /// 動画広告報酬
        /// Facebook/Twitter投稿報酬(１日１回)
        /// </summary>
        void RewardStatusUpdate() {
            // The movie popup and button follow CanMovieReward, and the share button follows
            // CanShareReward. The method is rerun after each reward is granted, so a spent reward
            // hides its button.
            _animeMoviePopup.gameObject.SetActive(GameManager.SaveData.CanMovieReward());
            _btnMovieAD.gameObject.SetActive(GameManager.SaveData.CanMovieReward());
            _btnShareSNS.gameObject.SetActive(GameManager.SaveData.CanShareReward());

            if (TutorialManager.IsCompleted && _animeMoviePopup.isActiveAndEnabled) {
                _animeMoviePopup.Play();
            }

            // When a special reward is due, one ID_1 item is given and put into use immediately,
            // then the status cells are rebuilt.
            GameManager.SaveData.ProvideSpecialReward(onCompleted: () => {
                Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1).Get();
                Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1).Use();
                SupportItemStatusUpdate();
            });
        }


        /// <summary>
        /// 他アプリ宣伝ステータス更新
        /// </summary>
        void SQPRAppUpdate() {
            // Old cells are removed first, so repeated calls don't pile up duplicates.
            _rtSQAppParent.RemoveChildrens();
            SystemManager.NetworkConnection(
                url: AppData.URL_JSON_PR_APP,
                Done: (www) => {
                    // Flags arrive as strings, so a value that is not a string makes TryParse fail
                    // and nothing is shown. Each app entry also needs its own is_show of 1 and a
                    // title different from this app's short name.
                    var root = Json.Deserialize(www.text) as IDictionary;
                    int isShow = 0;
                    if (int.TryParse(root["is_show"] as string, out isShow) && isShow == 1) {
                        var data = root[Platform.OS] as IList;
                        foreach (IDictionary appData in data) {
                            if (int.TryParse(appData["is_show"] as string, out isShow) && isShow == 1 && appData["title"] as string != AppData.APP_NAME_SHORT) {
                                var sqApps = Instantiate(_sqAppPrefab);
                                sqApps.appData = appData;
                                sqApps.SetParent(_rtSQAppParent);
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// お助けアイテムのステータス更新
        /// </summary>
        void SupportItemStatusUpdate() {
            // リセット
            foreach (Transform child in _tSIStatusParentUp) {
                GameObject.DestroyObject(child.gameObject);
            }
            // Upper cells are always rebuilt. The lower area is cleared only when the promoted-app
            // parent is hidden, which happens when an earlier call placed a rain cell there; its
            // other children are destroyed and the parent is shown again.
            if (!_rtSQAppParent.gameObject.activeSelf) {
                foreach (Transform child in _tSIStatusParent) {
                    if (!child.Equals(_rtSQAppParent.transform)) {
                        GameObject.DestroyObject(child.gameObject);
                    }
                }
                _rtSQAppParent.gameObject.SetActive(true);
            }

            // For each item in use, a SupportItemStatusCell is built with the item's key and start
            // time. Rain goes to the lower area and replaces the promoted apps; all other items go
            // to the upper area.
            AssetsManager.LoadingAsset<GameObject>("prefabs", "SupportItemStatusCell", (prefab) => {
                GameManager.SaveData.UsingSupportItems.ToList().ForEach(kvp => {
                    // インスタンス化
                    var cell = Instantiate(prefab).GetComponent<SupportItemStatusCell>();
                    cell.UsingSupportItemData = new KeyValuePair<string, DateTime>(kvp.Key, kvp.Value);

                    //----------
                    //雨は下画面、それ以外は上画面に表示する
                    //----------
                    if (kvp.Key == SupportItemType.Rain.ToString("D")) {
                        cell.SetParent(_tSIStatusParent);
                        _rtSQAppParent.gameObject.SetActive(false);

                        // During SupportItem2, the highlight moves to the soil area once the rain
                        // cell appears.
                        if (TutorialManager.CurrentScene == TutorialScene.SupportItem2) {
                            UIManager.ResetPickupUI();
                            UIManager.PickupUI(_soilArea, false, true, false);
                        }

                    } else {
                        //そうでない場合は、上表示
                        cell.SetParent(_tSIStatusParentUp);
                    }
                });
            });
        }


        /// <summary>
        /// Turns the new-item icon on or off; the call is ignored when no HomeScene exists.
        /// </summary>
        public static void ShowNewIconSupportItem(bool isOn) {
            if (_instance != null) {
                _instance._imgNewIcon.gameObject.SetActive(isOn);
            }
        }


        /// <summary>
        /// 雨エフェクト開始＆BGM開始
        /// </summary>
        void RainyStart() {
            // Activating both objects stops Update from calling RainyStart again. The Complete
            // handler removes itself when the start animation ends, then switches to the looping
            // animation.
            _rainyEffect.gameObject.SetActive(true);
            _imgRainyEffectBackground.gameObject.SetActive(true);
            _rainyEffect.state.SetAnimation(trackIndex: 0, animationName: "start", loop: false);
            _rainyEffect.state.Complete += Animation_RainyStartComplete;
            // Hides the first child of the lower status parent while the rain lasts; RainyEnd
            // shows it again.
            _tSIStatusParent.GetChild(0).gameObject.SetActive(false);

            SoundManager.PlayLoopSE("rain");
        }

        /// <summary>
        /// 雨エフェクト終了＆BGM終了
        /// </summary>
        void RainyEnd() {
            // Only the background is hidden here; the effect stays active through its end
            // animation and is deactivated in Animation_RainyEndComplete.
            _imgRainyEffectBackground.gameObject.SetActive(false);
            _rainyEffect.state.SetAnimation(trackIndex: 0, animationName: "end", loop: false);
            _rainyEffect.state.Complete += Animation_RainyEndComplete;
            _tSIStatusParent.GetChild(0).gameObject.SetActive(true);

            SoundManager.StopLoopSE();
            SoundManager.PlaySE("shine");

            // Finishes the ID_1 support item, then calls Next for SupportItem2.
            Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1).Finish();

            TutorialManager.Next(scene: TutorialScene.SupportItem2);
        }

        /// <summary>
        /// アニメーション開始終了時、ここから永遠に流す
        /// </summary>
        ///<param name="pState"></param>
        ///<param name="pTrack"></param>
        void Animation_RainyStartComplete(Spine.AnimationState pState, int pTrack, int pLoopCount) {
            // Unsubscribing first keeps this handler from running again each time the looping
            // animation completes a cycle.
            _rainyEffect.state.Complete -= Animation_RainyStartComplete;
            _rainyEffect.state.SetAnimation(trackIndex: 0, animationName: "animation", loop: true);
        }

        /// <summary>
        /// When the end animation finishes, the handler removes itself and hides the effect; during
        /// SupportItem2 it also clears the highlight and advances the tutorial.
        /// </summary>
        void Animation_RainyEndComplete(Spine.AnimationState pState, int pTrack, int pLoopCount) {
            _rainyEffect.state.Complete -= Animation_RainyEndComplete;
            _rainyEffect.gameObject.SetActive(false);

            if (TutorialManager.CurrentScene == TutorialScene.SupportItem2) {
                UIManager.ResetPickupUI();
                TutorialManager.Next();
            }
        }

        #endregion

        #region Other Action.

        /// <summary>
        /// Harvest callback bound to a soil. The vegetable's current rank price is stored as one
        /// crop entry and shown in the farm animation, and reaching the farm's _CropsSize entries
        /// starts a payout.
        /// </summary>
        void GetVegetable(Google2u.VegetablesRow vegetablesRow) {
            SoundManager.PlaySE("farm_in");
            GameManager.SaveData.VegetableCrops.Add(vegetablesRow.CurrentRankPrice());
            _farm.PlayAnimation(vegetablesRow.CurrentRankPrice());
            _cropsStatus.StatusUpdate();

            if (Google2u.Farms.Instance.CurrentFarmsRow()._CropsSize <= GameManager.SaveData.VegetableCrops.Count) {
                StartCoroutine(Cropping());
            }
        }

        /// <summary>
        /// 野菜が実る
        /// </summary>
        void VegetableRipening() {
            // 購入した野菜
            var vegetableRow = Google2u.Vegetables.Instance.Rows.FindAll(
                row => row.IsReleased()).RandomGet();
            // 購入した木箱で、いま使われていない木箱ＩＤで
            var availableSoils = _soils.FindAll(soil => soil.IsEnable && string.IsNullOrEmpty(soil.VagetableID) == true);
            // The vegetable is chosen at random among released ones even when no soil is free; in
            // that case nothing changes.
            if (availableSoils.Count > 0) {
                // Of the free enabled soils, the one with the smallest ID is filled first.
                var minAvailableSoil = availableSoils.FindMin(soil => soil.ID);
                // VagetableID holds the row name at index _VegetableID - 1, so ID 2 gives
                // rowNames[1]; Start restores soils by this same name.
                minAvailableSoil.VagetableID = Google2u.Vegetables.Instance.rowNames[vegetableRow._VegetableID - 1];
                minAvailableSoil.GetVegetable = delegate { GetVegetable(vegetableRow); };
            }
        }

        /// <summary>
        /// 収穫する
        /// </summary>
        /// <returns></returns>
        IEnumerator Cropping() {
            // A call made while a payout is running skips straight to the final yield.
            if (!_isCropping) {
                _isCropping = true;

                SoundManager.PlaySE("truck_horn");
                double cropsValue = GameManager.SaveData.CropsMoney();

                // If both rate-up items are in use, the double-rate item is checked first and
                // wins.
                int vegetableRate = 1;
                if (GameManager.SaveData.UsingSupportItems.ContainsKey(SupportItemType.VegetableRateUp2.ToString("D"))) {
                    vegetableRate = 2;

                } else if (GameManager.SaveData.UsingSupportItems.ContainsKey(SupportItemType.VegetableRateUp5.ToString("D"))) {
                    vegetableRate = 5;
                }

                // The crop value is split by the farm's _SalaryRate and multiplied by the rate,
                // with each part rounded up. Example: value 1000, rate 0.25, double item:
                // FarmMoney gains ceil(1000 × 0.75 × 2) = 1500 and Money gains ceil(1000 × 0.25 ×
                // 2) = 500.
                GameManager.SaveData.FarmMoney += (ulong)Math.Ceiling(cropsValue * (1 - Google2u.Farms.Instance.CurrentFarmsRow()._SalaryRate) * vegetableRate);
                GameManager.SaveData.Money += (ulong)Math.Ceiling(cropsValue * Google2u.Farms.Instance.CurrentFarmsRow()._SalaryRate * vegetableRate);
                // Removes the oldest _CropsSize entries before the truck animation, so crops
                // harvested while it plays stay in the list for the next load.
                GameManager.SaveData.VegetableCrops.RemoveRange(0, Google2u.Farms.Instance.CurrentFarmsRow()._CropsSize);

                // Waits frame by frame for the truck start callback before playing the register
                // sound and refreshing the status.
                bool isStartAnimeComp = false;
                _farm.PlayTruckStart(OnStartComplet: () => isStartAnimeComp = true);
                while (!isStartAnimeComp) {
                    yield return null;
                }

                SoundManager.PlaySE("cash_register");
                _header.StatusUpdate();
                _cropsStatus.StatusUpdate();

                // After the payout, the active rate-up item is finished: table row index 2 in the
                // first branch and index 3 in the second. The status cells are then rebuilt.
                if (GameManager.SaveData.UsingSupportItems.ContainsKey(SupportItemType.VegetableRateUp2.ToString("D"))) {
                    Google2u.SupportItems.Instance.Rows[2].Finish();
                    SupportItemStatusUpdate();

                } else if (GameManager.SaveData.UsingSupportItems.ContainsKey(SupportItemType.VegetableRateUp5.ToString("D"))) {
                    Google2u.SupportItems.Instance.Rows[3].Finish();
                    SupportItemStatusUpdate();
                }

                // Cleared only after the animation, so a harvest that reaches the size in the
                // meantime starts no second payout; the next harvest at or above the size starts
                // one.
                _isCropping = false;
            }
            yield return null;
        }

        /// <summary>
        /// 水がたまったら大量発芽
        /// </summary>
        void WateringMeterMaxEvent() {
            // Each pass fills one free enabled soil, so the loop ends once every enabled soil
            // holds a vegetable.
            while (_soils.Find(soil => soil.IsEnable && string.IsNullOrEmpty(soil.VagetableID)) != null) {
                VegetableRipening();
            }
        }


        /// <summary>
        /// 最初に何周か終わったときの演出
        /// </summary>
        void ShowFirstFinishMessage(System.Action onComplete = null) {
            // Shown only when there is exactly one scenario root with at least ten entries, and
            // only until the new-game dialog sets the FirstOutro preference to 1. onComplete is
            // called only on this path, after the second message and the new-game button
            // highlight.
            if (GameManager.SaveData.ScenarioRoots.Count == 1 && GameManager.SaveData.ScenarioRoots.First().Count >= 10 && PlayerPrefs.GetInt( "PrefKey.FirstOutro", 0) != 1) {
                UIManager.ShowMessageText(message: "どうだった？今回の結果は満足行ったか？\nもしもう一度やり直したい部分があったなら\n「新たな出会い」のボタンを押すとやり直すことができる。", comp: () => {
                    UIManager.ShowMessageText(message: "農場の規模や、購入した野菜は一緒だが\n野菜の質は最初にもどるし、資産や給料は無くなってしまう。それでもよければ押してみなさい。", comp: () => {
                        UIManager.PickupUI(_btnNewGame.gameObject, false, true, false);

                        if (onComplete != null) {
                            onComplete();
                        }
                    });
                });
            }
        }

        /// <summary>
        /// 右下のメニューボタンをクリックした時の処理
        /// </summary>
        void OnClickMenus(HomeMenu.Type type) {
            // Any menu click hides the natural ad; each branch shows it again on some of its
            // exits.
            SystemManager.ShowAMoAdNatural(false);
            switch (type) {
                //SNS
                case HomeMenu.Type.ShareSNS:
                    var message = string.Format("農場を繁盛させるには、営業も大切\n" +
                        "<size=42>SNSを利用して、農場をアピールしましょう。\n頑張って営業すると、お助けアイテムの\n「{0}」を１つプレゼント！</size>",
                        Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1)._Name);

                    var shareDialog = DefaultDialog.Create(
                        style: DialogStyle.Share,
                        message: message);
                    // The reward is granted only on a successful share. The Share2 tutorial step
                    // advances either way, and the yes button also advances it.
                    shareDialog.ShareCompletion = (isSucceeded, shareType) => {
                        // シェアやめるが発動してもしなくてもシェア終了としてみなす。
                        if (isSucceeded) {
                            GameManager.SaveData.ProvideShareReward(onCompleted: () => {
                                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("share", shareType.ToString("G"));
                                AdBrixPluginIOS.RetentionWithParam("share", shareType.ToString("G"));
                                Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1).Get();

                                ShowNewIconSupportItem(true);
                                RewardStatusUpdate();
                            });
                        }
                        TutorialManager.Next(scene: TutorialScene.Share2);
                    };
                    shareDialog.SetButtonYes(click: () => {
                        SystemManager.ShowAMoAdNatural(true);
                        TutorialManager.Next(scene: TutorialScene.Share2);
                    });
                    shareDialog.Show();

                    // Clears the Share2 highlight once the dialog is open.
                    if (TutorialManager.CurrentScene == TutorialScene.Share2) {
                        UIManager.ResetPickupUI();
                    }
                    break;

                //NEW GAME（２回目以降）
                case HomeMenu.Type.NewGame:
                    // Until the FirstOutro flag is set, the new-game button may still be
                    // highlighted from ShowFirstFinishMessage.
                    if (PlayerPrefs.GetInt( "PrefKey.FirstOutro", 0) != 1) {
                        UIManager.ResetPickupUI();
                    }

                    // The round offered is the root count plus one, so two roots give round 3.
                    var howMany = string.Format("{0}週目を行いますか？\n以下の内容を引き継ぎます。", GameManager.SaveData.ScenarioRoots.Count + 1);
                    var newGameDialog = DefaultDialog.Create(
                        style: DialogStyle.YesNo,
                        message: howMany);
                    // Lists what carries over: the farm level with the soil size of the farm row
                    // matching FarmLevel, the vegetables, the Dia count with thousands separators,
                    // and the support items.
                    newGameDialog.SetKeyValues(keyValues: new Dictionary<string, string>() {
                        { "・納屋レベル", string.Format("レベル{0} 最大栽培数{1}", GameManager.SaveData.FarmLevel, Google2u.Farms.Instance.Rows.Find(farm => farm._FarmID == GameManager.SaveData.FarmLevel)._SoilSize) },
                        { "・入荷済みの野菜", "全て（レベル１から）" },
                        { "・ダイヤ", string.Format("{0}個", GameManager.SaveData.Dia.ToString("#,0")) },
                        { "・お助けアイテム", "全て" },
                    }, width: 800);
                    // Confirming sets the flag, resets the scenario, gives one ID_1 item after a
                    // message, and reloads the home scene.
                    newGameDialog.SetButtonYes(click: () => {
                        if (PlayerPrefs.GetInt( "PrefKey.FirstOutro", 0) != 1) {
                            PlayerPrefs.SetInt( "PrefKey.FirstOutro", 1);
                        }
                        GameManager.SaveData.ResetScenario();
                        UIManager.ShowMessageText(message: string.Format("やり直した後は最初が大変だ。\n「{0}」をやるから、頑張るんだぞ。", Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1)._Name), comp: () => {
                            Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1).Get();
                            ShowNewIconSupportItem(true);
                            UIManager.LoadScene(SceneName.Home);
                        });
                    });
                    // On the first decline, the flag is set and a hint is shown before the ad
                    // returns; later declines only restore the ad.
                    newGameDialog.SetButtonNo(click: () => {
                        if (PlayerPrefs.GetInt( "PrefKey.FirstOutro", 0) != 1) {
                            PlayerPrefs.SetInt( "PrefKey.FirstOutro", 1);
                            UIManager.ShowMessageText(
                                message: "やり直したくなった場合は「新たな出会い」を押したらいいからな。",
                                comp: () => SystemManager.ShowAMoAdNatural(true));
                        } else {
                            SystemManager.ShowAMoAdNatural(true);
                        }
                    });
                    newGameDialog.Show();
                    break;

                //おためし広告  >>  報酬配る
                case HomeMenu.Type.MovieAD:
                    // Stops the popup animation before showing the intro message and the yes/no
                    // dialog.
                    _animeMoviePopup.Stop();
                    var message3 = string.Format("ちょっとテレビでも見て休憩でもどうだ？\n「{0}」がもらえるみたいだぞ？", Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1)._Name);

                    UIManager.ShowMessageText(comp: () => {
                        var message2 = string.Format("短い動画を見て\n「{0}」を１つプレゼント！", Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1)._Name);
                        var movieDialog = DefaultDialog.Create(
                            style: DialogStyle.YesNo,
                            message: message2);
                        movieDialog.SetButtonYes(click: () => {
                            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("play_movie_ad");
                            AdBrixPluginIOS.Retention("play_movie_ad");
                            // Only the FinishedPlaying status grants the ID_1 item and refreshes
                            // the reward buttons; any other status does nothing.
                            SystemManager.AdfurikunMovieAdStart(completion: (status) => {
                                switch (status) {
                                    // 最後まで見たら
                                    case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
                                        GameManager.SaveData.ProvideMovieReward(() => {
                                            Google2u.SupportItems.Instance.GetRow(Google2u.SupportItems.rowIds.ID_1).Get();
                                            ShowNewIconSupportItem(true);
                                            RewardStatusUpdate();
                                        });
                                        break;
                                }
                            });
                        });
                        movieDialog.SetButtonNo(click: () => {
                            SystemManager.ShowAMoAdNatural(true);
                        });
                        movieDialog.Show();
                    }, message: message3);
                    break;
            }
        }

        #endregion

    }
}
