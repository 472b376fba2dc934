/*
 * Extension helpers for Unity UI objects: changing a layer recursively, loading a texture from a
 * URL into a RawImage or an Image, turning a texture into a centred sprite, and destroying
 * children.
 */
using UnityEngine;
using System;

using UnityEngine.UI;

namespace JALRERA.Utility {
	public static class UGUIExtensions {
		/// <summary>
		/// Recurses through every descendant, not only the direct children.
		/// </summary>
		public static void ChangeLayer(this GameObject self , string layerName) {
			self.layer = LayerMask.NameToLayer(layerName);
			foreach (Transform child in self.transform) {
				child.gameObject.ChangeLayer(layerName);
			}
		}

		public static void LoadingTexture(this RawImage image ,string url , Action completion = null) {
			new WWWClient(image , url) {
				Timeout = 120 ,
				OnDone = www => {
					image.texture = www.texture;
					// completion runs only after the downloaded texture has been assigned.
					if (completion != null) { completion(); }
				}
			}.Request();
		}

		public static void LoadingTexture(this Image image ,string url , Action completion = null) {
			new WWWClient(image , url) {
				Timeout = 120 ,
				OnDone = www => {
					image.SetSpreite(www.texture);
					if (completion != null) { completion(); }
				}
			}.Request();
		}

		public static void SetSpreite(this Image image , UnityEngine.Object obj) {
			var tex = obj as Texture2D;
			// obj must be a Texture2D, because tex.width fails otherwise. The sprite covers the
			// whole texture, and pivot (0.5, 0.5) centres it.
			image.sprite = Sprite.Create(obj as Texture2D, new Rect(0f, 0f, tex.width , tex.height) , new Vector2 (0.5f, 0.5f));	
		}

		public static void RemoveChildrens(this RectTransform rt) {
			rt.transform.RemoveChildrens();
		}

		public static void RemoveChildrens(this Transform t) {
			// Destroy is deferred to the end of the frame, so the loop can keep iterating; the
			// children stay counted until then.
			foreach(Transform child in t){
				GameObject.DestroyObject(child.gameObject);
			}
		}
	}
}
