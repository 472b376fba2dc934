/*
 * Drives one choice button: Init shows the choice text and forwards clicks to a callback, while
 * the OnInit methods restyle an entry chosen or not chosen at startup, and the chosen one clicks
 * itself after an animation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Utage
{
	[AddComponentMenu("Utage/ADV/UiSelection")]
	public class AdvUguiSelection : MonoBehaviour
	{
		public Text text;

		public Image imgCheck;

		public AdvSelection Data { get { return data; } }

		//生成時にデータから初期化
		public void Init( AdvSelection data, System.Action<AdvUguiSelection> ButtonClickedEvent )
		{
			this.data = data;
			text.text = data.Text;
			// Init must run before either OnInit method, since they use this button.
			button = GetComponent<UnityEngine.UI.Button>();
			button.onClick.AddListener(() => { ButtonClickedEvent.Invoke(this); });
			imgCheck.color = Color.clear;
		}


		//起動直後に選択肢が選ばれてた時用
		public void OnInitSelected( Color color )
		{
			text.color = color;
			button.enabled = false;

			CoroutineCommon.CallWaitForSeconds(1.0f, () =>
			{
				CoroutineCommon.CallWaitForOneFrame(() =>
				{
					// Unity's null check skips the scale if the object was destroyed during the
					// wait.
					if (this != null)
					{
						iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1.25f, "time", 0.25f, "easetype", iTween.EaseType.easeInBack));
					}
				});
				// Fires once the 0.25-second scale ends, re-enabling the button so the invoked
				// click reaches the callback.
				CoroutineCommon.CallWaitForSeconds(0.25f, () =>
				{
					if (button != null)
					{
						button.enabled = true;
						button.onClick.Invoke();
					}
				});
			});
		}
	

		//起動直後に選択肢が選ばれてた時用
		public void OnInitNonSelected(Color color)
		{
			text.color = color;
			button.interactable = false;
		}

		public void SetCheckBoxColor(Color color)
		{
			imgCheck.color = color;
		}
		AdvSelection data;
		UnityEngine.UI.Button button;

		
	}
}
