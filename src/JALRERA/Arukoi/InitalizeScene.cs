/*
 * Runs the start-up screen: when GameManager raises its init event, it waits for Unity's cache
 * system, sets up the AssetBundle manager, downloads the manifest bundles under a progress dialog,
 * then preloads vegetable and farm sprites, spine assets and sounds before revealing the
 * tap-to-start text and the data-recovery button. Control passes along a chain: Initialize starts
 * the _Initialize coroutine, which calls DownloadingAseetBundles, whose completion callback starts
 * LoadingAssetBundles, whose sound-loading callback shows the two controls. Tapping start goes
 * either to Home or, after resetting save data, to the scenario scene. Data recovery clears the
 * caches and re-enters the chain at _Initialize.
 */
using System;
using System.Collections;
using System.IO;
using AssetBundles;
using JALRERA;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using UnityEngine;
using UnityEngine.UI;
using Utage;

namespace JALRERA.Arukoi
{
    public class InitalizeScene : BaseScene
    {
        /// <summary>
        /// Hidden in Awake, shown by the SoundManager.Loading callback at the end of
        /// LoadingAssetBundles, and hidden again by either click handler.
        /// </summary>
        [SerializeField]
        private Text _txtTapToStart;

        [SerializeField]
        private Button _btnDataRecovery;

        /// <summary>
        /// The start-up chain is triggered by the static SystemManager and GameManager events, not
        /// by this scene; both controls start hidden so the player cannot start or recover before
        /// loading ends.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // Keeps the GameManager's GameObject alive when UIManager or GameManager later replace
            // this scene.
            DontDestroyOnLoad(FindObjectOfType<GameManager>());

            SystemManager.InitHandler += Initialization;
            GameManager.InitalizeHandler += Initialize;

            this._txtTapToStart.gameObject.SetActive(false);
            this._btnDataRecovery.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sends the "initialize" retention event through both the Android and the iOS plugin
        /// calls; both calls are made with no platform check here.
        /// </summary>
        private void Initialization()
        {
            Debug.LogFormat("{0}", System.Reflection.MethodBase.GetCurrentMethod().Name);

            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("initialize");
            AdBrixPluginIOS.Retention("initialize");

            // Leaves InitHandler once it has run.
            SystemManager.InitHandler -= Initialization;
        }

        private void Initialize()
        {
            StartCoroutine(_Initialize());
        }

        /// <summary>
        /// The delay is 0 on first launch and 0.5 s when called from data recovery.
        /// </summary>
        protected IEnumerator _Initialize(float delay = 0.0f)
        {
            // Waits one frame at a time until Unity's caching system reports ready, before any
            // bundle work starts.
            while (Caching.ready == false)
            {
                yield return null;
            }

            yield return new WaitForSeconds(delay);

            // AssetBundle初期化処理
            AssetBundleManager.SetSourceAssetBundleDirectory(AppData.ASSETBUNDLE_VER + AssetBundles.Utility.GetPlatformName() + "/");
            var request = AssetBundleManager.Initialize();
            // AssetBundleManager.Initialize may return null; only a non-null request is run to
            // completion as a nested coroutine.
            if (request != null)
            {
                yield return StartCoroutine(request);
            }

            DownloadingAseetBundles();
        }

        private void DownloadingAseetBundles()
        {
            // The callbacks below either report progress, or dismiss this dialog and start
            // LoadingAssetBundles, or dismiss it and offer a retry.
            var dialog = DefaultDialog.Create(DialogStyle.Progress, "ダウンロード中");
            dialog.Show();

            AssetBundleManager.SetSourceAssetBundleURL(AppData.URL_ASSETBUNDLE);
            AssetBundleManager.LoadingManifestAssetBundles(
                // ダウンロード進行状況
                (value) =>
                {
                    dialog.SetProgress(value);
                },
                // ダウンロード完了
                () =>
                {
                    dialog.SetProgress(1.0f);
                    dialog.Dismiss();
                    StartCoroutine(LoadingAssetBundles());
                },
                // ダウンロード失敗
                () =>
                {
                    dialog.SetProgress(0.0f);
                    dialog.Dismiss();
                    // Retry calls DownloadingAseetBundles again, which builds a fresh dialog and
                    // re-registers all three callbacks; retries are not counted or limited.
                    SystemManager.ShowNetWorkRetryDialog("初期データのダウンロードに失敗しました。\nネットワーク環境を確認して\n【リトライ】を押してください。", () =>
                    {
                        DownloadingAseetBundles();
                    });
                }
            );
        }

        private void DownloadingAseetBundlesCompletion()
        {
            AdBrixPluginIOS.Retention("assets-downloaded");
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("assets-downloaded");

            SoundManager.PlaySE("transitions");
            
            // A registered save goes to Home unless TutorialManager.IsInitialize is true; in that
            // case, or with no registration, the save is reset, written, and the tutorial starts
            // from TutorialScene.Initialize.
            if (GameManager.SaveData.IsRegister() && !TutorialManager.IsInitialize)
            {
                UIManager.LoadScene(SceneName.Home);
            }
            else
            {
                AdBrixPluginIOS.FirstTimeExperience("initialize");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("initialize");
                GameManager.SaveData.Reset();
                GoogleSheet.SaveData_2.Save(GameManager.SaveData);
                TutorialManager.CurrentScene = TutorialScene.Initialize;
                GameManager.LoadScenarioScene();
            }
        }

        /// <summary>
        /// Progress is split so the vegetable sprites fill 0 to 0.9, the spine step sets 0.95 and
        /// finished sound loading sets 1.0.
        /// </summary>
        private IEnumerator LoadingAssetBundles()
        {
            yield return new WaitForSeconds(0.5f);

            var dialog = DefaultDialog.Create(DialogStyle.Progress, "ファイル更新中");
            dialog.Show();
            dialog.SetProgress(0.0f);

            yield return null;

            // Load and retrieve the AssetBundle.
            string error = string.Empty;
            LoadedAssetBundle asset = null;
            // Polls once per frame until the bundle is available or its download has failed.
            while (asset == null && string.IsNullOrEmpty(error))
            {
                // GetLoadedAssetBundle reports failure through the out error, which ends the loop
                // just as a non-null bundle does.
                asset = AssetBundleManager.GetLoadedAssetBundle("sprites/vegetables", out error);
                yield return null;
            }

            // Load the vegetable sprites.
            if (asset != null && string.IsNullOrEmpty(error) == true)
            {
                // Each row's sprite is loaded by the name "id_" plus its VegetableID plus ".png",
                // one after another.
                foreach (var row in Google2u.Vegetables.Instance.Rows)
                {
                    var productRequest = asset.m_AssetBundle.LoadAssetAsync<Sprite>("id_" + row._VegetableID + ".png");
                    yield return productRequest;

                    // For the row at index i of n rows this is 0.9 * (i + 1) / n; with 10 rows the
                    // third row gives 0.27 and the last gives 0.9.
                    dialog.SetProgress(0.9f * (Google2u.Vegetables.Instance.Rows.IndexOf(row) + 1) / Google2u.Vegetables.Instance.Rows.Count);
                }
            }

            // Load and retrieve the AssetBundle.
            asset = null;
            // error is not cleared after the vegetable loop, so an error there skips this loop and
            // the farm sprite load.
            while (asset == null && string.IsNullOrEmpty(error))
            {
                asset = AssetBundleManager.GetLoadedAssetBundle("sprites/farms", out error);
                yield return null;
            }

            if (asset != null && string.IsNullOrEmpty(error) == true)
            {
                // Only the sprite for the saved FarmLevel is loaded, with an upper-case "ID_"
                // prefix unlike the vegetable names.
                var farmsRequest = asset.m_AssetBundle.LoadAssetAsync<Sprite>("ID_" + GameManager.SaveData.FarmLevel + ".png");
                yield return farmsRequest;
            }

            // This call is not yielded on, so the coroutine moves on as soon as it returns.
            AssetsManager.LoadingAllAssets<UnityEngine.Object>("spine");

            dialog.SetProgress(0.95f);

            yield return null;

            SystemManager.ShowHeaderAD(false);

            // The controls appear only once SoundManager calls back that loading is finished.
            SoundManager.Loading(() =>
            {
                dialog.SetProgress(1.0f);
                dialog.Dismiss();
                this._txtTapToStart.gameObject.SetActive(true);
                this._btnDataRecovery.gameObject.SetActive(true);
            });
        }

        public void OnClickTapToStart()
        {
            // The transition starts before the controls are hidden; hiding them keeps a second tap
            // from running it again.
            DownloadingAseetBundlesCompletion();
            this._txtTapToStart.gameObject.SetActive(false);
            this._btnDataRecovery.gameObject.SetActive(false);
        }

        /// <summary>
        /// Only the Yes button hides the controls, deletes the SDK temporary cache and restarts
        /// from _Initialize with a 0.5 s delay; saved play data is not touched here.
        /// </summary>
        public void OnClickDataRecovery()
        {
            SoundManager.PlaySE("system_ok");
            var dialog = DefaultDialog.Create(DialogStyle.YesNo, "保存されたデータを削除して\n再度ダウンロードします。\n\n<size=40>プレイデータは削除されません。ストーリーが\n表示されないなど、データの破損が考えられる\n場合に限り行ってください。</size>\n\nデータの修復を行いますか？");
            dialog.SetButtonYes(string.Empty, () =>
            {
                this._txtTapToStart.gameObject.SetActive(false);
                this._btnDataRecovery.gameObject.SetActive(false);
                DeleteCache(FileIOManagerBase.SdkTemporaryCachePath);
                StartCoroutine(_Initialize(0.5f));
            });
            dialog.Show();
        }

        /// <summary>
        /// Deletes the directory and all its contents when it exists, logging either way;
        /// Caching.CleanCache runs in both cases and empties Unity's downloaded bundle cache.
        /// </summary>
        private void DeleteCache(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
                Debug.Log("Delete " + path);
            }
            else
            {
                Debug.Log("Not found " + path);
            }
            Caching.CleanCache();
        }
    }
}
