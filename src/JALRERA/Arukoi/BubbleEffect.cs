/*
 * Drives a clickable bubble: Start spawns it high above at a random x, grows it and drifts it in
 * over five seconds and removes it after six, while OnClickBubble runs the Selected callback,
 * stops the tweens, hides and disables the bubble, plays the particles and removes it a second
 * later.
 */
using UnityEngine;
using System.Linq;
using JALRERA.UI;
using System;

namespace JALRERA.Arukoi
{
	/// <summary>
	/// シャボンのエフェクトクラス.
	/// </summary>
	public class BubbleEffect : ContentChildren {
	
		/// <summary>
		/// パーティクルエフェクト.
		/// </summary>
		[SerializeField] private ParticleSystem _particleEffect;

		/// <summary>
		/// 選択されたイベント.
		/// </summary>
		private Action _selected;

		/// <summary>
		/// 選択されたイベント実行権.
		/// </summary>
		public Action Selected
		{
			get {
				return _selected;
			}
			set{
				_selected = value;
			}
		}

		/// <summary>
		/// シャボン球をクリックしたときのイベント.
		/// </summary>
		public void OnClickBubble()
		{
			if (_selected != null) {
				_selected();
			}

			// アニメーションあれば解除.
			GetComponents<iTween>().ToList().ForEach(itween => {
				Destroy(itween);
			});
			
			GetComponent<UnityEngine.UI.Image>().enabled = false;
			GetComponent<UnityEngine.UI.Button>().enabled = false;
			_particleEffect.Play();
			DestroyObject(gameObject, 1.0f);
		}

		// Start this instance.
		void Start()
		{
			// Random.Range with int arguments excludes the upper bound, so x falls between -500
			// and 499.
			transform.localPosition = new Vector2(UnityEngine.Random.Range(-500, 500), 2000);
			transform.localScale = Vector3.one * 0.1f;
			
			iTween.ScaleTo(gameObject, iTween.Hash(
				"x", 1,
				"y", 1,
				"z", 1,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutQuad,
				"time", 5
			));

			// MoveFrom starts the bubble at local (-90, 198) and moves it to the position set
			// above.
			iTween.MoveFrom(gameObject, iTween.Hash(
				"x", -90,
				"y", 198,
				"islocal", true,
				"easetype", iTween.EaseType.easeInQuad,
				"time", 5
			));
			
			DestroyObject(gameObject, 6.0f);
		}
	}
}
