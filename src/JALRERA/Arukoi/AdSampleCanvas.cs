/*
 * Outside the editor, hides every Text under this object at Awake by deactivating its GameObject,
 * leaving other children untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Manager;
using System.Linq;
using JALRERA.Arukoi;

namespace JALRERA.Arukoi
{
	/// <summary>
	/// 広告サンプルキャンバス 
	/// </summary>
	public class AdSampleCanvas : MonoBehaviour
	{


		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
		{
			// エディタではなかったら非表示にする
			if (!Application.isEditor)
			{
				base.GetComponentsInChildren<Text>().ToList().ForEach((txt) =>
				{
					txt.gameObject.SetActive(false);
				});
			}
		}
	}
}
