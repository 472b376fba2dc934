/*
 * Displays one promoted app as a title and an icon loaded from a URL, and opens the app's link
 * when tapped. SQAppData and SQAppDataPlatform hold per-platform lists of the same three fields.
 */
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Arukoi.Data;
using JALRERA.Manager;
using System.Collections;
using JALRERA.Utility;

namespace JALRERA.UI
{
    [System.Serializable]
    public class SQAppData
    {
        public string title;
        public string url;
        public string icon;
    }

    [System.Serializable]
    public class SQAppDataPlatform
    {
        public System.Collections.Generic.List<SQAppData> iOS;
        public System.Collections.Generic.List<SQAppData> Android;
    }

    public class SQApps : ContentChildren
    {
        public Image imgAppIcon;
        public Text txtAppTitle;

        private IDictionary _appData;

        #region Initialized

        /// <summary>
        /// Expects string values under "title", "icon" and "url". The icon stays hidden until
        /// LoadingTexture reports that its texture has loaded.
        /// </summary>
        public IDictionary appData {
            set
            {
                _appData = value;

                txtAppTitle.text = _appData["title"] as string;
                imgAppIcon.enabled = false;

                imgAppIcon.LoadingTexture(_appData["icon"] as string, () =>
                    {
                        imgAppIcon.enabled = true;
                    });
            }
        }

        #endregion

        #region Button Event

        public void OnClickURL()
        {
            SoundManager.PlaySE("system_ok");
            // Reads "url" from the dictionary stored by appData, so that setter has to run before
            // this handler.
            Application.OpenURL(_appData["url"] as string);
        }

        #endregion
    }
}
