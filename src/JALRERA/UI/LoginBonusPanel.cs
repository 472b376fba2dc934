/*
 * Shows a seven-day login bonus panel that slides down into view and marks each row as claimed,
 * current or upcoming from the login day. It plays the claim animation on the current row and
 * reports that day's bonus type through a callback. The close button is re-enabled one second
 * after Show. Closing slides the contents back off screen, and when that tween ends it runs the
 * completion callback saved by Show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Arukoi;
using JALRERA.Manager;
using JALRERA.Utility;
using Google2u;
using JALRERA.Arukoi.Data;

namespace JALRERA.UI
{
    public class LoginBonusPanel : ContentChildren
    {
        [SerializeField] private RectTransform contentsArea;
        [SerializeField] private Button btnClose;

        [SerializeField] private List<LoginBonusRow> listBonusRows;

        /// <summary>
        /// The bonus for day n is entry n - 1, so day 1 gives Rain and day 7 gives Diamond; both
        /// the row data and the provided bonus index this list.
        /// </summary>
        private List<LoginBonusType> loginBonusTypes = new List<LoginBonusType>
        {
            LoginBonusType.Rain, LoginBonusType.VegetableRateUp2, LoginBonusType.VegetableRateUp5, LoginBonusType.Rain, LoginBonusType.VegetableRateUp2, LoginBonusType.VegetableRateUp5, LoginBonusType.Diamond
        };


        private Action OnCompletion = null;

        public void Show(Transform parent, int currentLoginDay, Action<LoginBonusType> onProvide, Action onCompletion)
        {
            OnCompletion = onCompletion;

            SetParent(parent);

            rectTransform.sizeDelta = Vector2.zero;

            // Places the contents 2000 units up, then tweens them down to y = 100 over one second
            // with a cubic ease-out.
            contentsArea.localPosition = new Vector2(0, 2000);

            iTween.MoveTo(contentsArea.gameObject, iTween.Hash("y", 100, "islocal", true, "time", 1.0f, "easeType", iTween.EaseType.easeOutCubic));

            listBonusRows.ForEach(row =>
                {
                    // For currentLoginDay 3, the rows for days 1 and 2 get IsGet, day 3 gets
                    // IsCurrent, and days 4 to 7 get neither.
                    int index = listBonusRows.IndexOf(row);
                    int day = index + 1;

                    listBonusRows[index].Data = new LoginBonusData
                    {
                        Day       = day,
                        IsGet     = currentLoginDay > day,
                        IsCurrent = currentLoginDay == day,
                        Type      = loginBonusTypes [index]
                    };
                });

            var currentRow = listBonusRows.Find(row => row.Data.IsCurrent);
            currentRow.PlayGetAnimation(() =>
                {
                });

            // onProvide receives loginBonusTypes[currentLoginDay - 1], so currentLoginDay is
            // treated as 1-based and has to fall within the list.
            if (onProvide != null)
                onProvide(loginBonusTypes[currentLoginDay - 1]);
            
            CoroutineCommon.CallWaitForSeconds(1.0f, CloseStandBy);
        }

        public void OnClickClose()
        {
            // Disabling the button before the slide-out keeps another tap from starting a second
            // close tween.
            btnClose.enabled = false;
            btnClose.onClick = null;
            
            CloseAnimation();
            
            SoundManager.PlaySE("system_cancel");
        }

        private void CloseStandBy()
        {
            btnClose.enabled = true;
        }

        private void CloseAnimation()
        {
            // iTween calls OnCompleteCloseAnimation on this gameObject after the one-second slide
            // back up to y = 2000.
            iTween.MoveTo(contentsArea.gameObject, iTween.Hash("y", 2000, "islocal", true, "time", 1.0f, "oncomplete", "OnCompleteCloseAnimation", "oncompletetarget", gameObject, "easeType", iTween.EaseType.easeOutCubic));
        }

        private void OnCompleteCloseAnimation()
        {
            if (OnCompletion != null)
                OnCompletion();
        }
    }
}
