/*
 * Shows the current crop count against the farm's capacity and splits the saved crop money into
 * the farm's share and the salary share, using the current farm row's salary rate.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
    /// <summary>
    /// 収穫状況.
    /// </summary>
    public class CropsStatus : MonoBehaviour
    {
        // 収穫数テキスト.
        [SerializeField] private Text _txtCropsValue;

        /// <summary>
        /// 収穫現在値.
        /// </summary>
        private ulong _currentCropsValue;

        /// <summary>
        /// 収穫金額テキスト.
        /// </summary>
        [SerializeField] private Text _txtCropsMoney;

        // 給与金額テキスト.
        [SerializeField] private Text _txtSalaryMoney;

        /// <summary>
        /// 状態を更新.
        /// </summary>
        public void StatusUpdate()
        {
            _currentCropsValue = GameManager.SaveData.CropsMoney();
            _txtCropsValue.text = string.Format("{0} / {1}", GameManager.SaveData.VegetableCrops.Count, Google2u.Farms.Instance.CurrentFarmsRow()._CropsSize);
            // Each share is rounded up on its own, so 1001 at a 0.5 rate shows 501円 here and 501円
            // as salary, one more than the total.
            _txtCropsMoney.text = string.Format("{0}円", Math.Ceiling(_currentCropsValue * (1.0f - Google2u.Farms.Instance.CurrentFarmsRow()._SalaryRate)).ToString("#,0"));
            _txtSalaryMoney.text = string.Format("{0}円", Math.Ceiling(_currentCropsValue * Google2u.Farms.Instance.CurrentFarmsRow()._SalaryRate).ToString("#,0"));
        }

    }
}
