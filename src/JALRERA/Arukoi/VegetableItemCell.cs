/*
 * Shows one vegetable in the shop list. Assigning Vegetable redraws the cell through
 * ContentsUpdate: a released vegetable gets its real image, rank and price, and any other gets a
 * mask image with placeholder text. A black filter covers vegetables that CanRelease rejects.
 * OnClick either raises SelectedVegetableEvent for an accepted vegetable or opens a dialog naming
 * the farm level required.
 */
using UnityEngine;
using JALRERA.UI;
using JALRERA.Manager;
using UnityEngine.UI;
using System;

namespace JALRERA.Arukoi
{
    /// <summary>
    /// ゲーム内ショップ野菜アイテムセル.
    /// </summary>
    public class VegetableItemCell : ContentChildren
    {
        /// <summary>
        /// 野菜フレームイメージ.
        /// </summary>
        [SerializeField] private Image _imgVegetable;

        /// <summary>
        /// 野菜マスクイメージ.
        /// </summary>
        [SerializeField] private Image _maskVegetable;
        
        /// <summary>
        /// 野菜ランク値テキスト.
        /// </summary>
        [SerializeField] private Text _txtRankValue;

        /// <summary>
        /// 野菜値段テキスト.
        /// </summary>
        [SerializeField] private Text _txtCostValue;

        /// <summary>
        /// 野菜ボタン.
        /// </summary>
        [SerializeField] private Button _btnContents;
        
        /// <summary>
        /// 野菜黒フィルタイメージ.
        /// </summary>
        [SerializeField] private Image _imgBlack;

        /// <summary>
        /// 野菜データ.
        /// </summary>
        private Google2u.VegetablesRow _vegetable;

        /// <summary>
        /// 野菜データ(を返す・代入).
        /// </summary>
        public Google2u.VegetablesRow Vegetable
        {
            get { return _vegetable; }
            set
            {
                _vegetable = value;
                // Every assignment, even of the same row, redraws the cell, while assigning null
                // leaves the old display as it was.
                ContentsUpdate();
            }
        }

        /// <summary>
        /// 選択された時に発生するイベント.
        /// </summary>
        public Action<Google2u.VegetablesRow> SelectedVegetableEvent;

        /// <summary>
        /// 内容を更新.
        /// </summary>
        public void ContentsUpdate()
        {
            if (_vegetable != null) {
                var realese = _vegetable.IsReleased();

                // 野菜画像.
                _imgVegetable.gameObject.SetActive(realese);
                _maskVegetable.gameObject.SetActive(!realese);

                // 野菜ランク.
                if (realese) {
                    // A released vegetable shows 最高品質！ at its top rank and otherwise its rank
                    // number (rank 4 shows as Rank 4), and in both cases its current rank price
                    // follows.
                    if (_vegetable.IsMaxRank()) {
                        _txtRankValue.text = "最高品質！";

                    } else {
                        _txtRankValue.text = string.Format("Rank {0}", _vegetable.CurrentRank().ToString("D"));

                    }
                    _txtCostValue.text = string.Format("{0}円", _vegetable.CurrentRankPrice().ToString("#,0"));
                } else {
                    _txtRankValue.text = string.Format("未入荷");
                    _txtCostValue.text = string.Format("???");
                }
                
                // Both images are hidden while the sprite loads, so neither shows until the
                // callback enables the one matching the released state, overriding the choice made
                // above.
                _imgVegetable.gameObject.SetActive(false);
                _maskVegetable.gameObject.SetActive(false);
                AssetsManager.LoadingAsset<Sprite>("sprites/vegetables", 
                                                    "ID_" + _vegetable._VegetableID,
                    (sprite) => {
                    if (realese) {
                        _imgVegetable.gameObject.SetActive(true);
                        _imgVegetable.sprite = sprite;
                    } else {
                        _maskVegetable.gameObject.SetActive(true);
                        _maskVegetable.sprite = sprite;
                    }
                });
                
                // 解放されている場合は表示しない.
                _imgBlack.gameObject.SetActive(!_vegetable.CanRelease());

            }
        }
        
        /// <summary>
        /// クリックイベント.
        /// </summary>
        public void OnClick()
        {
            // 解放されている場合のみ.
            if (_vegetable.CanRelease()) {
                // SelectedVegetableEvent may be unset, in which case clicking an accepted
                // vegetable does nothing.
                if (SelectedVegetableEvent != null) {
                    SelectedVegetableEvent(_vegetable);
                }
                return;

            }
                
            // For a vegetable CanRelease rejects, the message names the vegetable and its
            // _FarmLevel and is shown in an OK-only dialog. Since _vegetable is read without a
            // null check, the cell needs a Vegetable before it is clicked.
            string message = string.Format("「{0}」を仕入れるには\n農場を レベル{1} にする必要があります。", _vegetable._Name, _vegetable._FarmLevel);
            DefaultDialog.Create(DialogStyle.OK, message).Show();
            
        }

    }
}
