/*
 * Pops up one tip per opening, cycling through all Tips rows, with a checkbox that hides tips for
 * the rest of the day. Tip stores that day and the next tip index in PlayerPrefs, the same way
 * TextAD does.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using System;
using JALRERA.Utility;
using JALRERA.Manager;

namespace JALRERA.UI
{
    public static class Tip
    {
        public const string PrefKeyTips = "PrefKey.Tips";
        public const string PrefKeyTipsIndex = "PrefKey.TipsIndex";

        static public bool CanShow
        {

            get
            {
                Debug.Log(PlayerPrefs.GetString(PrefKeyTips) + " : " + DateTime.Now.ToShortDateString());



                // True unless the stored string equals today's short date; an absent key reads as
                // empty and so also gives true.
                return PlayerPrefs.GetString(PrefKeyTips) != DateTime.Now.ToShortDateString();
            }
            set
            {
                if (value == true)
                {
                    PlayerPrefs.SetString(PrefKeyTips, DateTime.Now.ToShortDateString());
                }
                else
                {
                    PlayerPrefs.DeleteKey(PrefKeyTips);
                }
            }
        }

        static public int Index
        {
            get
            {
                return PlayerPrefs.GetInt(PrefKeyTipsIndex, 0);
            }
            set
            {
                PlayerPrefs.SetInt(PrefKeyTipsIndex, value);
            }
        }
    }


    public class TipsPanel : TweenAnimeObject
    {
        [SerializeField] private Text _txtValue;
        [SerializeField] private Image _imgCheckbox;
        [SerializeField] private Text _txtCheckbox;

        private readonly Color ColorOn = Color.black;
        private readonly Color ColorOff = Color.gray;

        bool _isOnCheck = false;

        public void Show(Transform parent, Action onComplete)
        {
            Show(onComplete);
            SetParent(parent);
            this.rectTransform.sizeDelta = UnityEngine.Vector2.zero;
            // Tip.Index is read before it is advanced below, so the tip shown is the one saved by
            // the previous opening.
            TipsRow data = Tips.Instance.Rows[Tip.Index];
            _txtValue.text = data._Value;


            // The index wraps after the last row: with five rows, 4 becomes 0.
            Tip.Index = Tip.Index < Tips.Instance.Rows.Count - 1 ? Tip.Index + 1 : 0;
        }

        private void ShowComplete()
        {

        }

        public void OnClickCheckBox()
        {
            _isOnCheck = !_isOnCheck;

            SoundManager.PlaySE(_isOnCheck ? "system_ok" : "system_cancel");
            _txtCheckbox.color = _isOnCheck ? ColorOn : ColorOff;
            _imgCheckbox.color = _isOnCheck ? ColorOn : ColorOff;

            // Checking stores today's date; unchecking deletes it so tips show again today.
            Tip.CanShow = _isOnCheck;
        }
    }
}
