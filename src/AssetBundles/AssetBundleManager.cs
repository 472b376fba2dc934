using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// Reads the manifest from the streaming assets, downloads the bundles it lists from the CDN
	/// through Unity's cache, and keeps them loaded by name. The boot scene holds the one
	/// instance; its Update drives the operations in progress.
	/// </summary>
	public class AssetBundleManager : MonoBehaviour
	{
		string m_BaseManifestURL = "";
		string m_BaseDownloadingURL = "";
		AssetBundleManifest m_AssetBundleManifest = null;
		Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
		Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
		List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation>();

		public static AssetBundleManager Instance { get; private set; }

		public static AssetBundleManifest AssetBundleManifestObject
		{
			get { return Instance.m_AssetBundleManifest; }
			set { Instance.m_AssetBundleManifest = value; }
		}

		void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// The manifest is read from this folder under the streaming assets, e.g. "/AssetBundles2/Android/".
		/// </summary>
		public static void SetSourceAssetBundleDirectory(string relativePath)
		{
			Instance.m_BaseManifestURL = "file://" + Application.streamingAssetsPath + relativePath;
		}

		/// <summary>
		/// The bundles are downloaded from the platform's folder under this URL.
		/// </summary>
		public static void SetSourceAssetBundleURL(string url)
		{
			Instance.m_BaseDownloadingURL = url + Utility.GetPlatformName() + "/";
		}

		/// <summary>
		/// Loads the manifest bundle named after the platform. Returns null when the manifest is
		/// already loaded (the repair runs this again).
		/// </summary>
		public static AssetBundleLoadManifestOperation Initialize()
		{
			if (AssetBundleManifestObject != null)
				return null;

			string manifestAssetBundleName = Utility.GetPlatformName();
			Instance.StartCoroutine(Instance.Downloading(manifestAssetBundleName, new WWW(Instance.m_BaseManifestURL + manifestAssetBundleName)));

			var operation = new AssetBundleLoadManifestOperation(manifestAssetBundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
			Instance.m_InProgressOperations.Add(operation);
			return operation;
		}

		/// <summary>
		/// Downloads, one after another, every bundle the manifest lists, reporting the share done
		/// from 0 to 1. fail is called at the first bundle that can't be had (or without a
		/// manifest); bundles already loaded are kept, so a retry goes on from there.
		/// </summary>
		public static void LoadingManifestAssetBundles(Action<float> progress, Action done, Action fail)
		{
			Instance.StartCoroutine(Instance._LoadingManifestAssetBundles(progress, done, fail));
		}

		IEnumerator _LoadingManifestAssetBundles(Action<float> progress, Action done, Action fail)
		{
			if (m_AssetBundleManifest == null)
			{
				Debug.LogError("AssetBundleManifest is not loaded");
				fail();
				yield break;
			}

			string[] bundleNames = m_AssetBundleManifest.GetAllAssetBundles();
			for (int i = 0; i < bundleNames.Length; i++)
			{
				string assetBundleName = bundleNames[i];
				if (!m_LoadedAssetBundles.ContainsKey(assetBundleName))
				{
					WWW download = WWW.LoadFromCacheOrDownload(m_BaseDownloadingURL + assetBundleName, m_AssetBundleManifest.GetAssetBundleHash(assetBundleName));
					yield return StartCoroutine(Downloading(assetBundleName, download));

					if (m_DownloadingErrors.ContainsKey(assetBundleName))
					{
						fail();
						yield break;
					}
				}

				progress((float)(i + 1) / bundleNames.Length);
			}

			done();
		}

		IEnumerator Downloading(string assetBundleName, WWW download)
		{
			m_DownloadingErrors.Remove(assetBundleName);
			yield return download;

			if (!string.IsNullOrEmpty(download.error))
			{
				m_DownloadingErrors[assetBundleName] = string.Format("Failed downloading bundle {0} from {1}: {2}", assetBundleName, download.url, download.error);
				Debug.LogError(m_DownloadingErrors[assetBundleName]);
			}
			else
				m_LoadedAssetBundles[assetBundleName] = new LoadedAssetBundle(download.assetBundle);

			download.Dispose();
		}

		/// <summary>
		/// Null while the bundle is not loaded; error is set when its download failed.
		/// </summary>
		public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
		{
			if (Instance.m_DownloadingErrors.TryGetValue(assetBundleName, out error))
				return null;

			LoadedAssetBundle bundle = null;
			Instance.m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
			return bundle;
		}

		void Update()
		{
			// An operation leaves the list when its Update returns false, or when it has failed.
			for (int i = 0; i < m_InProgressOperations.Count;)
			{
				AssetBundleLoadOperation operation = m_InProgressOperations[i];
				if (operation.Update() && !operation.IsDone())
					i++;
				else
					m_InProgressOperations.RemoveAt(i);
			}
		}
	}
}
