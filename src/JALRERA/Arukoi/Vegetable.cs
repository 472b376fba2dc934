/*
 * A UI child that shows one vegetable sprite and plays its collect effect. Awake finds the scene
 * object named VegetableTarget and keeps it in a static field shared by all instances.
 * PlayAnimation reparents the vegetable under the target's parent and tweens it to the target's
 * local position in half a second. iTween then calls OnCompletion, which runs the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Manager;
using JALRERA.UI.Extentions;

namespace JALRERA.Arukoi
{
	public class Vegetable : JALRERA.UI.ContentChildren
    {
		private static Transform _target;
		[SerializeField]
		private Image _imgVegetable;
		[SerializeField]
		private Animator _animator;
		private System.Action _completion;

		private void Awake()
		{
			rectTransform = GetComponent<RectTransform>();

			if (_target == null)
			{
				_target = GameObject.Find("VegetableTarget").transform;
			}
		}

		/* セットメソッド */
		public void SetVegetableID(string vegetableID)
		{
			// The sprite is loaded from sprites/vegetables by ID and applied when the load calls
			// back, if the image is still assigned.
			AssetsManager.LoadingAsset("sprites/vegetables", vegetableID, (UnityEngine.Sprite sprite) =>
				{
					if (_imgVegetable != null)
					{
						_imgVegetable.sprite = sprite;
					}
				}
			);
		}

		/* 汎用メソッド */
		/// <summary>
		/// 野菜取得の演出を再生する
		/// </summary>
		/// <param name="completion">演出終了時のイベントメソッド</param>
		public void PlayAnimation(System.Action completion)
		{
			_animator.SetBool("isGet", true);

			_completion = completion;
			transform.SetParent(_target.parent);

			iTween.MoveTo(gameObject,
                iTween.Hash("position", _target.localPosition, "islocal", true,
                    "easeType", iTween.EaseType.easeInQuint, "time", 0.5f, 
                    "oncomplete", "OnCompletion", "oncompletetarget", gameObject)
            );
		}

		/// <summary>
		/// 演出終了時のイベントメソッド
		/// </summary>
		private void OnCompletion()
		{
			if (_completion != null)
			{
				_completion();
			}
		}
	}
}
