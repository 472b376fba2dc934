/*
 * Shows one day of a login bonus. Assigning Data fills the day label and shows either a
 * support-item image, with its sprite loaded through a callback, or a diamond image. It also sets
 * the bonus label and shows "Get" if the bonus was already received. PlayGetAnimation acts only on
 * the current day: it tweens the "Get" label in and calls the caller's callback when the tween
 * completes.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using JALRERA.Manager;

namespace JALRERA.UI
{
	public class LoginBonusRow : MonoBehaviour
	{

		public LoginBonusData Data {
			get { return data;}

			set {
				data = value;

				txtDay.text = string.Format ("{0} 日目", data.Day);
					
				switch (data.Type) {
				case LoginBonusType.Rain:
				case LoginBonusType.VegetableRateUp2:
				case LoginBonusType.VegetableRateUp5:
					
					imgSupportItem.gameObject.SetActive (true);
					imgDiamond.gameObject.SetActive (false);

					// The row key is "ID_" plus the enum's integer value.
					var row = SupportItems.Instance.GetRow (string.Concat ("ID_", (int)data.Type));

					AssetsManager.LoadingAsset<Sprite> ("sprites/supportitems", row._ImageID, 
						(sprite) => {
							imgSupportItem.sprite = sprite;
						}
					);

					txtBonusType.text = row._Name.Replace ("野菜の", string.Empty) + "\n×1";
					break;

				case LoginBonusType.Diamond:

					imgSupportItem.gameObject.SetActive (false);
					imgDiamond.gameObject.SetActive (true);

					txtBonusType.text = "ダイヤ\n×1";
					break;

				// Other types hide both images and leave txtBonusType unchanged.
				default:

					imgSupportItem.gameObject.SetActive (false);
					imgDiamond.gameObject.SetActive (false);
					break;
				}

				txtGet.text = "Get";
				txtGet.gameObject.SetActive (Data.IsGet);
			}
		
		}

		/// <summary>
		/// The text day.
		/// </summary>
		[SerializeField]
		Text txtDay;

		/// <summary>
		/// The image support item.
		/// </summary>
		[SerializeField]
		Image imgSupportItem;

		/// <summary>
		/// The image diamond.
		/// </summary>
		[SerializeField]
		Image imgDiamond;

		/// <summary>
		///  The text type.
		/// </summary>
		[SerializeField]
		Text txtBonusType;

		/// <summary>
		/// The text get.
		/// </summary>
		[SerializeField]
		Text txtGet;

		public void PlayGetAnimation(System.Action onComplete)
		{
			// Rows that are not current do nothing and never call onComplete.
			if (Data.IsCurrent) {
				OnComplete = onComplete;
				txtGet.gameObject.SetActive (true);
				txtGet.transform.localScale = Vector3.zero;

				// iTween calls OnStartAnimation and OnCompleteAnimation by name on this
				// gameObject, so renaming them breaks these callbacks.
				iTween.ScaleTo (txtGet.gameObject, iTween.Hash (
					"scale", Vector3.one,
					"islocal", true,
					"delay", 1f,
					"time", 1f,
					"onstart", "OnStartAnimation",
					"onstarttarget", gameObject,
					"oncomplete", "OnCompleteAnimation",
					"oncompletetarget", gameObject,
					"easeType", iTween.EaseType.easeOutElastic)
				);	
			}
		}

		void OnStartAnimation()
		{
			// Runs when the tween starts, after its one-second delay.
			txtGet.transform.localScale = Vector3.one * 3f;
		}

		void OnCompleteAnimation()
		{
			txtGet.transform.localScale = Vector3.one;

			if (OnComplete != null)
				OnComplete ();
		}

		LoginBonusData data;

		/// <summary>
		/// Set by the latest PlayGetAnimation call; a later call replaces it.
		/// </summary>
		System.Action OnComplete;

	}
}
