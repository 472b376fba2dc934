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
	/// 魅力アイテムリストセル.
	/// </summary>
	public class CharmItemCell : ContentChildren {
		#region refs
		#region Objects
		/// <summary>
		/// 名前.
		/// </summary>
		[SerializeField] private Text _txtNameValue;
		/// <summary>
		/// 画像.
		/// </summary>
		[SerializeField] private Image _imgItem;
		/// <summary>
		/// 値段.
		/// </summary>
		[SerializeField] private Text _txtPriceValue;
		/// <summary>
		/// 魅力UP.
		/// </summary>
		[SerializeField] private Text _txtCharmValue;
		/// <summary>
		/// 黒帯.
		/// </summary>
		[SerializeField] private Image _imgBlack;
		/// <summary>
		/// リストボタン.
		/// </summary>
		[SerializeField] private Button _btnContents;
		#endregion
		#region Values
		/// <summary>
		/// 魅力アイテムデータ.
		/// </summary>
		private Google2u.CharmItemsRow _charmItem;
		#endregion

		#region Events
		/// <summary>
		/// 魅力アップボタンを選択した時のイベント.
		/// </summary>
		public System.Action<Google2u.CharmItemsRow> SelectedCharmUPEvent;
	#endregion
	#endregion

	#region Properties
	/// <summary>
	/// 魅力アイテムデータを設定.
	/// </summary>
	/// <value>魅力アイテムデータ.</value>
	public Google2u.CharmItemsRow CharmItem
	{
		get
		{
			return _charmItem;
		}
		set
		{
			this._charmItem = value;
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
		//画像
		_imgItem.enabled = false;
		AssetsManager.LoadingAsset<Sprite>("sprites/charmups", "ID_" + _charmItem._CharmItemID, (sprite) => {
			_imgItem.enabled = true;
			_imgItem.sprite = sprite;
		});
		_txtNameValue.text = string.Format("{0}", _charmItem._Name);
		// For example, _PersonalMoney 12000 shows as "12,000円".
		_txtPriceValue.text = string.Format("{0}円", _charmItem._PersonalMoney.ToString("#,0"));
		_txtCharmValue.text = string.Format("+ {0}", _charmItem._CharmPoint.ToString("#,0"));
		// Disabling the Button component stops clicks while keeping its visual state, and the
		// black band marks the item as not purchasable.
		_btnContents.enabled = _charmItem.CanPurchase();
		//黒帯表示
		_imgBlack.gameObject.SetActive(_charmItem.CanPurchase() != true);
	}

	/// <summary>
	/// セルをクリック時.
	/// </summary>
	public void OnClick()
	{
		if (SelectedCharmUPEvent != null)
		{
			SelectedCharmUPEvent(_charmItem);
		}
	}
	#endregion
}
}
