/*
 * Controls the farm display: CheckLevel loads the barn sprite for a given or saved farm level and
 * sets the barn shadow width, PlayAnimation replays the farm animation and can show a money gain,
 * and PlayTruckStart triggers the truck animator and calls back after one second.
 */
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Manager;
using System;

namespace JALRERA.Arukoi
{
    /// <summary>
    /// 農場.
    /// </summary>
    public class Farm : MonoBehaviour
    {
        /// <summary>
        /// 納屋画像.
        /// </summary>
        [SerializeField] private Image _imgBarn;

        /// <summary>
        /// 納屋シルエット.
        /// </summary>
        [SerializeField] private Image _imgShadow;
        
        /// <summary>
        /// アニメーション.
        /// </summary>
        [SerializeField] private Animation _animation;

        /// <summary>
        /// アニメーションコントローラー(トラック).
        /// </summary>
        [SerializeField] private Animator _animatorTruck;

        /// <summary>
        /// 金額テキスト.
        /// </summary>
        [SerializeField] private Text _txtMoeny;

        /// <summary>
        /// タイプアニメーター.
        /// </summary>
        [SerializeField] private TypefaceAnimator _typeAnimator;

        /// <summary>
        /// 農場のレベルをチェック.
        /// </summary>
        /// <param name="farmLevel">Farm level.</param>
        public void CheckLevel(int farmLevel = 0)
        {
            // A farmLevel of 0, the default, means the saved FarmLevel, so level 3 gives the
            // resource name ID_3.
            string resourceName = string.Format("ID_{0}", (farmLevel == 0 ? GameManager.SaveData.FarmLevel : farmLevel).ToString("D"));
            
            // 納屋画像.
            _imgBarn.enabled = false;
            // The barn stays hidden until the sprite arrives, and the null check covers the image
            // having been destroyed by the time the load callback runs.
            AssetsManager.LoadingAsset<Sprite>("sprites/farms", resourceName, (sprite) => {
                if (_imgBarn != null) {
                    _imgBarn.enabled = true;
                    _imgBarn.sprite = sprite;
                }
            });

            // 納屋シルエット.
            var positonShadow = _imgShadow.rectTransform.sizeDelta;
            // Only the width in sizeDelta changes: a saved level of 1 gives -200, an explicit
            // level of 1 gives -140, and every other level gives 0.
            if (farmLevel == 0) {
                if (GameManager.SaveData.FarmLevel == 1) {
                    positonShadow.x = -200;

                } else {
                    positonShadow.x = 0;
                }

            } else if (farmLevel == 1) {
                positonShadow.x = -140;

            } else {
                positonShadow.x = 0;
            }
            _imgShadow.rectTransform.sizeDelta = positonShadow;
            
        }

        /// <summary>
        /// アニメーションを再生.
        /// </summary>
        public void PlayAnimation(int money = 0)
        {
            // PlayNow with StopAll stops any running clip and starts Farm at once instead of
            // waiting in the queue.
            _animation.PlayQueued("Farm", QueueMode.PlayNow, PlayMode.StopAll);
            // The money text appears only for positive amounts, and 1500 is shown as ↑1,500円.
            if (money > 0) {
                _typeAnimator.gameObject.SetActive(true);
                _txtMoeny.text = string.Format("↑{0}円", money.ToString("#,0"));
                _typeAnimator.Play();
            }

        }

        /// <summary>
        /// トラックアニメーション再生開始.
        /// </summary>
        public void PlayTruckStart(Action OnStartComplet)
        {
            _animatorTruck.SetTrigger("Start");
            // OnStartComplet may be null, in which case the wait still runs but nothing is called.
            CoroutineCommon.CallWaitForSeconds(1.0f, () => {
                if (OnStartComplet != null) {
                    OnStartComplet();
                }
            });
            
        }

    }
}
