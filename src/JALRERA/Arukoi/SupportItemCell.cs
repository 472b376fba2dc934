/*
 * List cell for one support item. Setting SupportItem calls ContentsUpdate, which loads the icon
 * and shows the name and owned count. It then decides whether Use can be pressed from the items
 * already in use, and shows the new-item mark once. A click plays a sound and hands the row to
 * UseSupportItemEvent.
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
	/// サポートアイテムリストセル.
	/// </summary>
	public class SupportItemCell : ContentChildren {
		#region refs
		#region Objects
		//========================================
		//Objects
		/// <summary>
		/// アイコン.
		/// </summary>
		[SerializeField] private Image _imgSupportItem;
		/// <summary>
		/// 名前.
		/// </summary>
		[SerializeField] private Text _txtNameValue;
		/// <summary>
		/// 個数.
		/// </summary>
		[SerializeField] private Text _txtCountValue;
		/// <summary>
		/// 使うボタン
		/// </summary>
		[SerializeField] private Button _btnUse;
		/// <summary>
		///  新着アイコン.
		/// </summary>
		[SerializeField] private Image _imgIsNewIcon;
		#endregion


		#region Values
		//========================================
		//Values
		/// <summary>
		/// サポートアイテムデータ.
		/// </summary>
		private Google2u.SupportItemsRow _supportItem;
		#endregion

		#region Events
		/// <summary>
		/// サポートアイテムを使用した時のイベント
		/// </summary>
		public System.Action<Google2u.SupportItemsRow> UseSupportItemEvent;
	#endregion
	#endregion

	#region Properties
	/// <summary>
	/// サポートアイテムデータを設定.
	/// </summary>
	/// <value>サポートアイテムデータ.</value>
	public Google2u.SupportItemsRow SupportItem
	{
		get
		{
			return _supportItem;
		}
		set
		{
			this._supportItem = value;
			ContentsUpdate();
		}
	}
	#endregion


	#region Methods
	/// <summary>
	/// Contentses the update.
	/// </summary>
	public void ContentsUpdate()
	{
		AssetsManager.LoadingAsset<Sprite>("sprites/supportitems", _supportItem._ImageID, (sprite) => {
			_imgSupportItem.sprite = sprite;
		});
		_txtNameValue.text = string.Format("{0}", _supportItem._Name);
		_txtCountValue.text = string.Format("{0}個", _supportItem.Count().ToString("#,0"));
		// すでに使用中のアイテムは選択できないようにする.
		if (GameManager.SaveData.UsingSupportItems.ContainsKey(_supportItem.SupportItemID().ToString("D")))
		{
			// An item whose ID, as digits, is already a key in UsingSupportItems cannot be used
			// again; in this branch the new mark is left as it was.
			_btnUse.interactable = false;
		}
		else
		{
			// 同時に使用できないアイテムの確認.
			switch ((SupportItemType)_supportItem.SupportItemID())
			{
				// VegetableRateUp2 and VegetableRateUp5 exclude each other: each is blocked while
				// the other is in use.
				case SupportItemType.VegetableRateUp2:
					_btnUse.interactable =  !GameManager.SaveData.UsingSupportItems.ContainsKey(SupportItemType.VegetableRateUp5.ToString("D"));
					break;
				case SupportItemType.VegetableRateUp5:
					_btnUse.interactable = !GameManager.SaveData.UsingSupportItems.ContainsKey(SupportItemType.VegetableRateUp2.ToString("D"));
					break;
				default:
					// Any other item not already in use can be pressed.
					_btnUse.interactable = true;
					break;
			}

			// 新着アイテムを表示.
			if (_supportItem.IsNew() == true)
			{
				_imgIsNewIcon.enabled = true;
				// The new flag is cleared as soon as the mark is shown, so the mark appears on the
				// first display only and later refreshes hide it.
				_supportItem.NewSet(false);
			}
			else
			{
				_imgIsNewIcon.enabled = false;
			}
		}
	}

	#region Cell Events
	/// <summary>
	/// セルクリック時.
	/// </summary>
	public void OnClick()
	{
		// サウンド再生.
		SoundManager.PlaySE("system_ok");
		if (UseSupportItemEvent != null)
		{
			UseSupportItemEvent(_supportItem);
		}
	}
		#endregion
		#endregion
	}

}
