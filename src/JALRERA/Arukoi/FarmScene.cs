/*
 * Shows the list of farm levels and a detail dialog for buying a farm level with farm money. Start
 * builds one cell per farm row. Selecting a cell records that row and the row that matches the
 * saved farm level, and fills the dialog by comparing the two. Buying levels up, refreshes the
 * dialog and the home status, and after one second shows a summary dialog. Its OK button rebuilds
 * the list and closes the detail dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.UI;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.Arukoi
{
	public class FarmScene : BaseScene
	{
		#region MEMBER_VARIABLES

		/// <summary>SerializeField</summary>
		[SerializeField] [Header("リスト")]
		private RectTransform _rectContentsParent;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtFarmMoneyValue;

		/// <summary>SerializeField</summary>
		[SerializeField] [Header("詳細ダイアログ")]
		private TweenAnimeObject _detailDialog;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Farm _farmDetailFarm;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Farm _maskDetailFarm;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtDetailSoilUPValue;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtDetailFarmLevel;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtDetailDescription;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtDetailCostValue;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtDetailFramMoneyValue;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Button _btnDetailBuy;

		/// <summary>現在のFarmの情報</summary>
		private Google2u.FarmsRow _currentFarmsRow;
		/// <summary>選択している情報</summary>
		private Google2u.FarmsRow _selectedFarmsRow;

		#endregion

		#region UNITY_METHOD

		private void Start()
		{
			ContentsUpdate();
		}

		#endregion

		#region PRIVATE_METHOD

		/// <summary>コンテンツを更新する</summary>
		private void ContentsUpdate()
		{
			_txtFarmMoneyValue.text = string.Format("{0}円", GameManager.SaveData.FarmMoney.ToString("#,0"));

			// Old cells are cleared first so that rebuilding the list after a purchase does not
			// duplicate cells.
			_rectContentsParent.RemoveChildrens();

			// The prefab arrives through a callback, so the cells are created only once the load
			// finishes.
			AssetsManager.LoadingAsset<GameObject>("prefabs", "FarmItemCell", (GameObject prefab) =>
			{
				Google2u.Farms.Instance.Rows.ForEach(row =>
				{
					FarmItemCell cell = GameObject.Instantiate(prefab).GetComponent<FarmItemCell>();
					cell.Farm = row;
					cell.SetParent(_rectContentsParent);
					cell.SelectedFarmEvent = SelectedFarmEvent;
				});
			});
		}

		/// <summary>農場を上げるDialogを表示する</summary>
		private void SelectedFarmEvent(Google2u.FarmsRow row)
		{
			SoundManager.PlaySE("system_ok");

			_selectedFarmsRow = row;
			// The current row is the farm row whose ID equals the saved FarmLevel. The soil
			// difference and the summary's before-and-after values come from it.
			_currentFarmsRow = Google2u.Farms.Instance.Rows.Find(farm => farm._FarmID == GameManager.SaveData.FarmLevel);

			_detailDialog.Show();
			UpdateDetailDialogStatus();
		}

		/// <summary>農場ダイアログの情報を更新する</summary>
		private void UpdateDetailDialogStatus()
		{
			// Rows at or below the saved level count as unlocked. For example, at level 2, rows 1
			// and 2 show the farm and higher rows show the masked farm.
			var isUnlock = _selectedFarmsRow._FarmID <= GameManager.SaveData.FarmLevel;

			_farmDetailFarm.PlayAnimation(0);
			_farmDetailFarm.gameObject.SetActive(isUnlock);
			_maskDetailFarm.gameObject.SetActive(!isUnlock);

			_txtDetailFarmLevel.text = _selectedFarmsRow._Name;
			_txtDetailDescription.text = string.Format("野菜を <color=yellow>{0}個ずつ</color> 出荷します。 \nもらえる給料が <color=yellow>売上の{1}%</color> 入ります。",
				_selectedFarmsRow._CropsSize,
				((int)(_selectedFarmsRow._SalaryRate * 100)).ToString("D"));
			_txtDetailCostValue.text = string.Format("{0}円", _selectedFarmsRow._Cost.ToString("#,0"));
			_txtDetailFramMoneyValue.text = string.Format("{0}円", GameManager.SaveData.FarmMoney.ToString("#,0"));
			// The button can be clicked only when farm money covers the cost. Its component is
			// switched off for the level already owned.
			var interactable = GameManager.SaveData.FarmMoney >= (ulong)_selectedFarmsRow._Cost;
			_btnDetailBuy.interactable = interactable;
			_btnDetailBuy.enabled = _selectedFarmsRow._FarmID != GameManager.SaveData.FarmLevel;

			// The buy button appears only for levels above the current one. For example, a
			// selected soil size of 12 against a current 8 shows 4 with "UP!!".
			if (GameManager.SaveData.FarmLevel < _selectedFarmsRow._FarmID)
			{
				_txtDetailSoilUPValue.text = string.Format("{0}<size=40>UP!!</size>", (_selectedFarmsRow._SoilSize - _currentFarmsRow._SoilSize));
				_btnDetailBuy.gameObject.SetActive(true);
			}
			else
			{
				_txtDetailSoilUPValue.text = string.Empty;
				_btnDetailBuy.gameObject.SetActive(false);
			}

			_farmDetailFarm.CheckLevel(_selectedFarmsRow._FarmID);
			_maskDetailFarm.CheckLevel(_selectedFarmsRow._FarmID);
		}

		#endregion

		#region PUBLIC_METHOD

		/// <summary>農場を上げるボタンを押下時に、現在の農場レベルを更新する</summary>
		public void OnClickBuy()
		{
			if (_selectedFarmsRow != null)
			{
				Google2uExtends.LevelUp(_selectedFarmsRow);
				// The dialog is rebuilt from the saved data after LevelUp, and the home screen is
				// refreshed.
				UpdateDetailDialogStatus();
				HomeScene.HomeStatusUpdate();
				UIManager.PickupUI(_btnDetailBuy.gameObject, false, false, true);
				CoroutineCommon.CallWaitForOneFrame(() =>
				{
					_btnDetailBuy.enabled = false;
				});

				// The summary appears one second later and reuses the rows captured at selection
				// for the before-and-after soil size.
				CoroutineCommon.CallWaitForSeconds(1f, () =>
				{
					Dictionary<string, string> keyValues = new Dictionary<string, string>();
					keyValues.Add("最大栽培数", string.Format("{0} → {1}", _currentFarmsRow._SoilSize, _selectedFarmsRow._SoilSize));

					// Dictionary keys must be unique. The first vegetable uses the header key, and
					// later ones get keys of one, two or more spaces, so they appear as unlabeled
					// rows.
					string space = string.Empty;
					// Lists only the vegetables whose farm level equals the level just bought.
					List<Google2u.VegetablesRow> levelVegetables = Google2u.Vegetables.Instance.Rows.FindAll(v => v._FarmLevel == _selectedFarmsRow._FarmID);
					levelVegetables.ForEach(v =>
						{
							var index = levelVegetables.IndexOf(v);
							if (index == 0)
							{
								keyValues.Add(string.Format("野菜 4種類", v._VegetableID), v._Name);
							}
							else
							{
								keyValues.Add(space, v._Name);
							}
							space += " ";
						});

					DefaultDialog dialog = DefaultDialog.Create(DialogStyle.OK, "農場を拡張しました！\n<size=46>野菜の最大栽培数と\n種類が増えました！</size>");
					dialog.SetKeyValues(keyValues, 800);
					// Closing the summary rebuilds the list, clears the highlight and closes the
					// detail dialog.
					dialog.SetButtonYes(string.Empty, () =>
						{
							ContentsUpdate();
							UIManager.ResetPickupUI();
							_detailDialog.Close();
						});
					dialog.Show();
				});
			}

			// Plays even when nothing is selected.
			SoundManager.PlaySE("charm_up");
		}

		/// <summary>戻るボタンを押下時に、農場を上げるUIを閉じる</summary>
		public void OnClickClose()
		{
			SoundManager.PlaySE("system_cancel");
		}

		#endregion
	}
}
