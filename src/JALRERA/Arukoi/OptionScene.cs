/*
 * Drives the settings screen: Start fills the name field, the SE and BGM button labels and the
 * share settings from saved state, then fetches a JSON banner list and builds one banner cell per
 * entry. The public OnClick methods change the player name, toggle sound effects and music, and
 * open mail, notices or external pages, each first playing the "system_ok" sound effect.
 */
using MiniJSON;
using JALRERA;
using JALRERA.Exception;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
    public class OptionScene : BaseScene
    {
        [SerializeField]
        private SQBanners BannersItemPrefab;

        [SerializeField]
        private RectTransform _sqAppsContentsParent;

        [SerializeField]
        private ShareItems _shareItems;

        [SerializeField]
        private InputField _inputNameValue;

        [SerializeField]
        private Text _txtButtonSE;

        [SerializeField]
        private Text _txtButtonBGM;
        
        private void Start()
        {
            if (string.IsNullOrEmpty(GameManager.SaveData.Name))
            {
                this._inputNameValue.text = string.Empty;
            }
            else
            {
                this._inputNameValue.text = GameManager.SaveData.Name;
            }
            // Each label names the action the button will take: "OFF" while that sound is on, "ON"
            // while it is off; the toggle handlers keep the same convention.
            this._txtButtonSE.text = SoundManager.IsSoundOn ? "OFF" : "ON";
            this._txtButtonBGM.text = SoundManager.IsBGMOn ? "OFF" : "ON";

            this._shareItems.ShareCompletion = ShareCompletion;
            this._shareItems.ShareText = AppData.SHARE_MESSAGE;
            this._shareItems.ShareTextureURL = AppData.URL_IMAGE_ICON;

            UpdateSQApps();
        }

        private void ShareCompletion(bool isSucceeded, ShareType type)
        {
        }

        /// <summary>
        /// Clears the old banners, then requests AppData.URL_JSON_SQBANNERS; MiniJSON parses the
        /// reply as a list whose elements are dictionaries, and each dictionary becomes a new
        /// SQBanners cell's BannerData.
        /// </summary>
        private void UpdateSQApps()
        {
            this._sqAppsContentsParent.RemoveChildrens();
            SystemManager.NetworkConnection(AppData.URL_JSON_SQBANNERS, (www) =>
            {
                var dataList = Json.Deserialize(www.text) as System.Collections.IList;
                foreach (System.Collections.IDictionary data in dataList)
                {
                    var cell = Instantiate<SQBanners>(BannersItemPrefab);
                    cell.BannerData = data;
                    cell.SetParent(this._sqAppsContentsParent);
                }
            });
        }

        /// <summary>
        /// Empty input is never stored: the field is put back to the stored name, or left empty
        /// when none is stored. Non-empty input replaces SaveData.Name and a dialog confirms the
        /// new name.
        /// </summary>
        public void OnClickNameChange()
        {
            SoundManager.PlaySE("system_ok");
            if (string.IsNullOrEmpty(this._inputNameValue.text))
            {
                if (string.IsNullOrEmpty(GameManager.SaveData.Name))
                {
                    this._inputNameValue.text = string.Empty;
                }
                else
                {
                    this._inputNameValue.text = GameManager.SaveData.Name;
                }
            }
            else
            {
                GameManager.SaveData.Name = this._inputNameValue.text;
                var dialog = DefaultDialog.Create(DialogStyle.OK, string.Format("名前を「{0}」に\n変更しました。", GameManager.SaveData.Name));
                dialog.Show();
            }
        }

        public void OnClickSEChange()
        {
            SoundManager.PlaySE("system_ok");
            SoundManager.SwitchSound();
            this._txtButtonSE.text = SoundManager.IsSoundOn ? "OFF" : "ON";
        }

        /// <summary>
        /// After toggling, the label is refreshed and the music is restarted or stopped to match
        /// the new state.
        /// </summary>
        public void OnClickBGMChange()
        {
            SoundManager.PlaySE("system_ok");
            SoundManager.SwitchBGM();
            this._txtButtonBGM.text = SoundManager.IsBGMOn ? "OFF" : "ON";

            if (SoundManager.IsBGMOn)
            {
                SoundManager.ReStartBGM();
            }
            else
            {
                SoundManager.StopBGM();
            }
        }

        public void OnClickTwitter()
        {
            SoundManager.PlaySE("system_ok");
            SystemManager.OpenTwitter(AppData.SCHEME_TWITTER);
        }

        public void OnClickNotice()
        {
            SoundManager.PlaySE("system_ok");
            // Passes false and an empty callback, so nothing runs when the notice is closed.
            SystemManager.ShowInformation(false, () => { });
        }

        public void OnClickHowToUse()
        {
            OpenPlatformWebView(AppData.URL_APP_PAGE);
        }

        public void OnClickContuctUs()
        {
            SoundManager.PlaySE("system_ok");
            SystemManager.SendMail(string.Empty);
        }

        public void OnClickSQWeb()
        {
            OpenPlatformWebView(AppData.URL_SQ_INC);
        }

        public void OnClickSinarioWeb()
        {
            OpenPlatformWebView(AppData.URL_SINARIO_WRITER);
        }

        public void OnClickTwoFiveWeb()
        {
            OpenPlatformWebView(AppData.URL_CV_TWOFIVE);
        }

        public void OnClickCVTwitter()
        {
            SoundManager.PlaySE("system_ok");
            SystemManager.OpenTwitter(AppData.SCHEME_CV_TWITTER);
        }

        /// <summary>
        /// Plays the confirm sound, then Application.OpenURL hands the link to the system to open
        /// outside the app.
        /// </summary>
        private void OpenPlatformWebView(string url)
        {
            SoundManager.PlaySE("system_ok");
            Application.OpenURL(url);
        }
    }
}
