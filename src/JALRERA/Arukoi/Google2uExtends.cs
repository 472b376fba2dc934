namespace JALRERA.Arukoi
{
	using System;

	/// <summary>
	/// The game's rules on its tables, read against the save (GameManager.SaveData). Save keys
	/// are the "D" strings of the IDs.
	/// </summary>
	public static class Google2uExtends
	{
		#region 農場

		public static Google2u.FarmsRow CurrentFarmsRow(this Google2u.Farms farms)
		{
			return farms.Rows.Find(row => row._FarmID == GameManager.SaveData.FarmLevel);
		}

		/// <summary>
		/// The farm becomes the row's level, paid from farm money.
		/// </summary>
		public static void LevelUp(this Google2u.FarmsRow farm)
		{
			GameManager.SaveData.FarmMoneyPayment(farm._Cost);
			GameManager.SaveData.FarmLevel = farm._FarmID;
		}

		#endregion

		#region 魅力

		/// <summary>
		/// The last level whose threshold the saved charm points reach.
		/// </summary>
		public static Google2u.CharmLevelsRow CurrentCharmLevelsRow(this Google2u.CharmLevels charmLevels)
		{
			return charmLevels.Rows.FindLast(row => row._CharmPoint <= GameManager.SaveData.CharmPoint);
		}

		public static bool CanPurchase(this Google2u.CharmItemsRow charmItem)
		{
			return GameManager.SaveData.ReleaseCharmUpItems.Contains(charmItem._CharmItemID);
		}

		/// <summary>
		/// Paid from the salary. The points wait in SurplusCharmPoint until CharmUPScene applies
		/// them, and the next item is released.
		/// </summary>
		public static void Purchase(this Google2u.CharmItemsRow charmItem)
		{
			GameManager.SaveData.MoneyPayment(charmItem._PersonalMoney);
			GameManager.SurplusCharmPoint += charmItem._CharmPoint;

			var nextItemID = charmItem._CharmItemID + 1;
			if (GameManager.SaveData.ReleaseCharmUpItems.Contains(nextItemID) == false) {
				GameManager.SaveData.ReleaseCharmUpItems.Add(nextItemID);
			}
		}

		#endregion

		#region 野菜

		private static string Key(this Google2u.VegetablesRow vegetable)
		{
			return vegetable._VegetableID.ToString("D");
		}

		private static Google2u.VegGrowthRatesRow RankRow(this Google2u.VegetablesRow vegetable, int rank)
		{
			return Google2u.VegGrowthRates.Instance.Rows.Find(row => row._VegetableID == vegetable._VegetableID && row._Rank == rank);
		}

		/// <summary>
		/// Stocked: the save holds a rank for it.
		/// </summary>
		public static bool IsReleased(this Google2u.VegetablesRow vegetable)
		{
			return GameManager.SaveData.VegetableRanks.ContainsKey(vegetable.Key());
		}

		/// <summary>
		/// The farm is big enough to stock it.
		/// </summary>
		public static bool CanRelease(this Google2u.VegetablesRow vegetable)
		{
			return vegetable._FarmLevel <= GameManager.SaveData.FarmLevel;
		}

		/// <summary>
		/// 0 while not stocked.
		/// </summary>
		public static int CurrentRank(this Google2u.VegetablesRow vegetable)
		{
			int rank;
			GameManager.SaveData.VegetableRanks.TryGetValue(vegetable.Key(), out rank);
			return rank;
		}

		public static bool IsMaxRank(this Google2u.VegetablesRow vegetable)
		{
			return Google2u.VegGrowthRates.Instance.Rows.Exists(row => row._VegetableID == vegetable._VegetableID && row._Rank > vegetable.CurrentRank()) == false;
		}

		public static int CurrentRankPrice(this Google2u.VegetablesRow vegetable)
		{
			return vegetable.RankRow(vegetable.CurrentRank())._Price;
		}

		public static int NextRankPrice(this Google2u.VegetablesRow vegetable)
		{
			return vegetable.RankRow(vegetable.CurrentRank() + 1)._Price;
		}

		public static int NextRankCost(this Google2u.VegetablesRow vegetable)
		{
			return vegetable.RankRow(vegetable.CurrentRank() + 1)._Cost;
		}

		/// <summary>
		/// One rank up, paid from farm money; the first one stocks the vegetable at rank 1.
		/// False, and nothing changes, at the top rank or when the farm money is short.
		/// </summary>
		public static bool RankUp(this Google2u.VegetablesRow vegetable)
		{
			if (vegetable.IsMaxRank()) {
				return false;
			}

			var cost = vegetable.NextRankCost();
			if (GameManager.SaveData.FarmMoney < (ulong)cost) {
				return false;
			}

			GameManager.SaveData.FarmMoneyPayment(cost);
			GameManager.SaveData.VegetableRanks[vegetable.Key()] = vegetable.CurrentRank() + 1;
			return true;
		}

		#endregion

		#region お助けアイテム

		/// <summary>
		/// The item a row sells. Rows selling the same item share its image, so a pack sells the
		/// item of the first row with that image: ID_2 (rain ×10) sells item 1, ID_6 sells item 5.
		/// </summary>
		public static int SupportItemID(this Google2u.SupportItemsRow supportItem)
		{
			return Google2u.SupportItems.Instance.Rows.Find(row => row._ImageID == supportItem._ImageID)._SupportItemID;
		}

		private static string Key(this Google2u.SupportItemsRow supportItem)
		{
			return supportItem.SupportItemID().ToString("D");
		}

		/// <summary>
		/// How many of the row's item the player holds.
		/// </summary>
		public static int Count(this Google2u.SupportItemsRow supportItem)
		{
			int count;
			GameManager.SaveData.SupportItems.TryGetValue(supportItem.Key(), out count);
			return count;
		}

		/// <summary>
		/// Pays the row's diamonds and farm money and adds its count of the item.
		/// </summary>
		public static void Purchase(this Google2u.SupportItemsRow supportItem)
		{
			GameManager.SaveData.Dia -= supportItem._Dia;
			GameManager.SaveData.FarmMoneyPayment(supportItem._Money);
			GameManager.SaveData.SupportItems[supportItem.Key()] = supportItem.Count() + supportItem._Count;
		}

		/// <summary>
		/// One item held more, marked new.
		/// </summary>
		public static void Get(this Google2u.SupportItemsRow supportItem)
		{
			GameManager.SaveData.SupportItems[supportItem.Key()] = supportItem.Count() + 1;
			supportItem.NewSet(true);
		}

		/// <summary>
		/// Puts one held item in effect from now: rain counts down from the time stored;
		/// the others wait for the next shipping (DateTime.MinValue, the standby state). The
		/// exchange rows instead take the row's count of items and add that many times the salary
		/// of a diamond. False when too few are held.
		/// </summary>
		public static bool Use(this Google2u.SupportItemsRow supportItem)
		{
			var key = supportItem.Key();
			switch ((SupportItemType)supportItem.SupportItemID()) {
				case SupportItemType.ExchangeDiaToMoney:
				case SupportItemType.ExchangeDiaToMoney_x10:
					if (supportItem.Count() < supportItem._Count) {
						return false;
					}
					GameManager.SaveData.SupportItems[key] = supportItem.Count() - supportItem._Count;
					GameManager.SaveData.Money += (ulong)supportItem._Count * (ulong)GameData.ExchangeSalaryPerDia;
					return true;

				default:
					if (supportItem.Count() < 1) {
						return false;
					}
					GameManager.SaveData.SupportItems[key] = supportItem.Count() - 1;
					GameManager.SaveData.UsingSupportItems[key] = (SupportItemType)supportItem.SupportItemID() == SupportItemType.Rain
						? DateTime.Now
						: DateTime.MinValue;
					return true;
			}
		}

		/// <summary>
		/// The item's effect is over.
		/// </summary>
		public static void Finish(this Google2u.SupportItemsRow supportItem)
		{
			GameManager.SaveData.UsingSupportItems.Remove(supportItem.Key());
		}

		public static bool IsNew(this Google2u.SupportItemsRow supportItem)
		{
			bool isNew;
			GameManager.SaveData.NewSupportItems.TryGetValue(supportItem.Key(), out isNew);
			return isNew;
		}

		public static void NewSet(this Google2u.SupportItemsRow supportItem, bool isNew)
		{
			GameManager.SaveData.NewSupportItems[supportItem.Key()] = isNew;
		}

		#endregion

		#region ダイヤ

		/// <summary>
		/// A bought pack's diamonds (_Count already includes the free ones).
		/// </summary>
		public static void Add(this Google2u.DiasRow dia)
		{
			GameManager.SaveData.Dia += dia._Count;
		}

		#endregion
	}
}
