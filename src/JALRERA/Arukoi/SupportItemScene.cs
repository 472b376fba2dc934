/*
 * Support item screen. On Start it rebuilds the list with one SupportItemCell per row whose _UseOn
 * is set, and wires each cell's click to UseSupportItem. For an owned item, using it asks for
 * confirmation and refuses an item already in use. On success it refreshes the home status and
 * unloads this scene. For an item not owned, it offers to open the shop on its support item list.
 * During the SupportItem2 tutorial step, the item with ID 1 is highlighted, and using an item
 * skips the count check and the confirmation.
 */
using JALRERA;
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
	/// サポートアイテムシーン.
	/// </summary>
	public class SupportItemScene : BaseScene
	{

	#region refs
		#region Objects
		//========================================
		//Objects
		/// <summary>
		/// リストのコンテンツ親.
		/// </summary>
		[SerializeField] private RectTransform _rectContentsParent;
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
		/// Contentses the update.
		/// </summary>
		private void ContentsUpdate()
		{
			// Existing cells are removed first so that rebuilding does not duplicate entries.
			_rectContentsParent.RemoveChildrens();
			AssetsManager.LoadingAsset<GameObject>("prefabs", "SupportItemCell", (prefab) => {
				// サポートアイテムのデータ取得.
				Google2u.SupportItems.Instance.Rows.FindAll((row) => { return row._UseOn; }).ForEach((row) => {
					SupportItemCell cell = Instantiate<GameObject>(prefab).GetComponent<SupportItemCell>();
					cell.SupportItem = row;
					cell.UseSupportItemEvent = UseSupportItem;
					cell.SetParent(_rectContentsParent);
				});
				// チュートリアル.
				CoroutineCommon.CallWaitForOneFrame(() => {
					// Highlights the use button of the cell whose SupportItemID is 1; this assumes
					// such a cell was listed.
					if (TutorialManager.CurrentScene == TutorialScene.SupportItem2) {
						UIManager.ResetPickupUI();
						UIManager.PickupUI(_rectContentsParent.GetComponentsInChildren<SupportItemCell>().ToList().Find((cell) => { return cell.SupportItem.SupportItemID() == 1; }).GetComponentInChildren<Button>().gameObject);
					}
				});
			});
		}
		/// <summary>
		/// Uses the support item.
		/// </summary>
		/// <param name="supportItem">Support item.</param>
		private void UseSupportItem(Google2u.SupportItemsRow supportItem)
		{
			// In the tutorial, Use is called in the message callback without the count check, the
			// dialog, or the in-use check of PlaySuppotItem.
			if (TutorialManager.CurrentScene == TutorialScene.SupportItem2) {
				UIManager.ResetPickupUI();
				UIManager.ShowMessageText("時間との勝負になる。急いで収穫するんじゃ！", () => {
					// 使用する.
					if (supportItem.Use()) {
						SystemManager.ShowHeaderAD(false);
						HomeScene.HomeStatusUpdate();
						UIManager.UnloadNowScene();
					}
				});
			} else {
				// Owned items go through a yes/no dialog showing name, description and the current
				// count before PlaySuppotItem runs.
				if (supportItem.Count() > 0) {
					// アイテム所持されている.
					string message = string.Format("「{0}」\n<size=42>{1}</size>\n<size=40>使用しますか？\n現在 {2}個 保有</size>", supportItem._Name, supportItem._Description, supportItem.Count().ToString("#,0"));
					// 使用確認する.
					UI.DefaultDialog dialog = UI.DefaultDialog.Create(UI.DialogStyle.YesNo, message);
					dialog.SetButtonYes(string.Empty, ()=> { 
						PlaySuppotItem(supportItem);
					});
					dialog.Show();
				}
				// まだ所持していない.
				else {
					string message = string.Format("「{0}」を持っていません。\n<size=40>お助けショップでアイテムを交換しよう！</size>", supportItem._Name);
					// 使用確認する.
					UI.DefaultDialog dialog = UI.DefaultDialog.Create(UI.DialogStyle.YesNo, message);
					dialog.SetButtonYes(string.Empty, () => {
						// ショップへ.
						UIManager.AddUnloadSceneStock(SceneName.SupportItem);
						// This scene is stocked for unload, and once the shop has loaded it is
						// switched to the support item list.
						UIManager.LoadScene(SceneName.Shop, true, 0.0f, false, () => {
							FindObjectOfType<ShopScene>().ChangeListType(ShopItemType.SupportItem);
						});
					});
					dialog.Show();
				}
			}
		}

		/// <summary>
		/// Plaies the suppot item.
		/// </summary>
		/// <param name="supportItem">Support item.</param>
		private void PlaySuppotItem(Google2u.SupportItemsRow supportItem)
		{
			// 同じアイテムが使用中か確認する(すでに使用中のアイテムは使用しない).
			if (GameManager.SaveData.UsingSupportItems.ContainsKey(supportItem.SupportItemID().ToString("D")))
			{
				// Returns before Use, so Use is not called on an item that is already running.
				DefaultDialog.Create(DialogStyle.OK, string.Format("「{0}」は使用中です。", supportItem._Name)).Show();
				return;
			}
			// 使用する.
			if (supportItem.Use())
			{
				SystemManager.ShowHeaderAD(false);
				// Unlike the tutorial path, this path also calls ShowAMoAdNatural(true) before
				// refreshing the home status.
				SystemManager.ShowAMoAdNatural(true);
				HomeScene.HomeStatusUpdate();
				UIManager.UnloadNowScene();
			}
		}
	#endregion
	}


}
