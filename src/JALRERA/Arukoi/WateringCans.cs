/*
 * Runs a watering meter on a WateringCans HomeMenu button. Each click adds one point and plays a
 * sound. Every fifth point spawns a bubble that adds five more points when selected. Reaching 100
 * resets the meter and raises WateringMeterMaxEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.Arukoi
{
	[RequireComponent(typeof(HomeMenu))]
	public class WateringCans : MonoBehaviour
	{
		[SerializeField]
		private Image _imgWaterMater;
		[SerializeField]
		private GameObject _bubbleEffectPrefab;
		public WateringMaterMaxDelegate WateringMeterMaxEvent;
		private float _materValue;
		private HomeMenu _homeMenu;

		private void Start()
		{
			_homeMenu = GetComponent<HomeMenu>();

			// On a menu of any other type, no click handler is set and the meter stays untouched.
			if (_homeMenu.menu != HomeMenu.Type.WateringCans)
			{
				return;
			}

			_homeMenu.OnClickMenu = (HomeMenu.Type menu) =>
			{
				OnClickWateringCans();
			};

			_materValue = 0;
			_imgWaterMater.fillAmount = _materValue;
		}

		private void AddMeaterValue(int value = 1)
		{
			_materValue += value;

			// For example, at 98 a bubble's 5 gives 103, which resets to 0 without carrying the
			// extra 3.
			if (_materValue >= 100)
			{
				_materValue = 0;
				WateringMeterMaxEvent();
			}

			_imgWaterMater.fillAmount = _materValue / 100.0f;
		}

		private void OnClickWateringCans()
		{
			AddMeaterValue();
			JALRERA.Manager.SoundManager.PlaySE("watering_can");

			if (_materValue % 5 == 0)
			{
				BubbleEffect bubbleEffect = Instantiate<GameObject>(_bubbleEffectPrefab).GetComponent<BubbleEffect>();
				bubbleEffect.SetParent(transform.parent);

				bubbleEffect.Selected = () =>
				{
					JALRERA.Manager.SoundManager.PlaySE("bubble_crash");
					AddMeaterValue(5);
					JALRERA.Manager.TutorialManager.Next(JALRERA.Manager.TutorialScene.Watering1);
				};
			}
		}
	}
}
