/*
 * String constants naming sound clips, grouped as BGM, one-shot SE and loop SE, the same three
 * kinds that AssetBundleNames names sound groups for.
 */
using UnityEngine;

namespace JALRERA.Manager {
	public class SoundCode {

		//BGM
		public const string BGM_Home = "home";
		/// <summary>
		/// From here on the constants are one-shot sound effects rather than background music.
		/// </summary>
		public const string SE_System_OK = "system_ok";
		public const string SE_System_Cancel = "system_cancel";
		public const string SE_Text_Key_Type = "text_key_type";
		public const string SE_Farm_In = "farm_in";
		public const string SE_Cach_Register = "cash_register";
		public const string SE_Truck_Horn = "truck_horn";
		public const string SE_Charm_Up = "charm_up";
		public const string SE_Shine = "shine";
		public const string SE_Swing = "swing";
		public const string SE_Transitions = "transitions";
		public const string SE_Bubble_Crash = "bubble_crash";
		public const string SE_Watering_Can = "watering_can";
		//LoopSE
		public const string LoopSE_Rain = "rain";
	}
}
