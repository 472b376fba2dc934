/*
 * A clickable soil plot that holds and harvests one vegetable. Assigning VagetableID creates a
 * Vegetable under the plot 25 units up and records the plot's ID with that vegetable in the save
 * data. The prefab is loaded once and cached in a static field shared by all plots. When the
 * pointer leaves the plot, the vegetable's collect animation plays. Once it finishes, the plot
 * clears its ID, removes the save entry, destroys the vegetable and calls GetVegetable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using JALRERA.Manager;

namespace JALRERA.Arukoi
{
	[RequireComponent(typeof(Button))]
    public class Soil : MonoBehaviour, IPointerExitHandler
	{
		[SerializeField]
		private int _ID = 1;
		[SerializeField]
		private int _limitLevel = 1;
		[SerializeField]
		private string _vegetableID;
		private static GameObject _vegetablePrefab = null;
		private Button _btnSoil;
		private Image _imgSoil;
		private Vegetable _vegetable;
		private Action _getVegetable;

		public Action GetVegetable
		{
			get{ return _getVegetable; }
			set{ _getVegetable = value; }
		}

		public int ID
		{
			get{ return _ID; }
		}

		public bool IsEnable
		{
			// For example, a limit of 3 with a saved FarmLevel of 2 gives false, and
			// CheckCurrentLevel then hides the button and image.
			get{ return (_limitLevel <= GameManager.SaveData.FarmLevel); }
		}
			
		public string VagetableID
		{
			get{ return _vegetableID; }
			set
			{
				_vegetableID = value;

				// Setting null only clears the stored ID; it neither destroys an existing
				// vegetable nor removes the save entry.
				if (_vegetableID != null)
				{
					if (_vegetablePrefab == null)
					{
						AssetsManager.LoadingAsset("prefabs", "Vegetable",
							(GameObject prefab) =>
							{
								_vegetablePrefab = prefab;
								_vegetable = Instantiate<GameObject>(_vegetablePrefab).GetComponent<Vegetable>();
								_vegetable.SetParent(transform);
								_vegetable.SetVegetableID(_vegetableID);
								_vegetable.transform.localPosition = (Vector2.up * 25.0f);
							}
						);
					}
					else
					{
						_vegetable = Instantiate<GameObject>(_vegetablePrefab).GetComponent<Vegetable>();
						_vegetable.SetParent(transform);
						_vegetable.SetVegetableID(_vegetableID);
						_vegetable.transform.localPosition = (Vector2.up * 25.0f);
					}

					GameManager.SaveData.AddSoilVegetable(ID, _vegetableID);
				}
			}
		}

		private void Awake()
		{
			_btnSoil = GetComponent<Button>();
			_imgSoil = GetComponent<Image>();
		}

		public void CheckCurrentLevel()
		{
			_btnSoil.enabled = IsEnable;
			_imgSoil.enabled = IsEnable;
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			// Dragging off the plot harvests, but only while a vegetable ID is set and its
			// vegetable has been created.
			if (!string.IsNullOrEmpty(_vegetableID) && _vegetable != null)
			{
				SoundManager.PlaySE("swing");

				_vegetable.PlayAnimation(() =>
					{
						_vegetableID = null;

						_vegetable.SetParent(null);
						GameManager.SaveData.RemoveSoilVegetable(ID);
						GameObject.DestroyObject(_vegetable.gameObject);
						
						if (_getVegetable != null)
						{
							_getVegetable();
						}
					}
				);
			}
		}
	}
}
