/*
 * Pop-up that loads a URL in a UniWebView, shows the native view only after the load succeeds, and
 * hides it on close, Escape or app pause. Create instantiates the panel prefab. ShowWeb wires the
 * view's events, loads the page, runs the base pop-in and registers with UIManager. WebClose hides
 * the view, runs the caller's callback and calls UIManager.DismissWebView. Links can leave the
 * view in two ways: a page message with path "open_url", or, on iPhone when requested, any
 * navigation away from the first URL.
 */
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Manager;
using System;
using JALRERA.Utility;

namespace JALRERA.UI
{
    public class WebViewPanel : TweenAnimeObject
    {
        [SerializeField] private UniWebView _webView;
        [SerializeField] private Image imgCheckbox;
        [SerializeField] private Text txtCheckbox;

        [SerializeField] private Button btnClose;
        [SerializeField] private GameObject Toggle;
    
        [SerializeField] private Color CheckboxOn;
        [SerializeField] private Color CheckboxOff;

        Action _closed = null;
        RectTransform myRectTransform;

        bool isOnCheck = false;

        private bool _isShowCheckBox = true;

        readonly Color ColorOn = Color.black;
        readonly Color ColorOff = Color.gray;

        string defaultURL = string.Empty;


        public UniWebView WebView
        {
            get
            {
                return _webView;
            }
        }

        /// <summary>
        /// Returns the WebViewPanel component of a new instance of UIManager.WebViewPanelPrefab;
        /// the caller still has to call ShowWeb.
        /// </summary>
        public static WebViewPanel Create()
        {
            GameObject objectWebViewPanel = GameObject.Instantiate(UIManager.WebViewPanelPrefab) as GameObject;
            WebViewPanel webViewPanel = objectWebViewPanel.GetComponent<WebViewPanel>();

            return webViewPanel;
        }

        public void ShowWeb(string url, bool isShowClose = true, bool isShowCheckBox = true, bool isNextOpenBrowser = false, Action closed = null)
        {
            // With no network the panel is not shown, and only the network error dialog appears.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                myRectTransform = this.GetComponent<RectTransform>();

                if (_webView != null)
                {
                    _isShowCheckBox = isShowCheckBox;

                    _closed = closed;
                    
                    // The load-begin hook is attached only on iPhone, and only when
                    // isNextOpenBrowser is set.
                    if (  isNextOpenBrowser && Application.platform == RuntimePlatform.IPhonePlayer )
                    {
                        _webView.OnLoadBegin += OnLoadBegine;
                    }

                    _webView.OnLoadComplete 	+= OnLoadComplete;
					_webView.OnReceivedMessage 	+= OnReceivedMessage;
                    _webView.backButtonEnable = false;
                }

                // Kept so OnLoadBegine can tell the first page apart from later navigations.
                defaultURL = url;

                _webView.url = url;
                _webView.Load();

                _webView.SetBackgroundColor(Color.clear);

                btnClose.gameObject.SetActive(isShowClose);
                // The checkbox toggle stays hidden until a successful load, and appears then only
                // if isShowCheckBox was true.
                Toggle.SetActive(false);

                Show();
                
                UIManager.ShowWebView(this);
            }
            else
            {
                SystemManager.ShowNetWorkErrorDialog();
            }
        }

        private void OnLoadBegine(UniWebView webView, string loadingUrl)
        {
            // Any URL other than the first one opens in the external browser, and the in-view load
            // is stopped, so the view stays on the first page.
            if (defaultURL != loadingUrl)
            {
                Application.OpenURL(loadingUrl);
                webView.Stop();
            }
        }


        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickWebClose();
            
            }
        }
        
        /// <summary>
        /// Going to the background closes the view, which also runs the closed callback.
        /// </summary>
        private void OnApplicationPause(bool pause)
	    {
	    	if(pause && this.gameObject != null)
	    	{
                WebClose();
            }
	    }

        private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
        {
            if (success)
            {
                webView.Show(false, UniWebViewTransitionEdge.None, 0.4f);

                if (_isShowCheckBox)
                    Toggle.SetActive(true);

            }
            else
            {
				Debug.Log( "Something wrong in webview loading: " + errorMessage);
            }
        }

        /// <summary>
        /// Insets are fractions of the screen. On a 1080×1920 screen, top = 1920×0.3125 = 600, left
        /// = 1080×0.125 = 135, bottom = 1920×0.21875 = 420 and right = 1080×0.125 = 135.
        /// </summary>
        private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
        {
            float rateWidth = 0.125f;
            float rateTop = 0.125f;
            float rateBottom = 0.3125f;
            float rateHeight = 0.21875f;
            int top = (int)(UniWebViewHelper.screenHeight * rateBottom);
            int edgeLeft = (int)(UniWebViewHelper.screenWidth * rateWidth);
            int bottom = (int)(UniWebViewHelper.screenHeight * rateHeight);
            int edgeRight = (int)(UniWebViewHelper.screenWidth * rateTop);


            // After these four assignments both offsetMin and offsetMax end as (0, 0).
            myRectTransform.offsetMin = new Vector2(myRectTransform.offsetMin.x, 0);
            myRectTransform.offsetMax = new Vector2(myRectTransform.offsetMax.x, 0);

            myRectTransform.offsetMin = new Vector2(myRectTransform.offsetMin.y, 0);
            myRectTransform.offsetMax = new Vector2(myRectTransform.offsetMax.y, 0);

            return new UniWebViewEdgeInsets(
                top,
                edgeLeft,
                bottom,
                edgeRight
            );
        }

        public void OnClickWebClose()
        {
            SoundManager.PlaySE("system_cancel");
            WebClose();
        }

        private void WebClose()
        {
        // Hides the native view over 0.4 seconds, then runs the callback and the UIManager
        // dismissal.
        _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
        
        if (_closed != null)
            _closed();
        
        UIManager.DismissWebView(this);
        }

        #region Info Event

        public void OnClickCheckbox()
        {
            isOnCheck = !isOnCheck;

            SoundManager.PlaySE(isOnCheck ? "system_ok" : "system_cancel");
            txtCheckbox.color =  isOnCheck ? ColorOn : ColorOff;
            imgCheckbox.color = isOnCheck ? ColorOn : ColorOff;

            // SystemManager.SetInformation receives the new checkbox state on every toggle.
            SystemManager.SetInformation(isOnCheck);
        }

        #endregion

		private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) 
		{
			// Only messages whose path is "open_url" are handled: the panel closes first, and then
			// the message's "url" argument is opened outside the app.
			if (message.path == "open_url") 
			{
				if (this.gameObject != null) {
                    WebClose();
                }
				Application.OpenURL(""+message.args["url"]);
			} 
		}

    }
}
