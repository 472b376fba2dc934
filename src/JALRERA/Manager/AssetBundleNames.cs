/*
 * String constants that name asset groups: one name each for prefabs and spine, and path-like
 * names with a slash for the sound and sprite groups.
 */
using UnityEngine;

namespace JALRERA.Manager {
	public class AssetBundleNames {

		public const string Prefab = "prefabs";
		public const string Spine = "spine";

		//sound
		public const string Sound_BGM = "sounds/bgm";
		public const string Sound_SE = "sounds/se";
		public const string Sound_LoopSE = "sounds/loopse";
		
		/// <summary>
		/// Each value is a complete group name, so callers pass it as it stands rather than joining
		/// it to a "sprites" prefix.
		/// </summary>
		public const string Sprite_CharmUps = "sprites/charmups";
		public const string Sprite_Farms = "sprites/farms";
		public const string Sprite_SupportItems = "sprites/supportitems";
		public const string Sprite_Vegetables = "sprites/vegetables";
	}
}
