namespace JALRERA.GoogleSheet
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Text;
	using OldSaveData = JALRERA.Arukoi.SaveData;

	/// <summary>
	/// The save every screen reads (GameManager.SaveData). Written as one JSON file, encrypted with
	/// AES. The dictionaries are keyed by the "D" strings of the int IDs, as the callers look them
	/// up and as LitJson writes object keys.
	/// </summary>
	public class SaveData_2
	{
		private const string Identifier = "savedata2";

		#region セーブデータ

		public string Name { get; set; }
		public int Dia { get; set; }
		public int CharmPoint { get; set; }
		public int CharmLevel { get; set; }
		public ulong Money { get; set; }
		public DateTime LastLogin { get; set; }
		public int CurrentLoginDay { get; set; }
		public int SerialLoginDays { get; set; }
		public DateTime LastShareReward { get; set; }
		public DateTime LastMovieReward { get; set; }
		public DateTime LastSpecialReward { get; set; }

		public ulong FarmMoney { get; set; }
		public int FarmLevel { get; set; }
		public Dictionary<string, string> VegetableSoils { get; set; }		// 土ID、野菜の行名
		public Dictionary<string, int> VegetableRanks { get; set; }			// 野菜ID、ランク
		public Dictionary<string, int> SupportItems { get; set; }			// お助けアイテムID、個数
		public Dictionary<string, DateTime> UsingSupportItems { get; set; }	// お助けアイテムID、使用日時
		public Dictionary<string, bool> NewSupportItems { get; set; }		// お助けアイテムID、新着
		public List<int> VegetableCrops { get; set; }

		public List<int> ReleaseCharmUpItems { get; set; }
		public List<Dictionary<string, int>> ScenarioRoots { get; set; }	// 周回ごとの 魅力レベル、選択肢

		#endregion

		public SaveData_2()
		{
			Initialize();
		}

		private void Initialize()
		{
			Name = string.Empty;
			Money = 0;
			Dia = UnityEngine.Debug.isDebugBuild ? 999 : 0;
			CharmPoint = 0;
			CharmLevel = 1;
			LastLogin = DateTime.MinValue;
			CurrentLoginDay = 0;
			SerialLoginDays = 0;
			LastShareReward = DateTime.MinValue;
			// A day back so the movie reward is ready on first play; the special reward starts its
			// full cooldown instead.
			LastMovieReward = DateTime.Now.AddDays(-1);
			LastSpecialReward = DateTime.Now;
			FarmMoney = 0;
			FarmLevel = 1;
			VegetableSoils = new Dictionary<string, string>();
			VegetableRanks = new Dictionary<string, int>() { { "1", 1 } };
			SupportItems = new Dictionary<string, int>();
			UsingSupportItems = new Dictionary<string, DateTime>();
			NewSupportItems = new Dictionary<string, bool>();
			VegetableCrops = new List<int>();

			ReleaseCharmUpItems = new List<int>() { 1 };
			ScenarioRoots = new List<Dictionary<string, int>>() { new Dictionary<string, int>() };
		}

		/// <summary>
		/// Registered means a save file exists and a name has been set.
		/// </summary>
		public bool IsRegister()
		{
			return File.Exists(Utility.DataPath.Save(Identifier)) && string.IsNullOrEmpty(Name) == false;
		}

		public void Reset(bool isNameHold = true)
		{
			var name = Name;
			Initialize();
			if (isNameHold) {
				Name = name;
			}
		}

		/// <summary>
		/// Starts the next playthrough: money, charm and crops go back to the start, stocked
		/// vegetables drop back to rank 1, diamonds and support items stay, and a new empty route
		/// map is added.
		/// </summary>
		public void ResetScenario()
		{
			Money = 0;
			CharmPoint = 0;
			CharmLevel = 1;
			FarmMoney = 0;

			VegetableSoils.Clear();
			VegetableRanks = VegetableRanks.Keys.ToDictionary(vegetableID => vegetableID, vegetableID => 1);

			UsingSupportItems.Clear();
			VegetableCrops.Clear();

			ScenarioRoots.Add(new Dictionary<string, int>());
			ReleaseCharmUpItems = new List<int>() { 1 };
		}

		/// <summary>
		/// Records the choice made in the episode of a charm level into the current playthrough.
		/// Add throws if that level already has a choice in it.
		/// </summary>
		public void SelectedScenarioRoot(int charmLevel, int selectedIndex)
		{
			ScenarioRoots.Last().Add(charmLevel.ToString("D"), selectedIndex);
		}

		public void AddSoilVegetable(int soilID, string vegetableID)
		{
			VegetableSoils[soilID.ToString("D")] = vegetableID;
		}

		public void RemoveSoilVegetable(int soilID)
		{
			VegetableSoils.Remove(soilID.ToString("D"));
		}

		public ulong CropsMoney()
		{
			return (ulong)VegetableCrops.Sum(item => (long)item);
		}

		/// <summary>
		/// Pays with a floor of zero: 50 farm money minus 80 gives 0, not an unsigned wraparound.
		/// </summary>
		public void FarmMoneyPayment(int money)
		{
			if (((long)FarmMoney - money) < 0) {
				FarmMoney = 0;
			}
			else {
				FarmMoney -= (ulong)money;
			}
		}

		public void MoneyPayment(int money)
		{
			if (((long)Money - money) < 0) {
				Money = 0;
			}
			else {
				Money -= (ulong)money;
			}
		}

		#region 報酬

		/// <summary>
		/// Login state goes back to the start when the tutorial ends, so the first bonus (day 1)
		/// is counted from there.
		/// </summary>
		public void LoginReset()
		{
			LastLogin = DateTime.MinValue;
			CurrentLoginDay = 0;
			SerialLoginDays = 0;
		}

		public void ProvideLoginBonus(Action<int> onCompleted)
		{
			// Only calendar days count: 23:59 then 00:01 is one day apart.
			var dayValue = DateTime.Now.Date - LastLogin.Date;
			LastLogin = DateTime.Now;

			if (1.0d <= dayValue.TotalDays) {
				// A gap of more than one day restarts both counters; exactly one day advances
				// them, with the current day wrapping from 7 back to 1.
				if (1.0d < dayValue.TotalDays) {
					CurrentLoginDay = 1;
					SerialLoginDays = 1;
				}
				else {
					++CurrentLoginDay;
					++SerialLoginDays;
					if (7 < CurrentLoginDay) {
						CurrentLoginDay = 1;
					}
				}
				if (onCompleted != null) onCompleted(CurrentLoginDay);
			}
			else {
				// -1 tells the callback no bonus was given today.
				if (onCompleted != null) onCompleted(-1);
			}
		}

		public bool CanShareReward()
		{
			return LastShareReward == DateTime.MinValue || LastShareReward.Date != DateTime.Now.Date;
		}

		public void ProvideShareReward(Action onCompleted)
		{
			if (CanShareReward()) {
				LastShareReward = DateTime.Now;
				if (onCompleted != null) onCompleted();
			}
		}

		/// <summary>
		/// Cooldown shrinks with farm level: 8 hours, 4 at level 3, 2 at level 4.
		/// </summary>
		public bool CanMovieReward()
		{
			return (DateTime.Now - LastMovieReward).TotalHours >= (FarmLevel == 3 ? 4 : FarmLevel == 4 ? 2 : 8);
		}

		public void ProvideMovieReward(Action onCompleted)
		{
			if (CanMovieReward()) {
				LastMovieReward = DateTime.Now;
				if (onCompleted != null) onCompleted();
			}
		}

		/// <summary>
		/// Cooldown: 12 hours, 8 at level 3, 6 at level 4.
		/// </summary>
		public void ProvideSpecialReward(Action onCompleted)
		{
			if ((DateTime.Now - LastSpecialReward).TotalHours >= (FarmLevel == 3 ? 8 : FarmLevel == 4 ? 6 : 12)) {
				LastSpecialReward = DateTime.Now;
				if (onCompleted != null) onCompleted();
			}
		}

		#endregion

		#region 保存

		/// <summary>
		/// Takes everything from the old static save (read by SaveData.Load() first), its int keys
		/// written as "D" strings.
		/// </summary>
		public void Migration()
		{
			Name = OldSaveData.Name;
			Dia = OldSaveData.Dia;
			Money = OldSaveData.Money;
			CharmPoint = OldSaveData.CharmPoint;
			CharmLevel = OldSaveData.CharmLevel;
			LastLogin = OldSaveData.LastLogin;
			CurrentLoginDay = OldSaveData.CurrentLoginDay;
			SerialLoginDays = OldSaveData.SerialLoginDays;
			LastShareReward = OldSaveData.LastShareReward;
			LastMovieReward = OldSaveData.LastMovieReward;
			LastSpecialReward = OldSaveData.LastSpecialReward;
			FarmMoney = OldSaveData.FarmMoney;
			FarmLevel = OldSaveData.FarmLevel;
			VegetableSoils = KeyedByString(OldSaveData.VegetableSoils);
			VegetableRanks = KeyedByString(OldSaveData.VegetableRanks);
			SupportItems = KeyedByString(OldSaveData.SupportItems);
			UsingSupportItems = KeyedByString(OldSaveData.UsingSupportItems);
			VegetableCrops = new List<int>(OldSaveData.VegetableCrops);
			ReleaseCharmUpItems = new List<int>(OldSaveData.ReleaseCharmUpItems);
			ScenarioRoots = OldSaveData.ScenarioRoots.Select(wrapper => KeyedByString(wrapper.Dictionary)).ToList();
		}

		private static Dictionary<string, T> KeyedByString<T>(Dictionary<int, T> dictionary)
		{
			return dictionary.ToDictionary(kvp => kvp.Key.ToString("D"), kvp => kvp.Value);
		}

		/// <summary>
		/// JSON through the root JsonMapper (it writes ulong), encrypted with AES in its byte form.
		/// </summary>
		public static void Save(SaveData_2 saveData)
		{
			var json = JsonMapper.ToJson(saveData);
			File.WriteAllBytes(Utility.DataPath.Save(Identifier), Utility.AES.Encrypt(Encoding.UTF8.GetBytes(json)));
		}

		/// <summary>
		/// No file gives a new save with the defaults.
		/// </summary>
		public static SaveData_2 Load()
		{
			var path = Utility.DataPath.Save(Identifier);
			if (File.Exists(path) == false) {
				return new SaveData_2();
			}

			var bytes = Utility.AES.Decrypt(File.ReadAllBytes(path));
			// The byte form pads with zeros; they are cut before the text is read.
			var length = bytes.Length;
			while (length > 0 && bytes[length - 1] == 0) {
				--length;
			}
			return JsonMapper.ToObject<SaveData_2>(Encoding.UTF8.GetString(bytes, 0, length));
		}

		#endregion
	}
}
