/*
 * Shows one banner as a title and an image fetched from a URL, and opens the banner's link when
 * tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using JALRERA.Utility;
using JALRERA.Manager;


public class SQBanners : JALRERA.UI.ContentChildren
{
    public RawImage imgBanner;
    public Text txtTitle;
    private IDictionary _bannerData;

    #region Initialized

    /// <summary>
    /// Reads string values under "title", "image" and "url". The image stays hidden until its
    /// texture has loaded, and OnClickURL depends on this setter having run.
    /// </summary>
    public IDictionary BannerData
    {
        set{
            _bannerData = value;
            System.String title = _bannerData["title"] as System.String;
            System.String image  = _bannerData["image"] as System.String;

            txtTitle.text = title;
            
            imgBanner.enabled = false;
            this.imgBanner.LoadingTexture(image, () => { imgBanner.enabled = true; });
        }
    }

    #endregion

    #region Button Event

    public void OnClickURL()
    {
        SoundManager.PlaySE("system_ok");
        Application.OpenURL(_bannerData["url"] as System.String);
    }

    #endregion
}
