/*
 * Loads Unity assets by a group name and a file path. When an AssetBundleManager instance exists,
 * it reads from the loaded bundle of that name; otherwise it reads from Resources under
 * "groupName/filePath". The blocking methods return the asset or list directly. They return null
 * when the bundle isn't loaded yet or reported an error. The callback overloads start coroutines
 * on the singleton instance. These poll each frame until the bundle is loaded or an error comes
 * back, then load asynchronously and pass the result on. On a bundle error the callback is never
 * called.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace JALRERA.Manager {

	/// <summary>
	/// The callback overloads run their coroutines on this component's singleton instance, so that
	/// instance must exist in the scene first.
	/// </summary>
	public class AssetsManager : SingletonMonoBehaviour<AssetsManager> {

		public static T LoadingAsset<T>(string assetBundleName  , string filePath) where T : UnityEngine.Object {

			if (AssetBundles.AssetBundleManager.Instance != null) {
				string error = string.Empty;

				// A bundle is used only when it is non-null and the out error is empty; either
				// failing falls through to the null return.
				AssetBundles.LoadedAssetBundle asset = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleName , out error);
				if (asset != null && string.IsNullOrEmpty (error)) {
					
					return asset.m_AssetBundle.LoadAsset<T> (filePath);
						
				}

			} else {
				// In the fallback the group name acts as a Resources folder: ("sounds/se",
				// "system_ok") loads the Resources path "sounds/se/system_ok".
				return Resources.Load<T>(assetBundleName + "/" + filePath);
			}

			// Reached only when a bundle manager exists but the bundle is missing or reported an
			// error.
			return null;

		}

		public static List<T> LoadingAllAssets<T> (string assetBundleName) where T : UnityEngine.Object {

			if (AssetBundles.AssetBundleManager.Instance != null)
			{
				string error = string.Empty;

				AssetBundles.LoadedAssetBundle asset = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleName , out error);
				if (asset != null && string.IsNullOrEmpty (error)) {
					return asset.m_AssetBundle.LoadAllAssets<T> ().ToList ();
				}
			} else {
				// Returns every asset of type T directly under that Resources folder, as a new
				// list.
				return Resources.LoadAll<T>(assetBundleName).ToList();
			}
			
			return null;

		}

		//non blocking 
		public static void LoadingAsset<T>(string assetBundleName  , string filePath ,Action<T> loadingCompletion) where T : UnityEngine.Object {		
			// Returns at once; the result arrives later through loadingCompletion, on the main
			// thread via the coroutine.
			SingletonMonoBehaviour<AssetsManager>.Instance.StartCoroutine(SingletonMonoBehaviour<AssetsManager>.Instance._LoadingAsset<T>(assetBundleName , filePath, loadingCompletion));
		}

		IEnumerator _LoadingAsset<T> (string assetBundleName  , string filePath , Action<T> loadingCompletion) where T : UnityEngine.Object {

			if (AssetBundles.AssetBundleManager.Instance != null) {
				string error = string.Empty;

				AssetBundles.LoadedAssetBundle asset = null;

				// Polls once per frame until the bundle shows up or an error is set; if neither
				// ever happens, this loop keeps waiting.
				while (asset == null && string.IsNullOrEmpty (error)) {
					asset = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleName , out error);
					yield return null;
				}

				if (asset != null && string.IsNullOrEmpty (error)) {
					AssetBundleRequest productRequest = asset.m_AssetBundle.LoadAssetAsync<T> (filePath);

					while (!productRequest.isDone) {
						yield return null;
					}

					// "as T" gives null when the loaded asset isn't a T or wasn't found, so the
					// callback can receive null.
					loadingCompletion(productRequest.asset as T);

				}
			} else {
				ResourceRequest request = Resources.LoadAsync<T>(assetBundleName + "/" + filePath);

				while (!request.isDone) {
					yield return null;
				}

				// Same null rule as the bundle branch: a missing path or wrong type reaches the
				// callback as null.
				loadingCompletion(request.asset as T);
			}
			
			yield return null;
		}


		public static void LoadingAllAssets<T> (string assetBundleName , Action<List<T>> loadingCompletion) where T : UnityEngine.Object {		
			SingletonMonoBehaviour<AssetsManager>.Instance.StartCoroutine(SingletonMonoBehaviour<AssetsManager>.Instance._LoadingAllAssets<T>(assetBundleName , loadingCompletion));
		}

		IEnumerator _LoadingAllAssets<T> (string assetBundleName , Action<List<T>> loadingCompletion) where T : UnityEngine.Object {

			if (AssetBundles.AssetBundleManager.Instance != null) {
				string error = string.Empty;

				AssetBundles.LoadedAssetBundle asset = null;

				while (asset == null && string.IsNullOrEmpty (error)) {
					asset = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleName , out error);
					yield return null;
				}

				if (asset != null && string.IsNullOrEmpty (error)) {

					AssetBundleRequest productRequest = asset.m_AssetBundle.LoadAllAssetsAsync<T> ();

				
					while (!productRequest.isDone) {
						yield return null;
					}

					// OfType drops any loaded object that isn't a T before the list is built.
					loadingCompletion(productRequest.allAssets.OfType<T>().ToList());
					
				}
			} else {
				// There is no yield before this call, so on this path the callback runs inside the
				// StartCoroutine call, before LoadingAllAssets returns.
				loadingCompletion(Resources.LoadAll<T>(assetBundleName).ToList());
			}
		}

	}

}
