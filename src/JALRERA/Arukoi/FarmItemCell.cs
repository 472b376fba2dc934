/*
 * Shows one farm row in a list. Setting Farm fills the level, cost and soil-size texts, and
 * chooses between the normal and masked farm views by comparing the farm ID with the saved farm
 * level. It also disables the button for farms too far ahead. A click forwards the stored row
 * through SelectedFarmEvent.
 */
using JALRERA.Arukoi;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
	/// <summary>
	/// 畑リストセル.
	/// </summary>
	public class FarmItemCell : ContentChildren {
		#region refs
		#region Objects
		/// <summary>
		/// 畑.
		/// </summary>
		[SerializeField] private Farm _imgFarm;
		/// <summary>
		/// 畑.
		/// </summary>
		[SerializeField] private Farm _maskFarm;
		/// <summary>
		/// レベル.
		/// </summary>
		[SerializeField] private Text _txtFarmLevel;
		/// <summary>
		/// コスト.
		/// </summary>
		[SerializeField] private Text _txtCostValue;
		/// <summary>
		/// 栽培最大数.
		/// </summary>
		[SerializeField] private Text _txtMaxSoilCount;
		/// <summary>
		/// 畑ボタン.
		/// </summary>
		[SerializeField] private Button _btnFarm;
		#endregion
		#region Values
		/// <summary>
		/// 畑データ.
		/// </summary>
		private Google2u.FarmsRow _farm;

		/// <summary>
		/// 畑が選択された時のイベント.
		/// </summary>
		public System.Action<Google2u.FarmsRow> SelectedFarmEvent;
		#endregion
		#endregion

		#region Properties
		/// <summary>
		/// 畑データを設定.
		/// </summary>
		/// <value>畑データ.</value>
		public Google2u.FarmsRow Farm
		{
			get
			{
				return _farm;
			}
			set
			{
				this._farm = value;
				// レベルが解放できるか.
				bool isRelesed = _farm._FarmID <= GameManager.SaveData.FarmLevel;
				_imgFarm.gameObject.SetActive(isRelesed);
				_maskFarm.gameObject.SetActive(!isRelesed);
				// 畑のレベル表示.
				_txtFarmLevel.text = string.Format("{0}", _farm._Name);
				// 畑の費用表示.
				_txtCostValue.text = string.Format("費用 {0}円", _farm._Cost.ToString("#,0"));
				// 畑の栽培最大数表示.
				_txtMaxSoilCount.text = string.Format("最大栽培数 {0}", _farm._SoilSize.ToString("D"));
				// レベルボタンを有効チェック.
				if(GameManager.SaveData.FarmLevel + 1 < _farm._FarmID)
				{
					_btnFarm.interactable = false;
				}
				_imgFarm.CheckLevel(_farm._FarmID);
				_maskFarm.CheckLevel(_farm._FarmID);
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// セルクリック時.
		/// </summary>
		public void OnClick()
		{
			// With no subscriber, a click does nothing.
			if (SelectedFarmEvent != null)
			{
				SelectedFarmEvent(_farm);
			}
		}
		#endregion
	}
}
