/*
 * Shares text, an optional image and a link to Twitter, Facebook or LINE. Twitter and Facebook go
 * through an Android share intent aimed at each app, carrying the image when one has been set or
 * downloaded. LINE opens a message URL that holds the text and link. Each share raises
 * ShareCompletion with true and the chosen type right after it is started.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using JALRERA.Arukoi.Data;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.UI
{
    public class ShareItems : MonoBehaviour
    {
        [SerializeField] private Button btnTwitter;
        [SerializeField] private Button btnFacebook;
        [SerializeField] private Button btnLINE;

        public String TakeCaptureName = String.Empty;
        public Action<bool, ShareType> ShareCompletion;

        private string shareText;
        private string shareURL;
        private Texture2D shareTexture;


        private ShareType type;

        #region Initialized

        public string ShareText{
            get { return shareText; }
            set { shareText = value; }
        }

        public string ShareURL
        {
            get { return shareURL; }
            set { shareURL = value; }
        }

        public Texture2D ShareTexture
        {
            get { return shareTexture; }
            set { shareTexture = value; }
        }

        /// <summary>
        /// Setting a URL starts a download with a 120-second timeout. shareTexture is replaced only
        /// when the download finishes, so a share tapped earlier goes out with the previous texture
        /// or none.
        /// </summary>
        public string ShareTextureURL
        {
            set
            {
                var client = new JALRERA.Utility.WWWClient(this, value);
                client.Timeout = 120;   // 2分
                client.OnDone = (WWW www) =>
                {
                    shareTexture = www.texture;
                };

                client.Request();
            }
        }

        #endregion

        #region Button Event

        public void OnClickShareTwitter()
        {
            Share(ShareType.Twitter);
        }

        public void OnClickShareFacebook()
        {
            Share(ShareType.Facebook);
        }

        public void OnClickShareLine()
        {
            Share(ShareType.LINE);
        }

        #endregion

        #region Common Share

        private void Share(ShareType type)
        {
            SoundManager.PlaySE("system_ok");

            var title = AppData.APP_NAME_FULL;

            this.type = type;

            switch(type) {
                case ShareType.Twitter:
                        if (shareTexture != null) {
                        // The last argument picks the target app for the intent; when there is no
                        // texture, the text-only overload is used instead.
                        AndroidSocialGate.StartShareIntent(title, this.shareText, shareTexture, "twi");
                    } else {
                        AndroidSocialGate.StartShareIntent(title, this.shareText, "twi");
                    }
                break;
                case ShareType.Facebook:
                        if (shareTexture != null) {
                        AndroidSocialGate.StartShareIntent(title, this.shareText, shareTexture, "facebook.katana");
                    } else {
                        AndroidSocialGate.StartShareIntent(title, this.shareText, "facebook.katana");
                    }
                break;
                case ShareType.LINE:
                    // Text and link are joined by a newline and URL-escaped as one query string,
                    // so the newline travels as %0A inside the single parameter.
                    string url = "https://line.me/R/msg/text/?" + WWW.EscapeURL(shareText + "\n" + shareURL);
                    Application.OpenURL(url);
                break;
                default:
                break;
            }


            // Success is reported as soon as the intent or URL is launched, not when the user
            // finishes posting.
            if (ShareCompletion != null)
                ShareCompletion(true, type);

        }

        #endregion

    }
}
