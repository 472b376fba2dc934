/*
 * Shows one in-use support item, given as a pair of item ID string and start time. The setter
 * loads the item's icon. If a start time is set, it starts a countdown that ticks every 0.9
 * seconds. If the time is DateTime.MinValue, the item is shown as standing by with its pop-up
 * animation. The countdown shows the remaining seconds and fires RainyStart once for the rain item
 * while Home is active. It destroys the cell when time runs out.
 */
using JALRERA.Arukoi;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
	/// <summary>
	/// サポートアイテム状態リストセル.
	/// </summary>
	public class SupportItemStatusCell : ContentChildren {
		#region refs
		#region Objects
		/// <summary>
		/// アイコン.
		/// </summary>
		[SerializeField] private Image _imgSupportItem;
		/// <summary>
		/// 使用残り時間.
		/// </summary>
		[SerializeField] private Text _txtTimeValue;
		/// <summary>
		///1つ表示されるときのアニメ.
		/// </summary>
		[SerializeField] private Animation _animePopUp;
		#endregion
		#region Values
		/// <summary>
		/// 使用中のサポートアイテムデータ.
		/// </summary>
		private KeyValuePair<string, DateTime> _usingSupportItemData;
		#endregion

		#region Events
		/// <summary>
		/// 雨が開始するイベント
		/// </summary>
		public System.Action RainyStart;
		/// <summary>
		/// 雨が終わるイベント
		/// </summary>
		public System.Action RainyEnd;
	#endregion

	#endregion

	#region Properties
	/// <summary>
	/// 使用中のサポートアイテムデータを設定.
	/// </summary>
	/// <value>The using support item data.</value>
	public KeyValuePair<string, DateTime> UsingSupportItemData
	{
		get
		{
			return _usingSupportItemData;
		}
		set
		{
			this._usingSupportItemData = value;
			ContentsUpdate();
		}
	}

	/// <summary>
	/// 現在の残り秒数
	/// </summary>
	/// <value>トータル秒数 - 経過秒数.</value>
	private int CountSeconds
	{
		get
		{
			// Remaining seconds are the rain limit minus the seconds elapsed since the start time,
			// truncated; e.g. a 60 s limit started 15.4 s ago gives 44. The value goes negative
			// once time is up.
			return (int)(GameData.RainyLimitSeconds - (DateTime.Now - _usingSupportItemData.Value).TotalSeconds);
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Contentses the update.
	/// </summary>
	public void ContentsUpdate()
	{
		// The row key is "ID_" plus the stored key; e.g. "3" looks up "ID_3".
		Google2u.SupportItemsRow supportItem = Google2u.SupportItems.Instance.GetRow(@"ID_" + _usingSupportItemData.Key);
		AssetsManager.LoadingAsset<Sprite>("sprites/supportitems", supportItem._ImageID, (sprite) => {
			_imgSupportItem.sprite = sprite;
		});
		// DateTime.MinValue marks the standby state, where no countdown runs.
		if(_usingSupportItemData.Value != DateTime.MinValue) {

			_txtTimeValue.text = CountSeconds.ToString("D");
			StartCoroutine(CheckSupportItemStatus());
		}
		// スタンバイ状態.
		else {		
			_txtTimeValue.text = string.Empty;
			_animePopUp.enabled = true;
		}
	}
		/// <summary>
		/// サポートアイテムの終了チェック.
		/// </summary>
		/// <returns>The coroutine.</returns>
		private IEnumerator CheckSupportItemStatus()
	{
			bool isRainy = _usingSupportItemData.Key == ((int)(SupportItemType.Rain)).ToString("D");
			bool isRainyStart = false;

			// 残り時間がある間.
			while (CountSeconds > 0)
		{
		_txtTimeValue.text = CountSeconds.ToString("D");
				// isRainyStart limits RainyStart to one call; while another scene is active it is
				// retried on each tick.
				if (isRainy && isRainyStart == false && SceneName.ActiveNow == SceneName.Home)
				{
					if(RainyStart != null) {
						RainyStart();
					}
					isRainyStart = true;
				}
				yield return new WaitForSeconds(0.9f);
		}
		// When the remaining seconds reach 0 or below, the cell removes its own GameObject.
		Destroy(this.gameObject);
	}
	#endregion
	}
}
