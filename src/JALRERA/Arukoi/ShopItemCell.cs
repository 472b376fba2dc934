using System;
using JALRERA.Arukoi;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
	/// <summary>
	/// ショップ用リストセル.
	/// </summary>
	public class ShopItemCell : ContentChildren {
		#region refs
		#region Objects
		/// <summary>
		/// アイコン.
		/// </summary>
		[SerializeField] private Image _imgIcon;
		/// <summary>
		/// 名前.
		/// </summary>
		[SerializeField] private Text _txtNameValue;
		/// <summary>
		/// アイテム数.
		/// </summary>
		[SerializeField] private Text _txtCountValue;
		/// <summary>
		/// 価格.
		/// </summary>
		[SerializeField] private Text _txtPriceValue;
		/// <summary>
		/// 購入ダイア表示.
		/// </summary>
		[SerializeField] private Image _imgBtnDia;
		/// <summary>
		/// 購入ボタン.
		/// </summary>
		[SerializeField] private Button _btnBuy;
		#endregion
		#region Values
		/// <summary>
		/// 項目のタイプ.
		/// </summary>
		ShopItemType _type;
		#endregion

		#region Dia
		/// <summary>
		/// ダイアがクリックされた時のイベント.
		/// </summary>
		public System.Action<Google2u.DiasRow> ShopDiaEvent;
		/// <summary>
		/// ダイアデータ.
		/// </summary>
		private Google2u.DiasRow _dia;
	#endregion

		#region Support Item
		/// <summary>
		/// サポートアイテムがクリックされた時のイベント.
		/// </summary>
		public System.Action<Google2u.SupportItemsRow> ShopSupportItemEvent;
		/// <summary>
		/// サポートアイテムデータ.
		/// </summary>
		private Google2u.SupportItemsRow _supportItem;
		#endregion
	#endregion

	#region Properties
	public ShopItemType Type {
		get { return _type; }
		set {
			this._type = value;
		}
	}

		#region Dia
		/// <summary>
		/// ダイアデータを設定.
		/// </summary>
		/// <value>ダイアデータ.</value>
		public Google2u.DiasRow Dia {
		get { return _dia; }
		set {
				this._dia = value;
				// {1} comes first, so a special dia pack shows the first-purchase-only line above
				// the count.
				_txtNameValue.text = string.Format("{1}× {0}個", _dia._Count, _dia._Special == true ? "初回のみ\n" : string.Empty);
				_txtPriceValue.text = string.Format("{0}円", _dia._Price.ToString("#,0"));
			}
		}
		#endregion

		#region Support Item
		/// <summary>
		/// サポートアイテムを設定
		/// </summary>
		/// <value>サポートアイテム.</value>
		public Google2u.SupportItemsRow SupportItem {
			get { return _supportItem; }
			set {
				this._supportItem = value;
				// The sprite may arrive after this cell is destroyed, so _imgIcon is checked
				// before it is assigned.
				AssetsManager.LoadingAsset<Sprite>("sprites/supportitems", _supportItem._ImageID, (sprite) => {				
					if (_imgIcon != null)
					{
						_imgIcon.sprite = sprite;
					}
				});
				_txtNameValue.text = string.Format("{0}", _supportItem._Name);
				// The cow is sold as a single head with a plain buy label in place of a
				// dia price, so its dia icon is hidden.
				if(_supportItem._SupportItemID != (int)SupportItemType.Caw) {
					_txtCountValue.text = string.Format("{0}個", _supportItem._Count);
					_txtPriceValue.text = string.Format("{0}個", _supportItem._Dia.ToString("#,0"));
					_txtPriceValue.alignment = TextAnchor.MiddleRight;
					_imgBtnDia.enabled = true;
				} else {
					_txtCountValue.text = "1頭";
					_txtPriceValue.text = "購入";
					_txtPriceValue.alignment = TextAnchor.MiddleCenter;
					_imgBtnDia.enabled = false;
				}

				// This is set for every support item, including the cow, from its _Dia value.
				_btnBuy.interactable = GameManager.SaveData.Dia >= _supportItem._Dia;
			}
		}
		#endregion
	#endregion

	#region Methods
	#region Cell Events
	/// <summary>
	/// セルクリック時.
	/// </summary>
	public void OnClick()
	{
			// Only the event that matches Type is raised, so Type has to be set to match the data
			// property that was filled.
			switch (_type) {
				case ShopItemType.Dia:
					if (ShopDiaEvent != null) {
						ShopDiaEvent(_dia);
					}
					break;
				case ShopItemType.SupportItem:
					if(ShopSupportItemEvent != null) {
						ShopSupportItemEvent(_supportItem);
					}
					break;
				default:
					break;
		}
	}
		#endregion
		#endregion
	}
}
