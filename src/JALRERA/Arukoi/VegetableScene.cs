/*
 * Vegetable screen. On Start it shows farm money and builds one VegetableItemCell per vegetable
 * row. Selecting a cell stores the row, then opens and fills the detail dialog. The buy button
 * ranks the selected vegetable up. It then redraws the dialog, that row's cell and the home
 * status, plays the rank-up animation, and advances the Vegetable4 and VegetableUp1 tutorial
 * steps. During those two steps the buy button is highlighted from the dialog's Show callback.
 */
using JALRERA.Arukoi;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
	/// <summary>
	/// 野菜シーン.
	/// </summary>
	public class VegetableScene : BaseScene
	{

	#region refs
		#region Objects
		//========================================
		//Objects

		[Header("リスト")]
		/// <summary>
		/// リストのコンテンツ親.
		/// </summary>
		[SerializeField] private RectTransform _rectContentsParent;

		/// <summary>
		/// 自己資産テキスト.
		/// </summary>
		[SerializeField] private Text _txtFarmMoneyValue;

		[Header("詳細ダイアログ")]
		/// <summary>
		/// 詳細ダイアログ.
		/// </summary>
		[SerializeField] private UI.TweenAnimeObject _detailDialog;
		/// <summary>
		/// 野菜画像.
		/// </summary>
		[SerializeField] private Image _imgDetailVegetable;
		/// <summary>
		/// ランクアップアニメ.
		/// </summary>
		[SerializeField] private Animation _animeDetailVegetableRunkUp;
		/// <summary>
		/// 野菜マスク.
		/// </summary>
		[SerializeField] private Image _maskDetailVegetable;
		/// <summary>
		/// 野菜の名前.
		/// </summary>
		[SerializeField] private Text _txtDetailNameValue;
		/// <summary>
		/// 野菜のランク.
		/// </summary>
		[SerializeField] private Text _txtDetailRankValue;
		/// <summary>
		/// 野菜の値段.
		/// </summary>
		[SerializeField] private Text _txtDetailPriceValue;
		/// <summary>
		/// 野菜のランクアップコストのタイトル.
		/// </summary>
		[SerializeField] private Text _txtDetailCostTitle;
		/// <summary>
		/// 野菜のランクアップコスト.
		/// </summary>
		[SerializeField] private Text _txtDetailCostValue;
		/// <summary>
		/// 自己資産（購入可能か表示用）.
		/// </summary>
		[SerializeField] private Text _txtDetailFramMoneyValue;
		/// <summary>
		/// ランクアップボタン.
		/// </summary>
		[SerializeField] private Button _btnDetailBuy;
		#endregion
		#region Values
		//========================================
		//Values
		/// <summary>
		/// 選択した野菜.
		/// </summary>
		private Google2u.VegetablesRow _selectedVegetableRow;
		#endregion
	#endregion

	#region LifeCycle Methods
		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			ContentsUpdate();
		}
	#endregion
	#region Methods
		/// <summary>
		/// コンテンツ情報を更新.
		/// </summary>
		private void ContentsUpdate()
		{
			_txtFarmMoneyValue.text = string.Format("{0}円", GameManager.SaveData.FarmMoney.ToString("#,0"));
			// Old cells are removed before new ones are added so the list is not doubled.
			_rectContentsParent.RemoveChildrens();
			AssetsManager.LoadingAsset<GameObject>("prefabs", "VegetableItemCell", (prefab) => {
				// 野菜のデータ取得.
				Google2u.Vegetables.Instance.Rows.ForEach((row) => {
					VegetableItemCell cell = Instantiate<GameObject>(prefab).GetComponent<VegetableItemCell>();
					cell.Vegetable = row;
					cell.SetParent(_rectContentsParent);
					// Each cell reports its click through SelectedVegetableEvent, which drives the
					// detail dialog.
					cell.SelectedVegetableEvent = SelectedVegetableEvent;			
				});
			});
		}
		/// <summary>
		/// Selecteds the contents update.
		/// </summary>
		private void SelectedContentsUpdate()
		{
			_txtFarmMoneyValue.text = string.Format("{0}円", GameManager.SaveData.FarmMoney.ToString("#,0"));
			// Only the cell whose _VegetableID matches the selected row is redrawn; a matching
			// cell must be among the current children.
			_rectContentsParent.GetComponentsInChildren<VegetableItemCell>().ToList().Find((v) => { return v.Vegetable._VegetableID == _selectedVegetableRow._VegetableID; }).ContentsUpdate();
		}
		/// <summary>
		/// Selecteds the vegetable event.
		/// </summary>
		/// <param name="row">Row.</param>
		private void SelectedVegetableEvent(Google2u.VegetablesRow row)
		{
			SoundManager.PlaySE("system_ok");
			_selectedVegetableRow = row;
			_detailDialog.Show(() => {
				if (TutorialManager.CurrentScene == TutorialScene.Vegetable4 || TutorialManager.CurrentScene == TutorialScene.VegetableUp1)
				{
					UIManager.PickupUI(_btnDetailBuy.gameObject);
				}
			});
			UpdateDialogStatus();
			// Clears earlier pickup highlights; the buy button's highlight is placed in the Show
			// callback above.
			if (TutorialManager.CurrentScene == TutorialScene.Vegetable4 || TutorialManager.CurrentScene == TutorialScene.VegetableUp1)
			{
				UIManager.ResetPickupUI();
			}
		}
		/// <summary>
		/// 詳細ダイアログの情報を設定.
		/// </summary>
		private void UpdateDialogStatus()
		{
			// 未解放データか.
			bool isReleased = _selectedVegetableRow.IsReleased();
			// 画像の設定.
			_imgDetailVegetable.gameObject.SetActive(isReleased);
			// Released vegetables show the real image and locked ones the mask; the loaded sprite
			// is later assigned to whichever is visible.
			_maskDetailVegetable.gameObject.SetActive(!isReleased);

			// 野菜の名前.
			_txtDetailNameValue.text = _selectedVegetableRow._Name;
			// 品質最大か.
			if (_selectedVegetableRow.IsMaxRank())
			{
				// At max rank the buy button is hidden, whether or not the vegetable is released.
				_txtDetailRankValue.text = "最高品質！";
				_txtDetailPriceValue.text = string.Format("1個 {0}円", _selectedVegetableRow.CurrentRankPrice().ToString("#,0"));
				_txtDetailCostTitle.text = "品種改良";
				_txtDetailCostValue.text = "これ以上改良できません！";
				_txtDetailFramMoneyValue.text = string.Format("{0}円", GameManager.SaveData.FarmMoney.ToString("#,0"));
				_btnDetailBuy.gameObject.SetActive(false);
			}
			else
			{
				if(isReleased) {
					_txtDetailRankValue.text = string.Format("Rank {0}", _selectedVegetableRow.CurrentRank().ToString("D"));
					_txtDetailPriceValue.text = string.Format("1個 {0}円", _selectedVegetableRow.CurrentRankPrice().ToString("#,0"));
					_txtDetailCostTitle.text = "品種改良";
				} else {
					// For an unreleased vegetable the price shown is NextRankPrice and the cost is
					// labelled as a purchase price.
					_txtDetailRankValue.text = "未入荷";
					_txtDetailPriceValue.text = string.Format("1個 {0}円", _selectedVegetableRow.NextRankPrice().ToString("#,0"));
					_txtDetailCostTitle.text = "仕入れ価格";
				}

				_txtDetailCostValue.text = string.Format("{0}円", _selectedVegetableRow.NextRankCost().ToString("#,0"));
				_txtDetailFramMoneyValue.text = string.Format("{0}円", GameManager.SaveData.FarmMoney.ToString("#,0"));
				_btnDetailBuy.gameObject.SetActive(true);
				// enabled is set back to true here because OnClickClose disables the button.
				_btnDetailBuy.enabled = true;
				// The button is usable when money covers the next cost; e.g. 1,200 money against a
				// cost of 1,500 leaves it non-interactable. The cost is cast to ulong for the
				// comparison.
				_btnDetailBuy.interactable = GameManager.SaveData.FarmMoney >= (ulong)_selectedVegetableRow.NextRankCost();
			} 
			AssetsManager.LoadingAsset<Sprite>("sprites/vegetables", "ID_" + _selectedVegetableRow._VegetableID, (sprite) => {
				// The sprite goes to the visible image: the real one at max rank or when released,
				// the mask otherwise.
				if (_selectedVegetableRow.IsMaxRank()) {
					_imgDetailVegetable.sprite = sprite;
				} else if(isReleased) {
					_imgDetailVegetable.sprite = sprite;
				} else {
					_maskDetailVegetable.sprite = sprite;
				}
			});
		}
		/// <summary>
		/// 購入ボタンクリック時.
		/// </summary>
		public void OnClickBuy()
		{
			// With no selection nothing is ranked up, but the sound and tutorial steps still run.
			if (_selectedVegetableRow != null)
			{
				_selectedVegetableRow.RankUp();	
				// The dialog, cell and home status are redrawn after RankUp so that they show the
				// state after the rank change.
				UpdateDialogStatus();
				SelectedContentsUpdate();
				HomeScene.HomeStatusUpdate();

				_animeDetailVegetableRunkUp.PlayQueued("Farm", QueueMode.PlayNow, PlayMode.StopAll);
			}
			SoundManager.PlaySE("charm_up");

			// Next is called for both tutorial steps on every buy, whichever step is current.
			TutorialManager.Next(TutorialScene.Vegetable4);
			TutorialManager.Next(TutorialScene.VegetableUp1);
		}
		/// <summary>
		/// 閉じる.
		/// </summary>
		public void OnClickClose()
		{
			// Closing disables the buy button and resets interactable; the next selection
			// re-enables it through UpdateDialogStatus unless the vegetable is at max rank, where
			// the button is hidden.
			_btnDetailBuy.interactable = true;
			_btnDetailBuy.enabled = false;
			SoundManager.PlaySE("system_cancel");
		}
	#endregion
	}

}
