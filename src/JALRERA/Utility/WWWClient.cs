using UnityEngine;
using System;
using System.Collections;

namespace JALRERA.Utility {
	/// <summary>
	/// Runs one request as a coroutine on its owner: OnDone gets a finished request, OnFail one that
	/// ended with an error, and OnDisposed is called instead when Timeout seconds (game time) pass first.
	/// </summary>
	public class WWWClient {

		private MonoBehaviour _owner;
		private string _url;

		public int Timeout { get; set; }

		public Action<WWW> OnDone { get; set; }

		public Action<WWW> OnFail { get; set; }

		public Action OnDisposed { get; set; }

		public WWWClient(MonoBehaviour owner, string url) {
			_owner = owner;
			_url = url;
		}

		public void Request() {
			_owner.StartCoroutine(_Request());
		}

		IEnumerator _Request() {
			using (var www = new WWW(_url)) {
				float limit = Time.time + Timeout;

				while (!www.isDone) {
					if (Time.time >= limit) {
						if (OnDisposed != null) { OnDisposed(); }
						yield break;
					}
					yield return null;
				}

				if (string.IsNullOrEmpty(www.error)) {
					if (OnDone != null) { OnDone(www); }
				} else {
					if (OnFail != null) { OnFail(www); }
				}
			}
		}
	}
}
