/*
 * Base class for pop-up dialogs that scale their contents in from zero and back out, with a
 * background panel shown while the dialog is open. While open, it subscribes to SystemManager's
 * close-dialog event so that event closes it; Close and OnDestroy unsubscribe. One stored callback
 * serves both the show and the close tween.
 */
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Manager;
using System;

namespace JALRERA.UI
{
    public class TweenAnimeObject : ContentChildren
    {

        [SerializeField]
        private GameObject _backgroundPanel;

        [SerializeField]
        private GameObject _animationContents;

        private Action _onComplete;

        #region Initialized

        public void Show()
        {
            _backgroundPanel.SetActive(true);

            _animationContents.transform.localScale = UnityEngine.Vector3.zero;
            // iTween calls ShowComplete on this gameObject after the 0.5-second pop with a back
            // ease-out.
            iTween.ScaleTo(_animationContents, iTween.Hash("scale", UnityEngine.Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, 
                "oncomplete", "ShowComplete", "oncompletetarget", gameObject));


            // ダイアログ閉じるイベントへの登録
            SystemManager.CloseDetailDalogHandler += CloseDialogEvent;
        }

        public void Show(Action onComplete)
        {
            _onComplete = onComplete;
            Show();
        }

        private void ShowComplete()
        {
            if (_onComplete != null)
                _onComplete();
        }

        public void Close()
        {

            SoundManager.PlaySE("system_cancel");

            // Removes a running show tween first so the two scale tweens do not drive the contents
            // at the same time.
            if (_animationContents.GetComponent<iTween>())
                Destroy(_animationContents.GetComponent<iTween>());
            iTween.ScaleTo(_animationContents, iTween.Hash("scale", UnityEngine.Vector3.zero, "time", 0.4f, "easetype", iTween.EaseType.easeInQuint, 
                "oncomplete", "CloseComplete", "oncompletetarget", gameObject));

            // ダイアログ閉じるイベントへの登録を解除            
            SystemManager.CloseDetailDalogHandler -= CloseDialogEvent;
        }

        public void Close(Action onComplete)
        {
            _onComplete = onComplete;
            // Close() alone leaves _onComplete unchanged, so a callback given to Show(Action) runs
            // again when the close tween ends.
            Close();
        }

        private void CloseComplete()
        {
            if (_onComplete != null)
                _onComplete();

            // The background is hidden only after the callback has run.
            _backgroundPanel.SetActive(false);
        }

        /// <summary>
        /// Starts the close, then returns true.
        /// </summary>
        private bool CloseDialogEvent()
        {
            Close();
            return true;
        }

        private void OnDestroy()
        {
            SystemManager.CloseDetailDalogHandler -= CloseDialogEvent;
        }

        #endregion
    }
}
