/*
 * Loop runs the action count times; zero or negative counts run nothing.
 */
using UnityEngine;
using System;

namespace JALRERA.Utility
{
	public static class Logic {

		public static void Loop(int count , Action act){
			for (int i = 0; i < count; i ++) {
				act();
			}
		}

	}

}
