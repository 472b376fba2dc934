/*
 * List cell for one scenario row. The Item setter shows the title and, for every code except
 * Prologue1, unlocks play only when the selected scenario root has a key equal to the row's charm
 * level. A click asks for confirmation in a yes/no dialog and loads the scenario only on Yes.
 */
using JALRERA.Arukoi;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
	public class StoryItemCell : ContentChildren
	{
	#region refs
		#region Objects
		//========================================
		//Objects
		/// <summary>
		/// 周数テキスト.
		/// </summary>
		[SerializeField] private Text _txtStoryNo;
		/// <summary>
		/// 遊ぶボタン.
		/// </summary>
		[SerializeField] private Button _btnStory;
		/// <summary>
		/// 必要魅力レベルテキスト.
		/// </summary>
		[SerializeField] private Text _txtNeedCharmLevel;
		#endregion
		#region Values
		//========================================
		//Values
		/// <summary>
		/// シナリオデータ.
		/// </summary>
		private Google2u.ScenariosRow _item;
		#endregion
	#endregion

	#region Properties
	/// <summary>
	/// シナリオデータ.
	/// </summary>
	/// <value>The item.</value>
	public Google2u.ScenariosRow Item
	{
		get
		{
			return _item;
		}

		set {
			this._item = value;
			_txtStoryNo.text = _item._Title;

			if (_item._Code != "Prologue1")
			{
				// Keys are the charm level as plain digits, so level 5 looks up "5" in the root
				// that MemoryItemCell stored before this scene loaded.
				_btnStory.interactable = GameManager.SelectScenarioRoot.ContainsKey(_item._CharmLevel.ToString("D"));
				_txtNeedCharmLevel.text = string.Format("必要魅力レベル{0}", _item._CharmLevel);
			}
			else
			{
				// Prologue1 is always playable and shows no charm requirement.
				_btnStory.interactable = true;
				_txtNeedCharmLevel.text = string.Empty;
			}
		}
	}
	#endregion

	#region Methods
	#region Cell Events
	/// <summary>
	/// セルクリック時.
	/// </summary>	
	public void OnClick()
	{
		SoundManager.PlaySE("system_ok");
		string message = string.Format("{0}を再生しますか？", _item._Title);
		UI.DefaultDialog dialog = UI.DefaultDialog.Create(UI.DialogStyle.YesNo, message);
		// Nothing is loaded unless Yes is pressed; the row is passed with false as the second
		// argument.
		dialog.SetButtonYes(string.Empty, () => {
			GameManager.LoadScenarioScene(_item, false);
		});
		dialog.Show();
	}
		#endregion
		#endregion
	}

}
