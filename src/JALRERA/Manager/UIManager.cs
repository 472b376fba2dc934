/*
 * Gives static access, through the singleton instance, to the game's shared UI. It spawns
 * login-bonus, tips and text-ad panels on the default canvas, shows the message box, and
 * highlights one element with a bouncing hand arrow. Dialogs and web-view panels are kept in lists
 * in the order they were shown, so the last entry is the most recent one. Scene loads and unloads
 * run as coroutines that cover the screen, change scenes, then uncover it. Covering either plays
 * the EMTransition list or fades a black panel. Scenes stocked by AddUnloadSceneStock are unloaded
 * during the next load, and Start sets up the ad web view and hides the transition layer.
 */
using JALRERA.UI;
using JALRERA.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// UI管理
/// </summary>
namespace JALRERA.Manager
{
    public class UIManager : SingletonMonoBehaviour<UIManager>
    {
        // ---------- ---------- Default ---------- ---------- ---------- ---------- ---------- ---------- ---------- ---------- ---------- ----------

        [Header("Default -------------------")]
        [SerializeField] private Canvas _defaultCanvas;
        [SerializeField] private GameObject _loginBonusPanelPrefab;
        [SerializeField] private GameObject _tipsPanelPrefab;
        [SerializeField] private GameObject _textADPanelPrefab;
        /// <summary>
        /// Overlay that holds the copies PickupUI makes; its Image is the dark backdrop and is
        /// enabled only when a copy is made.
        /// </summary>
        [SerializeField] private RectTransform _pickupPanel;
        [SerializeField] private RectTransform _imgHandArrow;
        [Header("Default : MessageBox")]
        [SerializeField] private GameObject _messagePanel;
        [SerializeField] private MessageBox _messageBox;

        public static Canvas DefaultCanvas { get { return instance._defaultCanvas; } }
        /// <summary>
        /// Looked up with GetComponent on every access.
        /// </summary>
        public static RectTransform DefaultRectTransform { get { return instance._defaultCanvas.GetComponent<RectTransform>(); } }

        /// <summary>
        /// A new panel is made on each call; the wrapped completion runs onComplete first and then
        /// destroys the panel, so the caller need not remove it.
        /// </summary>
        public static void ShowLoginBonus(int currentLoginDay, Action<LoginBonusType> onSelected, Action onComplete)
        {
            GameObject bonusPanelObject = Instantiate(instance._loginBonusPanelPrefab);
            LoginBonusPanel bonusPanel = bonusPanelObject.GetComponent<LoginBonusPanel>();
            bonusPanel.Show(instance._defaultCanvas.transform, currentLoginDay, onSelected, () => { if (onComplete != null) onComplete(); Destroy(bonusPanel.gameObject); });
        }

        public static void ShowTipsOrTextAD(Action onComplete)
        {
            // Random.Range with integer bounds excludes the upper bound, so it draws 0 to 4 and
            // the text ad is picked one time in five, tips otherwise.
            if (UnityEngine.Random.Range(0, 5) == 1)
            {
                ShowTextAD(onComplete);
            }
            else
            {
                ShowTips(onComplete);
            }
        }

        private static void ShowTips(Action onComplete)
        {
            // If Tip.CanShow is false no panel is made and onComplete runs at once, so a sequence
            // waiting on it still moves on; otherwise the panel receives onComplete.
            if (Tip.CanShow)
            {
                GameObject tipsPanelObject = Instantiate(instance._tipsPanelPrefab);
                TipsPanel tipsPanel = tipsPanelObject.GetComponent<TipsPanel>();
                tipsPanel.Show(instance._defaultCanvas.transform, onComplete);
            }
            else
            {
                if (onComplete != null) onComplete();
            }
        }

        public static void ShowTextAD(Action onComplete)
        {
            // Same fallback as ShowTips, gated by TextAD.CanShow; this path is reached directly or
            // through ShowTipsOrTextAD.
            if (TextAD.CanShow)
            {
                GameObject tipsPanelObject = Instantiate(instance._textADPanelPrefab);
                TextADPanel tipsPanel = tipsPanelObject.GetComponent<TextADPanel>();
                tipsPanel.Show(instance._defaultCanvas.transform, onComplete);
            }
            else
            {
                if (onComplete != null) onComplete();
            }
        }

        /// <summary>
        /// Reuses the single message box: the blocking panel is switched on first and switched off
        /// in the close callback before comp runs.
        /// </summary>
        public static void ShowMessageText(string message, Action comp)
        {
            instance._messagePanel.gameObject.SetActive(true);
            instance._messageBox.Show(message, () =>
            {
                instance._messagePanel.gameObject.SetActive(false);
                if (comp != null) comp();
            }, null, null, true);
        }

        /// <summary>
        /// Same flow as ShowMessageText, with the text from TutorialManager and the last Show
        /// argument left at its default.
        /// </summary>
        public static void ShowTutorial(System.Action onComplete = null)
        {
            instance._messagePanel.gameObject.SetActive(true);
            instance._messageBox.Show(TutorialManager.TurotialsRow(),
                () =>
                {
                    instance._messagePanel.gameObject.SetActive(false);
                    if (onComplete != null) onComplete();
                }, null, null);
        }

        /// <summary>
        /// Copies made by PickupUI while the backdrop is on; ResetPickupUI destroys them.
        /// </summary>
        private static List<GameObject> pickupObjects = new List<GameObject>();
        /// <summary>
        /// Buttons that were enabled when PickupUI ran, recorded so ResetPickupUI can turn them all
        /// back on.
        /// </summary>
        private static List<Button> enabledButtons = new List<Button>();

        /// <summary>
        /// Highlights one UI object. With onBlackEscape the backdrop is shown and a copy goes onto
        /// the pickup panel, drawn above the backdrop, while the original stays put. Without it the
        /// original is used, and every other enabled Button in the scene is switched off. Returns
        /// the copy or the original, whichever the arrow points at.
        /// </summary>
        public static GameObject PickupUI(GameObject pickupObject, bool onBlackEscape = false, bool onPointing = true, bool isTop = true)
        {
            instance._pickupPanel.gameObject.SetActive(true);
            instance._pickupPanel.GetComponent<Image>().enabled = onBlackEscape;
            GameObject pickup = onBlackEscape ? Instantiate(pickupObject) : pickupObject;
            RectTransform pickupRT = pickup.GetComponent<RectTransform>();
            if (onBlackEscape)
            {
                pickupRT.SetParent(instance._pickupPanel);
                pickupRT.localScale = Vector3.one;
                pickupRT.pivot = Vector2.one * 0.5f;
                // The copy gets the original's size and a centred pivot, so the world position set
                // next puts its centre on the original's pivot point.
                pickupRT.sizeDelta = pickupObject.GetComponent<RectTransform>().sizeDelta;
                Vector3 position = pickupObject.transform.position;
                // Depth is taken from the hand arrow so the copy and the arrow share one plane.
                position.z = instance._imgHandArrow.transform.position.z;
                pickup.transform.position = position;
                pickup.ChangeLayer("Pickup");
                pickupObjects.Add(pickup);
            }
            else
            {
                // Adds to the list, so a second call without ResetPickupUI keeps the buttons
                // disabled by the first one for ResetPickupUI to re-enable.
                enabledButtons.AddRange(FindObjectsOfType<Button>().ToList().FindAll(button => button.enabled == true));
                // A recorded button stays enabled only if it is the pickup's own Button; when the
                // pickup has none, all are disabled. Buttons destroyed since recording compare
                // equal to null and are skipped.
                enabledButtons.ForEach(button =>
                {
                    if (button == null) return;
                    if (pickup.GetComponent<Button>() != null)
                        button.enabled = (button == pickup.GetComponent<Button>());
                    else
                        button.enabled = false;
                });
            }
            if (onPointing)
            {
                instance._imgHandArrow.gameObject.SetActive(true);
                // The arrow is moved onto the pickup, then shifted in local space by half the
                // pickup's height plus half its own so their edges meet. isTop puts it above the
                // pickup and mirrors it vertically. Example: pickup 100 high, arrow 60 high,
                // isTop: y rises by 50 + 30 = 80.
                instance._imgHandArrow.transform.position = pickup.transform.position;
                Vector3 position = instance._imgHandArrow.transform.localPosition;
                instance._imgHandArrow.transform.localScale = new Vector3(1.0f, isTop ? -1.0f : 1.0f, 1.0f);
                position.y += pickupRT.rect.height / 2.0f * (isTop ? 1.0f : -1.0f);
                position.y += instance._imgHandArrow.rect.height / 2.0f * (isTop ? 1.0f : -1.0f);
                position.z = 0.0f;
                instance._imgHandArrow.transform.localPosition = position;
                // MoveFrom starts 50 units further from the pickup and moves back to the computed
                // spot, ping-ponging over one second.
                iTween.MoveFrom(instance._imgHandArrow.gameObject, iTween.Hash("time", 1.0f, "loopType", iTween.LoopType.pingPong, "y", position.y + (isTop ? 50 : -50), "islocal", true));
            }
            return pickup;
        }

        /// <summary>
        /// Undoes every PickupUI call since the last reset: hides the arrow, re-enables recorded
        /// buttons that still exist, destroys all copies and hides the pickup panel.
        /// </summary>
        public static void ResetPickupUI()
        {
            instance._imgHandArrow.gameObject.SetActive(false);
            if (enabledButtons.Count > 0)
            {
                enabledButtons.ForEach(button =>
                {
                    if (button != null) button.enabled = true;
                });
                enabledButtons.Clear();
            }
            // Loops over a copy so entries can be removed from pickupObjects inside the loop.
            pickupObjects.ToList().ForEach(obje =>
            {
                pickupObjects.Remove(obje);
                Destroy(obje);
                instance._pickupPanel.gameObject.SetActive(pickupObjects.Count > 0);
            });
            instance._pickupPanel.gameObject.SetActive(false);
        }

        // ---------- ---------- Dialog ---------- ---------- ---------- ---------- ---------- ---------- ---------- ---------- ---------- ----------

        [Header("Dialog --------------------")]
        [SerializeField] private Canvas _dialogCanvas;
        [SerializeField] private GameObject _dialogPrefab;
        [SerializeField] private GameObject _dialogKeyValueTextPrefab;
        /// <summary>
        /// Dialogs currently shown, in the order ShowDialog received them; IsDialogShown and
        /// LastDialog read this list.
        /// </summary>
        [SerializeField] private List<DefaultDialog> _dialogContainer;

        public static bool IsDialogShown { get { return instance._dialogContainer.Count > 0; } }
        public static GameObject DialogPrefab { get { return instance._dialogPrefab; } }
        public static GameObject DialogKeyValueTextPrefab { get { return instance._dialogKeyValueTextPrefab; } }

        /// <summary>
        /// Called from DefaultDialog.Show; reparents the dialog onto the dialog canvas and adds it
        /// as the newest entry.
        /// </summary>
        public static void ShowDialog(DefaultDialog dialog = null)
        {
            dialog.SetParent(instance._dialogCanvas.transform);
            // A zero sizeDelta makes the rect exactly the area its anchors span.
            dialog.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            instance._dialogContainer.Add(dialog);
        }

        /// <summary>
        /// DefaultDialog reaches this through ShowFinished once its close animation ends.
        /// </summary>
        public static void DismissDialog(DefaultDialog dialog)
        {
            instance._dialogContainer.Remove(dialog);
            Destroy(dialog.gameObject);
        }

        /// <summary>
        /// Returns the most recently shown dialog still open, or null when none is.
        /// </summary>
        public static DefaultDialog LastDialog()
        {
            if (IsDialogShown) return instance._dialogContainer[instance._dialogContainer.Count - 1];
            return null;
        }

        // ---------- ---------- WebView ---------- ---------- ---------- ---------- ---------- ---------- ---------- ---------- ---------- ----------

        [Header("WebView -------------------")] [SerializeField]
        private RectTransform _webViewCanvas;
        [SerializeField] private GameObject _webViewPanelPrefab;
        /// <summary>
        /// Web-view panels shown, kept the same way as the dialog list.
        /// </summary>
        [SerializeField] private List<WebViewPanel> _panelContainer;

        [SerializeField]
        [Header("WebView : Static UniWebView")]
        private UniWebView _webViewAmoadNative;

        public static GameObject WebViewPanelPrefab { get { return instance._webViewPanelPrefab; } }
        public static bool IsWebViewShown { get { return instance._panelContainer.Count > 0; } }

        /// <summary>
        /// Mirrors ShowDialog for web-view panels, using the web-view canvas.
        /// </summary>
        public static void ShowWebView(WebViewPanel panel = null)
        {
            panel.SetParent(instance._webViewCanvas);
            panel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            instance._panelContainer.Add(panel);
        }

        public static void DismissWebView(WebViewPanel panel)
        {
            instance._panelContainer.Remove(panel);
            Destroy(panel.gameObject);
        }

        public static WebViewPanel LastWebView()
        {
            if (IsWebViewShown) return instance._panelContainer.Last();
            return null;
        }

        /// <summary>
        /// Shows or hides the preloaded ad web view with a 0.1 second transition and no edge; does
        /// nothing if the manager or the view is missing.
        /// </summary>
        public static void ShowAMoAdNatural(bool shown)
        {
            if (instance != null && instance._webViewAmoadNative != null)
                if (shown)
                    instance._webViewAmoadNative.Show(true, UniWebViewTransitionEdge.None, 0.1f, null);
                else
                    instance._webViewAmoadNative.Hide(true, UniWebViewTransitionEdge.None, 0.1f, null);
        }

        void OnLoadBegine(UniWebView webView, string loadingUrl)
        {
            if (0 < loadingUrl.IndexOf("d.amoad.com"))
            {
                Application.OpenURL(loadingUrl);
                webView.Stop();
            }
        }

        // ---------- ---------- Transitions ---------- ---------- ---------- ---------- ---------- ---------- ---------- ---------- ---------- ----------

        [Header("Transitions ---------------")]
        [SerializeField] private RectTransform _transitionParent;
        /// <summary>
        /// Played together when the black fade panel is inactive; the fade then waits on
        /// OnTransitionComplete.
        /// </summary>
        [SerializeField] private List<EMTransition> _emTransitions;
        [SerializeField] private Image _blackFadePanel;
        /// <summary>
        /// Flipped by each OnTransitionComplete. The transition branch of _FadeInOutAnimation waits
        /// until it differs from the requested direction, and the black-panel branch sets it to
        /// that direction when done.
        /// </summary>
        bool _isCloseScene = true;
        /// <summary>
        /// Length of a black-panel fade, in seconds.
        /// </summary>
        float FadeDuration = 0.8f;
        /// <summary>
        /// Scene names stocked without duplicates by AddUnloadSceneStock and unloaded in the next
        /// _LoadScene after the screen is covered.
        /// </summary>
        List<string> _unloadScenes = new List<string>();

        /// <summary>
        /// The static entry points start their coroutines on the singleton instance, so they can be
        /// called from any scene.
        /// </summary>
        public static void LoadScene(string sceneName, bool isAdding = false, float delay = 0.0f, bool animation = true, Action onComplete = null)
        {
            instance.StartCoroutine(instance._LoadScene(sceneName, isAdding, delay, animation, onComplete));
        }

        public static void UnloadScene(string sceneName, float delay = 0.0f, bool animation = true, Action onComplete = null)
        {
            instance.StartCoroutine(instance._UnloadScene(sceneName, delay, animation, onComplete));
        }

        /// <summary>
        /// Unloads whichever scene is active at the moment of the call.
        /// </summary>
        public static void UnloadNowScene(float delay = 0.0f, bool animation = true, Action onComplete = null)
        {
            UnloadScene(SceneManager.GetActiveScene().name, delay, animation, onComplete);
        }

        public static void AddUnloadSceneStock(string sceneName)
        {
            if (!instance._unloadScenes.Contains(sceneName)) instance._unloadScenes.Add(sceneName);
        }

        public void OnTransitionStart()
        {
        }

        /// <summary>
        /// Two calls, one per fade, bring the flag back to its starting value.
        /// </summary>
        public void OnTransitionComplete()
        {
            if (_isCloseScene)
            {
                _isCloseScene = false;
            }
            else
            {
                _isCloseScene = true;
            }
        }

        /// <summary>
        /// Finishes one fade: isFadeOut true covers the screen before a scene change, false
        /// uncovers it afterwards.
        /// </summary>
        private IEnumerator _FadeInOutAnimation(bool isFadeOut)
        {
            if (!_blackFadePanel.gameObject.activeSelf)
            {
                // With the black panel inactive, each EMTransition is played and the loop waits a
                // frame at a time for OnTransitionComplete to flip the flag. Starting from true, a
                // fade out waits for false and the next fade in waits for true again.
                _emTransitions.ForEach(transiton =>
                {
                    transiton.Play();
                });
                while (_isCloseScene == isFadeOut)
                {
                    yield return null;
                }
            }
            else
            {
                // フェードの時間
                float countdown = FadeDuration;
                //フェードで使う変数を初期化
                Color fadeColor = _blackFadePanel.color;
                fadeColor.a = isFadeOut ? 0 : 1;
                _blackFadePanel.color = fadeColor;
                // カウントが0になるまで実行し続ける
                while (countdown > 0)
                {
                    // 残りのフェードの時間を計算する。
                    countdown -= Time.deltaTime;
                    // Alpha follows elapsed time. With 0.8 s and a 0.2 s frame, countdown 0.6
                    // gives 1 - 0.75 = 0.25 when fading out and 0.75 when fading in.
                    fadeColor.a = isFadeOut ? 1 - (countdown / FadeDuration) : (countdown / FadeDuration);
                    _blackFadePanel.color = fadeColor;
                    // 制御を返し、次フレームから処理を再開します。
                    yield return null;
                }
                // The last frame can take countdown below zero, so the end alpha is set exactly
                // here.
                fadeColor.a = isFadeOut ? 1 : 0;
                _blackFadePanel.color = fadeColor;
                _isCloseScene = isFadeOut;
            }
        }

        /// <summary>
        /// The screen is covered before any scene is unloaded or loaded and uncovered only after
        /// loading is done, so the change happens behind the cover. The delay applies only when
        /// animation is on.
        /// </summary>
        private IEnumerator _LoadScene(string sceneName, bool isAdding = false, float delay = 0.0f, bool animation = true, Action onComplete = null)
        {
            if (animation)
            {
                _transitionParent.gameObject.SetActive(true);
                yield return new WaitForSeconds(delay);
                yield return _FadeInOutAnimation(true);
            }

            // Stocked scenes are unloaded here, behind the cover, and the stock is emptied.
            if (_unloadScenes.Count > 0)
            {
                foreach (string unloadSceneName in _unloadScenes)
                {
                    SceneManager.UnloadScene(unloadSceneName);
                }
                _unloadScenes.Clear();
            }

            // Waits a frame at a time until the async load reports done.
            AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName, isAdding ? LoadSceneMode.Additive : LoadSceneMode.Single);
            while (!operation.isDone)
            {
                yield return null;
            }
            if (animation)
            {
                // For the scene named ArukoiTalk no fade in runs here; the transition layer is
                // only deactivated.
                if (sceneName != "ArukoiTalk")
                {
                    yield return _FadeInOutAnimation(false);
                }
                _transitionParent.gameObject.SetActive(false);
            }
            // An additive load leaves the previous scene active, so the new one is made active
            // here; a Single load already makes it active.
            if (isAdding)
            {
                var scene = SceneManager.GetSceneByName(sceneName);
                SceneManager.SetActiveScene(scene);
            }
            if (onComplete != null) onComplete();
        }

        /// <summary>
        /// Like _LoadScene but removes one scene between covering and uncovering, with no
        /// stocked-scene flush and no ArukoiTalk case.
        /// </summary>
        private IEnumerator _UnloadScene(string sceneName, float delay = 0.0f, bool animation = true, Action onComplete = null)
        {
            if (animation)
            {
                _transitionParent.gameObject.SetActive(true);
                yield return new WaitForSeconds(delay);
                yield return _FadeInOutAnimation(true);
            }

            // The unload happens inside this call, so the fade in can follow at once.
            SceneManager.UnloadScene(sceneName);

            if (animation)
            {
                yield return _FadeInOutAnimation(false);
                _transitionParent.gameObject.SetActive(false);
            }
            if (onComplete != null) onComplete();
        }

        /// <summary>
        /// Sets up the ad web view once: no back button, insets fitted to the web-view canvas,
        /// clear background, no loading spinner, then loads the URL for the current OS. The
        /// transition layer starts hidden until a scene change shows it.
        /// </summary>
        private void Start()
        {
            _webViewAmoadNative.backButtonEnable = false;
            _webViewAmoadNative.AutoWebViewInsets(_webViewCanvas, 560, UniWebViewHelper.screenWidth, new Vector2(290, 200));
            _webViewAmoadNative.SetBackgroundColor(Color.clear);
            _webViewAmoadNative.SetShowSpinnerWhenLoading(false);
            _webViewAmoadNative.Load(AppData.URL_AMOAD_NATIVES[Platform.OS]);
            if (Application.platform == RuntimePlatform.Android)
                _webViewAmoadNative.OnLoadBegin += OnLoadBegine;
            _transitionParent.gameObject.SetActive(false);

        }
    }
}
