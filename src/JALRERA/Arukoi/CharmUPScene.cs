/*
 * Lets the player spend money on charm items and animates the charm-level gauge that results.
 * Start caches the current and next level rows, fills the gauge, and then builds one list cell per
 * charm item row. Picking a cell opens the detail dialog for that row. Buying runs a loop:
 * PurchaseCompletion either animates the remaining points and finishes, or animates up to the next
 * threshold, commits those points and plays the level-up effect, whose tween callback calls
 * PurchaseCompletion again. PurchaseFinised commits any leftover points, closes the dialog and,
 * after a level-up, loads a scenario.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.UI;
using JALRERA.Manager;
using JALRERA.Utility;
using Spine.Unity;

namespace JALRERA.Arukoi
{
	public class CharmUPScene : BaseScene
	{
		#region MEMBER_VARIABLES

		/// <summary>SerializeField</summary>
		[SerializeField] [Header("リスト")]
		private RectTransform _rectContentsParent;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtCharmLevelValue;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtNextCharmLevelValue;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Image _imgCharmMater;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtPersonalMoneyValue;

		/// <summary>SerializeField</summary>
		[SerializeField] [Header("詳細ダイアログ")]
		private TweenAnimeObject _detailDialog;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Image _imgDetailItem;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtDetailNameValue;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtDetailCharmValue;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtDetailPriceValue;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtDetailPersonalMoneyValue;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Button _btnDetailBuy;

		/// <summary>SerializeField</summary>
		[SerializeField] [Header("レベルアップ")]
		private GameObject _levelUpAnimationParent;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private Text _txtLevelUpMessage;
		/// <summary>SerializeField</summary>
		[SerializeField]
		private SkeletonAnimation _kiraAnimation;

		/// <summary>選択しているアイテム</summary>
		private Google2u.CharmItemsRow _selectedItemsRow;
		/// <summary>現在の魅力レベル</summary>
		private Google2u.CharmLevelsRow _currentLevel;
		/// <summary>次のレベルの魅力情報</summary>
		private Google2u.CharmLevelsRow _nextLevel;
		/// <summary>レベルアップを起こしたかのフラグ</summary>
		private bool _isLevelUped;

		#endregion

		#region UNITY_METHOD

		/// <summary>
		/// The level rows cached by CharmMaterUpdate are read later by PurchaseCompletion and
		/// AnimationMeter, so they are set up before the list and before any purchase can start.
		/// </summary>
		private void Start()
		{
			CharmMaterUpdate();

			ContentsUpdate();
		}

		#endregion

		#region PRIVATE_METHOD

		/// <summary>レベル表示を更新する</summary>
		private void CharmMaterUpdate()
		{
			// The next level is the row whose ID is the current ID plus one. When no such row
			// exists, _nextLevel is null, and every method here treats that as the maximum level.
			_currentLevel = Google2uExtends.CurrentCharmLevelsRow(Google2u.CharmLevels.Instance);
			_nextLevel = Google2u.CharmLevels.Instance.Rows
				.Find(row => row._CharmLevelID == _currentLevel._CharmLevelID + 1);

			if (_nextLevel != null)
			{
				// Progress is measured inside the current level. For example, with the level
				// starting at 100, the next at 300 and 250 saved, progress is 150 of 200, the text
				// shows 50 remaining and the fill is 0.75.
				var currentCharmPoint = GameManager.SaveData.CharmPoint - _currentLevel._CharmPoint;
				var nextCharmPoint = _nextLevel._CharmPoint - _currentLevel._CharmPoint;
				_txtNextCharmLevelValue.text = string.Format("次のレベルまで {0}", (nextCharmPoint - currentCharmPoint).ToString("#,0"));
				var per = (float)currentCharmPoint / (float)nextCharmPoint;
				_imgCharmMater.fillAmount = per;
			}
			else
			{
				// At the maximum level there is no span to measure, so the gauge is simply shown
				// full.
				_txtNextCharmLevelValue.text = "最大レベル到達！！";
				_imgCharmMater.fillAmount = 1f;
			}

			_txtCharmLevelValue.text = string.Format("魅力レベル {0}", _currentLevel._CharmLevelID.ToString("D"));
		}

		/// <summary>コンテンツを更新する</summary>
		private void ContentsUpdate()
		{
			_txtPersonalMoneyValue.text = string.Format("給料 {0}円", GameManager.SaveData.Money.ToString("#,0"));

			// Old cells are cleared first so that calling this again does not duplicate the list.
			_rectContentsParent.RemoveChildrens();

			// The prefab arrives through a callback, so the list stays empty until the load
			// finishes.
			AssetsManager.LoadingAsset<GameObject>("prefabs", "CharmItemCell", (GameObject prefab) =>
			{
				Google2u.CharmItems.Instance.Rows.ForEach(row =>
				{
					CharmItemCell cell = GameObject.Instantiate(prefab).GetComponent<CharmItemCell>();
					cell.CharmItem = row;
					cell.SetParent(_rectContentsParent);
					// Each cell calls back into SelectedCharmUPEvent with its own row when it is
					// tapped.
					cell.SelectedCharmUPEvent = SelectedCharmUPEvent;
				});

				// Waiting one frame lets the new cells appear in the hierarchy before they are
				// searched. During the CharmUp4 tutorial step, the cell for item ID 1 is
				// highlighted.
				CoroutineCommon.CallWaitForOneFrame(() =>
				{
					if (TutorialManager.CurrentScene == TutorialScene.CharmUp4)
					{
						UIManager.ResetPickupUI();
						UIManager.PickupUI(_rectContentsParent.GetComponentsInChildren<CharmItemCell>().ToList().Find(cell => cell.CharmItem._CharmItemID == 1).gameObject, false, true, false);
					}
				});
			});
		}

		/// <summary>選択しているアイテムの情報を更新する</summary>
		private void SelectedContentsUpdate()
		{
			// Refreshes the cell of the item whose ID is one above the selected item's ID. If no
			// cell matches, for example after the last item, nothing is refreshed.
			var cell = _rectContentsParent.GetComponentsInChildren<CharmItemCell>().ToList()
				.Find(item => item.CharmItem._CharmItemID == _selectedItemsRow._CharmItemID + 1);

			if (cell != null)
				cell.ContentsUpdate();
		}

		/// <summary>魅力を上げるアイテムを購入するUIを表示する</summary>
		private void SelectedCharmUPEvent(Google2u.CharmItemsRow row)
		{
			SoundManager.PlaySE("system_ok");

			_selectedItemsRow = row;
			// The tutorial highlight moves to the buy button only once the dialog's show animation
			// completes. The existing highlight is cleared right away, below.
			_detailDialog.Show(() =>
			{
				if (TutorialManager.CurrentScene == TutorialScene.CharmUp4)
					UIManager.PickupUI(_btnDetailBuy.gameObject, false, true, false);
			});

			if (TutorialManager.CurrentScene == TutorialScene.CharmUp4)
				UIManager.ResetPickupUI();

			DialogStatusUpdate();
		}

		/// <summary>買うUIの情報を更新する</summary>
		private void DialogStatusUpdate()
		{
			AssetsManager.LoadingAsset<Sprite>("sprites/charmups", "ID_" + _selectedItemsRow._CharmItemID, (Sprite sprite) =>
			{
				_imgDetailItem.sprite = sprite;
			});

			_txtDetailNameValue.text = string.Format("{0}", _selectedItemsRow._Name);
			_txtDetailCharmValue.text = string.Format("+ {0}", _selectedItemsRow._CharmPoint.ToString("#,0"));
			_txtDetailPriceValue.text = string.Format("{0}円", _selectedItemsRow._PersonalMoney.ToString("#,0"));
			_txtDetailPersonalMoneyValue.text = string.Format("{0}円", GameManager.SaveData.Money.ToString("#,0"));

			// Re-enables the button component, which OnClickBuy and OnClickClose switch off. It
			// can be clicked only when saved money, a ulong, covers the price.
			_btnDetailBuy.enabled = true;
			_btnDetailBuy.interactable = GameManager.SaveData.Money >= (ulong)_selectedItemsRow._PersonalMoney;
		}

		#endregion

		#region PUBLIC_METHOD

		/// <summary>買うボタンを押下時に、購入時の情報を更新する</summary>
		public void OnClickBuy()
		{
			// With no selection, the purchase is skipped, but the highlight, button lock and sound
			// below still run.
			if (_selectedItemsRow != null)
			{
				// Purchase runs before PurchaseCompletion reads the saved money and charm points.
				Google2uExtends.Purchase(_selectedItemsRow);
				PurchaseCompletion();
			}

			if (TutorialManager.CurrentScene == TutorialScene.CharmUp4)
				UIManager.ResetPickupUI();

			// The button is highlighted first and its component is switched off a frame later.
			// This blocks repeat taps until PurchaseFinised re-enables it on the path without a
			// level-up.
			UIManager.PickupUI(_btnDetailBuy.gameObject, false, false, true);
			CoroutineCommon.CallWaitForOneFrame(() =>
			{
				_btnDetailBuy.enabled = false;
			});

			SoundManager.PlaySE("system_ok");
		}

		/// <summary>戻るボタンを押下時に、買うUIを閉じる</summary>
		public void OnClickClose()
		{
			// Resets the money-based lock and switches the component off until DialogStatusUpdate
			// turns it back on for the next selection.
			_btnDetailBuy.interactable = true;
			_btnDetailBuy.enabled = false;

			SoundManager.PlaySE("system_cancel");
		}

		/// <summary>購入完了時に、魅力レベルゲージを更新する</summary>
		private void PurchaseCompletion()
		{
			_txtPersonalMoneyValue.text = string.Format("給料 {0}円", GameManager.SaveData.Money.ToString("#,0"));

			// At the maximum level no meter animation runs, and PurchaseFinised commits the points
			// directly.
			if (_nextLevel != null)
			{
				var currentCharmPoint = GameManager.SaveData.CharmPoint - _currentLevel._CharmPoint;
				var nextCharmPoint = _nextLevel._CharmPoint - _currentLevel._CharmPoint;

				// SurplusCharmPoint holds points not yet added to SaveData.CharmPoint. For
				// example, with progress 150, a span of 200 and a surplus of 80, 200 <= 230, so 50
				// points are committed to reach the next level and 30 stay in the surplus.
				if (nextCharmPoint <= currentCharmPoint + GameManager.SurplusCharmPoint)
				{
					int addCharmPoint = nextCharmPoint - currentCharmPoint;

					// After the committed points are added, CharmMaterUpdate moves the cached rows
					// to the new level. When the level-up animation ends, it calls
					// PurchaseCompletion again with the remaining surplus, so one purchase can
					// cross several levels.
					StartCoroutine(AnimationMeter(addCharmPoint, () =>
						{
							GameManager.SaveData.CharmPoint += addCharmPoint;
							GameManager.SurplusCharmPoint -= addCharmPoint;
							CharmMaterUpdate();
							PlayLevelUpAnimation();
						}));
				}
				else
				{
					// The surplus is not enough to level up, so the whole of it is animated and
					// PurchaseFinised adds it to the saved points.
					StartCoroutine(AnimationMeter(GameManager.SurplusCharmPoint, PurchaseFinised));
				}
			}
			else
			{
				PurchaseFinised();

			}
		}

		/// <summary>購入終了時の処理</summary>
		private void PurchaseFinised()
		{
			GameManager.SaveData.CharmPoint += GameManager.SurplusCharmPoint;		// 余剰魅力ポイントを追加して計算する（レベルUPした場合は余剰魅力ポイントが0なので、影響はでない）
			// The level is recomputed from the level table only after all points are committed.
			GameManager.SaveData.CharmLevel = Google2uExtends.CurrentCharmLevelsRow(Google2u.CharmLevels.Instance)._CharmLevelID;
			GameManager.SurplusCharmPoint = 0;

			// Both the following item's cell and the gauge are refreshed before the dialog closes,
			// so they show the new totals.
			SelectedContentsUpdate();
			CharmMaterUpdate();

			_detailDialog.Close(() =>
			{
				UIManager.ResetPickupUI();

				// _isLevelUped is set only by PlayLevelUpAnimation.
				if (_isLevelUped)
				{
					// Reports a level_up event with the new level to both the iOS and the Android
					// analytics plugins.
					AdBrixPluginIOS.RetentionWithParam("level_up", GameManager.SaveData.CharmLevel.ToString("D"));
					AdBrixPluginIOS.FirstTimeExperienceWithParam("level_up", GameManager.SaveData.CharmLevel.ToString("D"));
					IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("level_up", GameManager.SaveData.CharmLevel.ToString("D"));
					IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("level_up", GameManager.SaveData.CharmLevel.ToString("D"));
					
					// Levels 4, 5, 6 and 10 send an extra milestone event, carrying the number of
					// ScenarioRoots.
					switch (GameManager.SaveData.CharmLevel)
					{
						case 4:
							AdBrixPluginIOS.RetentionWithParam("level_4_complete", "rap:"+GameManager.SaveData.ScenarioRoots.Count.ToString("D"));
							IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("level_4_complete", "rap:"+GameManager.SaveData.ScenarioRoots.Count.ToString("D"));
							break;
						case 5:
							AdBrixPluginIOS.RetentionWithParam("level_5_complete", "rap:"+GameManager.SaveData.ScenarioRoots.Count.ToString("D"));
							IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("level_5_complete", "rap:"+GameManager.SaveData.ScenarioRoots.Count.ToString("D"));
							break;
						case 6:
							AdBrixPluginIOS.RetentionWithParam("level_6_complete", "rap:"+GameManager.SaveData.ScenarioRoots.Count.ToString("D"));
							IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("level_6_complete", "rap:"+GameManager.SaveData.ScenarioRoots.Count.ToString("D"));
							break;
						case 10:
							AdBrixPluginIOS.RetentionWithParam("level_10_complete", "rap:"+GameManager.SaveData.ScenarioRoots.Count.ToString("D"));
							IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("level_10_complete", "rap:"+GameManager.SaveData.ScenarioRoots.Count.ToString("D"));
							break;
						default:
							break;
					}
					
					// During the CharmUp4 tutorial step, a message is shown first and the scenario
					// loads when it is dismissed.
					if (TutorialManager.CurrentScene == TutorialScene.CharmUp4)
					{
						UIManager.ShowMessageText("ん、少しはまともになったんじゃないか？\n早速だが、城戸さんのところにこれを持って行ってくれ！",
							() =>
							{
								// FindLast picks the last row, in table order, whose required
								// charm level is within the player's level.
								GameManager.LoadScenarioScene(Google2u.Scenarios.Instance.Rows.FindLast(
									(Google2u.ScenariosRow row) =>
									{
										return row._CharmLevel <= GameManager.SaveData.CharmLevel;
									}), true);
							});
					}
					else
					{
						GameManager.LoadScenarioScene(Google2u.Scenarios.Instance.Rows.FindLast((Google2u.ScenariosRow row) =>
						{
							return row._CharmLevel <= GameManager.SaveData.CharmLevel;
						}), true);
					}
				}
				else
				{
					// Without a level-up, the buy button is re-enabled for another purchase and
					// the home status is refreshed.
					_btnDetailBuy.enabled = true;
					HomeScene.HomeStatusUpdate();
				}
			});
		}

		/// <summary>魅力レベルゲージアニメーション</summary>
		/// <param name="charmPoint">アニメーションをさせたい魅力ポイント値</param>
		/// <param name="onCompletion">メソッド終了時にパラメータで渡されたメソッドを実行する</param>
		private IEnumerator AnimationMeter(int charmPoint = 0, Action onCompletion = null)
		{
			// With 0 points the meter is left untouched, but the callback still runs after the end
			// of the frame.
			if (charmPoint != 0)
			{
				var currentCharmPoint = GameManager.SaveData.CharmPoint - _currentLevel._CharmPoint;			// レベル数値表示の現在のポイント
				var nextCharmPoint = _nextLevel._CharmPoint - _currentLevel._CharmPoint;						// レベル数値表示の終端（ゲージに影響する値は、引数で渡す値の上で計算する）

				// The saved points are not yet raised here, so the meter starts from the old
				// value. For example, progress 150, span 200 and 50 points: halfway through, the
				// text shows 25 and the fill is 0.875; at the end, the text shows 0.
				float finishPoint = currentCharmPoint + charmPoint;												// アニメーション終了で表示するためのポイント値
				float timeCount = 0;
				// timeCount adds up the frame times, so the loop runs for about one second
				// whatever the frame rate.
				while(timeCount < 1)
				{
					timeCount += Time.deltaTime;

					var updateCharmPoint = nextCharmPoint - currentCharmPoint - (charmPoint * timeCount);		// C.P / ゲージ を1秒かけて、パラメーターで渡した量を減らしていく
					if (updateCharmPoint < 0) updateCharmPoint = 0;
					_txtNextCharmLevelValue.text = string.Format("次のレベルまで {0}", updateCharmPoint.ToString("#,0"));

					var percent = (currentCharmPoint + (charmPoint * timeCount)) / nextCharmPoint;				// ゲージを1秒かけて、パラメーターで渡した量増やしていく
					_imgCharmMater.fillAmount = percent;

					yield return null;
				}
				// The last frame can push timeCount past 1, so the final text is taken from
				// finishPoint and clamped at 0.
				_txtNextCharmLevelValue.text = string.Format("次のレベルまで {0}", Math.Max(nextCharmPoint - finishPoint, 0).ToString("#,0"));
			}

			// Waiting until the end of the frame lets the final meter state render before
			// onCompletion changes the points or the level.
			yield return new WaitForEndOfFrame();

			if (onCompletion != null) onCompletion();
		}

		/// <summary>レベルアップのアニメーション</summary>
		private void PlayLevelUpAnimation()
		{
			SoundManager.PlaySE("charm_up");
			_levelUpAnimationParent.SetActive(true);
			_kiraAnimation.gameObject.SetActive(true);
			// Loops the "kira" animation on track 0 until FinishLevelUpAnimation hides it.
			_kiraAnimation.state.SetAnimation(0, "kira", true);
			_txtLevelUpMessage.gameObject.SetActive(true);
			_txtLevelUpMessage.transform.localScale = Vector3.zero;
			// The message grows from zero after a 1 second delay, over 2 seconds. When it
			// finishes, iTween calls FinishLevelUpAnimation by name on this game object, which
			// resumes the purchase loop.
			iTween.ScaleTo(_txtLevelUpMessage.gameObject, iTween.Hash("scale", Vector3.one, "delay", 1f, "time", 2f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "FinishLevelUpAnimation", "oncompletetarget", this.gameObject));
			_isLevelUped = true;
		}

		/// <summary>レベルアップのアニメーション終了時の処理</summary>
		private void FinishLevelUpAnimation()
		{
			_levelUpAnimationParent.SetActive(false);
			_kiraAnimation.gameObject.SetActive(false);

			// Re-enters the purchase loop with the level rows that CharmMaterUpdate refreshed in
			// the level-up callback.
			PurchaseCompletion();
		}

		#endregion
	}
}
