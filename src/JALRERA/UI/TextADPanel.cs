/*
 * Shows one rotating text advertisement for the current platform in a pop-up, with a "don't show
 * today" checkbox and a link. TextAD keeps two PlayerPrefs values: the date the checkbox was set,
 * and the index of the next advert. That index advances by one each time the panel opens and wraps
 * to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using Google2u;
using JALRERA.Utility;
using JALRERA.Manager;
using System.Collections.Generic;


namespace JALRERA.UI
{
    public static class TextAD
    {
        public const string PrefKeyTextAD = "PrefKey.TextAD";
        public const string PrefKeyTextADIndex = "PrefKey.TextADIndex";

        static public bool CanShow
        {

            get
            {
                Debug.Log(PlayerPrefs.GetString(PrefKeyTextAD) + " : " + DateTime.Now.ToShortDateString());



                // Compares short date strings, so once the box is checked CanShow stays false
                // until the local date changes; with no stored key it is true.
                return PlayerPrefs.GetString(PrefKeyTextAD) != DateTime.Now.ToShortDateString();
            }
            set
            {
                // true stores today's date, and false deletes the key so CanShow becomes true
                // again.
                if (value == true)
                {
                    PlayerPrefs.SetString(PrefKeyTextAD, DateTime.Now.ToShortDateString());
                }
                else
                {
                    PlayerPrefs.DeleteKey(PrefKeyTextAD);
                }
            }
        }

        static public int Index
        {
            get
            {
                return PlayerPrefs.GetInt(PrefKeyTextADIndex, 0);
            }
            set
            {
                PlayerPrefs.SetInt(PrefKeyTextADIndex, value);
            }
        }
    }



    public class TextADPanel : TweenAnimeObject
    {
        [SerializeField] private Text _txtValue;
        [SerializeField] private Image _imgCheckbox;
        [SerializeField] private Text _txtCheckbox;

        private readonly Color ColorOn = Color.black;
        private readonly Color ColorOff = Color.gray;

        bool _isOnCheck = false;
        string url;


        public void Show(Transform parent, Action onComplete)
        {
            Show(onComplete);
            SetParent(parent);
            this.rectTransform.sizeDelta = UnityEngine.Vector2.zero;

            // Only rows whose _OS matches Platform.OS count, and TextAD.Index points into this
            // filtered list.
            List<TextADsRow> data = TextADs.Instance.Rows.FindAll(row => row._OS == Platform.OS);

            // 広告用データを取得
            TextADsRow currentData = data[TextAD.Index];
            _txtValue.text = currentData._Value;
            url = currentData._URL;


            // With three rows the index goes 0, 1, 2, 0, so each opening shows the next advert.
            TextAD.Index = TextAD.Index < data.Count - 1 ? TextAD.Index + 1 : 0;
        }

        private void ShowComplete ()
        {

        }

        public void OnClickCheckBox()
        {
            _isOnCheck = !_isOnCheck;

            SoundManager.PlaySE(_isOnCheck ? "system_ok" : "system_cancel");
            _txtCheckbox.color = _isOnCheck ? ColorOn : ColorOff;
            _imgCheckbox.color = _isOnCheck ? ColorOn : ColorOff;

            TextAD.CanShow = _isOnCheck;
        }

        public void OnClickShowAD()
        {
            SoundManager.PlaySE("system_ok");
            Application.OpenURL(url);
        }
    }
}
