using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRERA.Utility {
	public static class ListExtensions {

		/// <summary>
		/// Listからランダムに要素を取り出します
		/// </summary>
		/// <returns>The get.</returns>
		/// <param name="list">List.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static T RandomGet<T>(this List<T> list) {
			// Orders by fresh Guids and takes the first; an empty list throws
			// ArgumentOutOfRangeException.
			return list.OrderBy(index => Guid.NewGuid()).ToList()[0];
		}

	}
}
