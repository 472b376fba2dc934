/*
 * List cell for one entry of the saved scenario roots. Setting Item labels it with that entry's
 * position in SaveData.ScenarioRoots and enables the button only when the entry holds data. A
 * click stores the entry as the selected root, plays a sound, and switches from the Memory scene
 * to the Story scene.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using JALRERA.Arukoi;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VR.WSA;
using Object = System.Object;

namespace JALRERA.Arukoi
{
	/// <summary>
	/// 各周リストセクション 
	/// </summary>
	public class MemoryItemCell : ContentChildren
	{
	#region refs
		#region Objects
		//========================================
		//Objects
		/// <summary>
		///  周数テキスト.
		/// </summary>
		[SerializeField] private Text _txtMemoryNo;
		/// <summary>
		///  周回ボタン.
		/// </summary>
		[SerializeField] private Button _btnMemory;
		#endregion
		#region Values
		//========================================
		//Values
		/// <summary>
		/// 各周データ.
		/// </summary>
		Dictionary<string, int> _item;
	#endregion

	#endregion

	#region Properties
	public Dictionary<string, int> Item
	{
		get { return _item; }
		set {
			this._item = value;
			// The label is the list index plus one; e.g. index 0 shows 1周目.
			_txtMemoryNo.text = string.Format("{0}周目", GameManager.SaveData.ScenarioRoots.IndexOf(_item) + 1);
			_btnMemory.interactable = _item.Count > 0;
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
		// StoryItemCell reads GameManager.SelectScenarioRoot to unlock its entries, so it must be
		// set before the Story scene loads.
		GameManager.SelectScenarioRoot = _item;
		SoundManager.PlaySE("system_ok");
		UIManager.AddUnloadSceneStock(SceneName.Memory);
		UIManager.LoadScene(SceneName.Story, true, 0.0f, false, () => {
		});
	}
		#endregion
		#endregion
	}

}
