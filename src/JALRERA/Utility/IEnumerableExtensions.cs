/*
 * Return the first element whose selector value equals the sequence minimum or maximum. Ties go to
 * the earliest element, and an empty sequence throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace JALRERA.Utility {

	public static class IEnumerableExtensions {
		public static TSource FindMin<TSource, TResult>(this IEnumerable<TSource> self, Func<TSource, TResult> selector) {
			return self.First(c => selector(c).Equals(self.Min(selector)));
		}
		public static TSource FindMax<TSource, TResult>(this IEnumerable<TSource> self, Func<TSource, TResult> selector) {
			return self.First(c => selector(c).Equals(self.Max(selector)));
		}
	}

}
