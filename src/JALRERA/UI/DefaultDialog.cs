/*
 * A configurable popup. Create instantiates the prefab from UIManager, sets the title, and picks a
 * style that decides which parts are active: the Yes/No pair, progress bar, share items or event
 * button. Callers then add labels, click actions and key/value rows and call Show, which registers
 * the dialog with UIManager and scales the frame in. Dismiss scales the frame out and only
 * afterwards, through ShowFinished, lets UIManager remove and destroy it. isFinishShown links the
 * two steps, so a Show during the close keeps the dialog.
 */
using JALRERA.Manager;
using JALRERA.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.UI
{
    public class DefaultDialog : ContentChildren
    {
        [SerializeField][Header("Commons")] private DialogStyle dialogStyle;
        [SerializeField] private Image imgBackground;
        [SerializeField] private GameObject dialogFrame;
        [SerializeField] private Text txtTitle;
        [SerializeField][Header("Contents")]  private RectTransform rtKeyValuesParent;
        [SerializeField] private ProgressBar progressBar;
        [SerializeField] private ShareItems shareItems;
        [SerializeField][Header("Type: Buttons")] private GameObject YesNoButton;
        [SerializeField] private Button btnYes;
        [SerializeField] private Text txtYes;
        [SerializeField] private Button btnNo;
        [SerializeField] private Text txtNo;
        [SerializeField][Header("Type: Event")] private Button btnEvents;

        /// <summary>
        /// True from Show until Dismiss starts; it stops repeated Dismiss calls and decides the
        /// final removal.
        /// </summary>
        bool isFinishShown = false;
        public Action<bool, ShareType> ShareCompletion
        {
            get
            {
                return shareItems.ShareCompletion;
            }

            // The setter wraps the handler so each share result also dismisses the dialog; the
            // getter returns that wrapper, not the value passed in.
            set
            {
                shareItems.ShareCompletion = (bool isSucceeded, ShareType type) =>
                {
                    value(isSucceeded, type);
                    Dismiss();
                };
            }
        }

        public static DefaultDialog Create(DialogStyle style = DialogStyle.YesNo, string message = "")
        {
            GameObject obj = UnityEngine.Object.Instantiate(UIManager.DialogPrefab);
            DefaultDialog dialog = obj.GetComponent<DefaultDialog>();
            dialog.SetTitle(message);
            dialog.SetStyle(style);
            return dialog;
        }

        public void SetTitle(string title)
        {
            txtTitle.text = title;
        }

        /// <summary>
        /// Yes and No are first made active with sound-effect listeners, then each style hides or
        /// adds parts. OK keeps only Yes, and Progress swaps the buttons for the bar. Share keeps
        /// Yes as a close button and fills in the share text and icon URL. Events adds the event
        /// button, and MessageOnly hides the buttons.
        /// </summary>
        public void SetStyle(DialogStyle style)
        {
            dialogStyle = style;
            YesNoButton.SetActive(true);

            txtYes.text = "はい";
            btnYes.onClick.AddListener(() => { SoundManager.PlaySE("system_ok", 0f); });

            txtNo.text = "いいえ";
            btnNo.onClick.AddListener(() => { SoundManager.PlaySE("system_cancel", 0f); });

            switch (dialogStyle)
            {
                case DialogStyle.YesNo:
                    break;
                case DialogStyle.OK:
                    btnNo.gameObject.SetActive(false);
                    break;
                case DialogStyle.Progress:
                    progressBar.gameObject.SetActive(true);
                    YesNoButton.SetActive(false);
                    break;
                case DialogStyle.Share:
                    btnNo.gameObject.SetActive(false);
                    shareItems.gameObject.SetActive(true);
                    shareItems.ShareText = AppData.SHARE_MESSAGE;
                    shareItems.ShareTextureURL = AppData.URL_IMAGE_ICON;
                    txtYes.text = "閉じる";
                    break;
                case DialogStyle.Events:
                    btnEvents.gameObject.SetActive(true);
                    btnEvents.onClick.AddListener(() => { SoundManager.PlaySE("system_ok", 0f); });
                    break;
                case DialogStyle.MessageOnly:
                    YesNoButton.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        public void SetProgress(float progress)
        {
            // Ignored unless the bar is active, which in this class happens only under the
            // Progress style.
            if (progressBar.isActiveAndEnabled)
            {
                progressBar.Progress = progress;
            }
        }

        public void SetKeyValues(Dictionary<string, string> keyValues, int width = 800)
        {
            // The row container is activated while it has no rows; each call appends rows instead
            // of replacing them.
            if (rtKeyValuesParent.childCount == 0)
            {
                rtKeyValuesParent.gameObject.SetActive(true);
            }
            foreach (KeyValuePair<string, string> kv in keyValues)
            {
                DialogKeyValueText keyValue = DialogKeyValueText.Create(kv.Key, kv.Value, width);
                keyValue.SetParent(rtKeyValuesParent.transform);
            }
        }

        public void SetButtonYes(string text = "", Action click = null)
        {
            // An empty text keeps the current label; a click action is added after the sound
            // listener from SetStyle, so both run.
            if (text != string.Empty)
            {
                txtYes.text = text;
            }
            if (click != null)
            {
                btnYes.onClick.AddListener(() => { if (click != null) click(); });
            }
        }

        /// <summary>
        /// Same rules as SetButtonYes, for the No button.
        /// </summary>
        public void SetButtonNo(string text = "", Action click = null)
        {
            if (text != string.Empty)
            {
                txtNo.text = text;
            }
            if (click != null)
            {
                btnNo.onClick.AddListener(() => { if (click != null) click(); });
            }
        }

        /// <summary>
        /// Same rules, for the event button, whose label is the first Text found among its
        /// children.
        /// </summary>
        public void SetButtonEvent(string text = "", Action click = null)
        {
            if (text != string.Empty)
            {
                btnEvents.GetComponentInChildren<Text>().text = text;
            }
            if (click != null)
            {
                btnEvents.onClick.AddListener(() => { if (click != null) click(); });
            }
        }

        public void Show()
        {
            isFinishShown = true;
            // Dismiss disables the buttons; a Show during the close animation needs them back.
            btnYes.enabled = true;
            btnNo.enabled = true;
            UIManager.ShowDialog(this);
            // Scale starts at zero and eases to one over 0.5 s with a slight overshoot.
            dialogFrame.transform.localScale = Vector3.zero;
            iTween.ScaleTo(dialogFrame, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        }

        public void Dismiss()
        {
            if (isFinishShown)
            {
                // Buttons are disabled so they cannot be pressed again while the dialog shrinks.
                btnYes.enabled = false;
                btnNo.enabled = false;
                isFinishShown = false;
                // A show tween still running on the frame is disabled so it does not counter the
                // shrink.
                if (dialogFrame.GetComponent<iTween>()) dialogFrame.GetComponent<iTween>().enabled = false;
                // ShowFinished is called on this object when the 0.4 s shrink ends.
                iTween.ScaleTo(dialogFrame, iTween.Hash("scale", Vector3.zero, "time", 0.4f,
                    "easetype", iTween.EaseType.easeInQuint,
                    "oncomplete", "ShowFinished", "oncompletetarget", this.gameObject));
            }
        }

        public void ShowFinished()
        {
            // If Show ran again during the shrink the flag is true and the dialog stays; otherwise
            // UIManager removes and destroys it.
            if (!isFinishShown) UIManager.DismissDialog(this);
        }
    }
}
