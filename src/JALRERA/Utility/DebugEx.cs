/*
 * EditorCode accepts an action, and its empty body never invokes it.
 */
using UnityEngine;
using System;

namespace JALRERA.Utility {
	public static class DebugEx {

		public static void EditorCode(Action code) {

		}

	}

}
