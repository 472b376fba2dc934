/*
 * Holds the player's persistent state in one private instance and exposes each value through
 * static properties, so every caller shares the same data. Save writes each value under its own
 * tag of the savedata identifier, filling any null collection with the constructor's default
 * first; Load reads them back only when that identifier exists. Reset swaps in a fresh instance,
 * and the other methods apply game rules to the shared values: clamped payments, a daily login
 * streak, timed reward cooldowns, crop totals and per-playthrough route records.
 */
namespace JALRERA.Arukoi
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using IgaworksUnityAOS;
	using System.Linq;

	public class SaveData
	{
		/// <summary>
		/// Each static property reads or writes the matching field of the single _saveData
		/// instance, so replacing that instance in Reset changes what all of them return.
		/// </summary>
		public static string Name {
			get { return _saveData._name; }
			set { _saveData._name = value; }
		}

		public static int Dia {
			get { return _saveData._dia; }
			set { _saveData._dia = value; }
		}

		public static int CharmPoint {
			get { return _saveData._charmPoint; }
			set { _saveData._charmPoint = value; }
		}

		public static int CharmLevel {
			get { return _saveData._charmLevel; }
			set { _saveData._charmLevel = value; }
		}

		public static ulong Money {
			get { return _saveData._money; }
			set { _saveData._money = value; }
		}

		public static DateTime LastLogin {
			get { return _saveData._lastLogin; }
			set { _saveData._lastLogin = value; }
		}

		public static int CurrentLoginDay {
			get { return _saveData._currentLoginDay; }
			set { _saveData._currentLoginDay = value; }
		}

		public static int SerialLoginDays {
			get { return _saveData._serialLoginDays; }
			set { _saveData._serialLoginDays = value; }
		}

		public static DateTime LastShareReward {
			get { return _saveData._lastShareReward; }
			set { _saveData._lastShareReward = value; }
		}

		public static DateTime LastMovieReward {
			get { return _saveData._lastMovieReward; }
			set { _saveData._lastMovieReward = value; }
		}

		public static DateTime LastSpecialReward {
			get { return _saveData._lastSpecialReward; }
			set { _saveData._lastSpecialReward = value; }
		}

		public static ulong FarmMoney {
			get { return _saveData._farmMoney; }
			set { _saveData._farmMoney = value; }
		}

		public static int FarmLevel {
			get { return _saveData._farmLevel; }
			set { _saveData._farmLevel = value; }
		}

		public static Dictionary<int, string> VegetableSoils {
			get { return _saveData._vegetableSoils; }
			set { _saveData._vegetableSoils = value; }
		}

		public static Dictionary<int, int> VegetableRanks {
			get { return _saveData._vegetableRanks; }
			set { _saveData._vegetableRanks = value; }
		}

		public static Dictionary<int, int> SupportItems {
			get { return _saveData._supportItems; }
			set { _saveData._supportItems = value; }
		}

		public static Dictionary<int, DateTime> UsingSupportItems {
			get { return _saveData._usingSupportItems; }
			set { _saveData._usingSupportItems = value; }
		}

		public static List<int> VegetableCrops {
			get { return _saveData._vegetableCrops; }
			set { _saveData._vegetableCrops = value; }
		}

		public static List<int> ReleaseCharmUpItems {
			get { return _saveData._releaseCharmUpItems; }
			set { _saveData._releaseCharmUpItems = value; }
		}

		public static List<DictionaryWrapper> ScenarioRoots {
			get { return _saveData._scenarioRoots; }
			set { _saveData._scenarioRoots = value; }
		}

		/// <summary>
		/// Every stored value uses this identifier with a ?tag= suffix, while IsExist and Delete
		/// use it bare.
		/// </summary>
		private static string _identifer = "savedata";
		/// <summary>
		/// The single backing instance; it holds constructor defaults until Load overwrites them.
		/// </summary>
		private static SaveData _saveData = new SaveData();

		public static bool IsExist {
			get { return ES2.Exists(_identifer); }
		}
		/// <summary>
		/// True only when stored data exists and the in-memory Name is non-empty, and Name reflects
		/// the file only after Load has run.
		/// </summary>
		public static bool IsRegister {
			get { return IsExist && string.IsNullOrEmpty(Name) == false; }
		}

		/// <summary>
		/// An empty Name is skipped rather than written. Each null collection is replaced in memory
		/// with the same default the constructor uses, so the written value and the live value
		/// match.
		/// </summary>
		public static void Save()
		{
			try {
				if (string.IsNullOrEmpty(Name) == false) {
					ES2.Save(Name, _identifer + "?tag=Name");
				}
				ES2.Save(Dia, _identifer + "?tag=Dia");
				ES2.Save(CharmPoint, _identifer + "?tag=CharmPoint");
				ES2.Save(CharmLevel, _identifer + "?tag=CharmLevel");
				ES2.Save(LastLogin, _identifer + "?tag=LastLogin");
				ES2.Save(CurrentLoginDay, _identifer + "?tag=CurrentLoginDay");
				ES2.Save(SerialLoginDays, _identifer + "?tag=SerialLoginDays");
				ES2.Save(LastShareReward, _identifer + "?tag=LastShareReward");
				ES2.Save(LastMovieReward, _identifer + "?tag=LastMovieReward");
				ES2.Save(LastSpecialReward, _identifer + "?tag=LastSpecialReward");
				ES2.Save(FarmLevel, _identifer + "?tag=FarmLevel");
				ES2.Save(FarmMoney, _identifer + "?tag=FarmMoney");
				ES2.Save(Money, _identifer + "?tag=Money");
				VegetableSoils = VegetableSoils ?? new Dictionary<int, string>();
				ES2.Save(VegetableSoils, _identifer + "?tag=VegetableSoils");
				VegetableRanks = VegetableRanks ?? new Dictionary<int, int>() { { 1, 1 } };
				ES2.Save(VegetableRanks, _identifer + "?tag=VegetableRanks");
				SupportItems = SupportItems ?? new Dictionary<int, int>();
				ES2.Save(SupportItems, _identifer + "?tag=SupportItems");
				UsingSupportItems = UsingSupportItems ?? new Dictionary<int, DateTime>();
				ES2.Save(UsingSupportItems, _identifer + "?tag=UsingSupportItems");
				VegetableCrops = VegetableCrops ?? new List<int>();
				ES2.Save(VegetableCrops, _identifer + "?tag=VegetableCrops");
				ReleaseCharmUpItems = ReleaseCharmUpItems ?? new List<int>() { 1 };
				ES2.Save(ReleaseCharmUpItems, _identifer + "?tag=ReleaseCharmUpItems");
				ScenarioRoots = ScenarioRoots ?? new List<DictionaryWrapper>() { DictionaryWrapper.Create(new Dictionary<int, int>()) };
				ES2.Save(ScenarioRoots, _identifer + "?tag=ScenarioRoots");
			}
			catch (SystemException e) {
				Debug.LogException(e);
				AdBrixPluginIOS.RetentionWithParam("broken-save-data", e.ToString());
				IgaworksUnityPluginAOS.Adbrix.retention("broken-save-data", e.ToString());
			}
		}

		/// <summary>
		/// Does nothing when no stored data exists, leaving the current values in place. Name is
		/// read with an as-cast, so a stored value that is not a string becomes null.
		/// </summary>
		public static void Load()
		{
			if (IsExist) {
				Name = ES2.LoadObject(_identifer + "?tag=Name") as string;
				Dia = ES2.Load<int>(_identifer + "?tag=Dia");
				Money = ES2.Load<ulong>(_identifer + "?tag=Money");
				CharmPoint = ES2.Load<int>(_identifer + "?tag=CharmPoint");
				CharmLevel = ES2.Load<int>(_identifer + "?tag=CharmLevel");
				LastLogin = ES2.Load<DateTime>(_identifer + "?tag=LastLogin");
				CurrentLoginDay = ES2.Load<int>(_identifer + "?tag=CurrentLoginDay");
				SerialLoginDays = ES2.Load<int>(_identifer + "?tag=SerialLoginDays");
				LastShareReward = ES2.Load<DateTime>(_identifer + "?tag=LastShareReward");
				LastMovieReward = ES2.Load<DateTime>(_identifer + "?tag=LastMovieReward");
				LastSpecialReward = ES2.Load<DateTime>(_identifer + "?tag=LastSpecialReward");
				FarmMoney = ES2.Load<ulong>(_identifer + "?tag=FarmMoney");
				FarmLevel = ES2.Load<int>(_identifer + "?tag=FarmLevel");
				VegetableSoils = ES2.LoadDictionary<int, string>(_identifer + "?tag=VegetableSoils");
				VegetableRanks = ES2.LoadDictionary<int, int>(_identifer + "?tag=VegetableRanks");
				SupportItems = ES2.LoadDictionary<int, int>(_identifer + "?tag=SupportItems");
				UsingSupportItems = ES2.LoadDictionary<int, DateTime>(_identifer + "?tag=UsingSupportItems");
				VegetableCrops = ES2.LoadList<int>(_identifer + "?tag=VegetableCrops");
				ReleaseCharmUpItems = ES2.LoadList<int>(_identifer + "?tag=ReleaseCharmUpItems");
				ScenarioRoots = ES2.LoadList<DictionaryWrapper>(_identifer + "?tag=ScenarioRoots");
			}
		}

		/// <summary>
		/// Removes stored data by the bare identifier; in-memory values stay as they are.
		/// </summary>
		public static void Delete()
		{
			ES2.Delete(_identifer);
		}

		/// <summary>
		/// Affects memory only: every value returns to its constructor default, and Name is carried
		/// over unless isNameHold is false.
		/// </summary>
		public static void Reset(bool isNameHold = true)
		{
			var name = Name;
			_saveData = null;
			_saveData = new SaveData();
			if (isNameHold) {
				_saveData._name = name;
			}
		}

		/// <summary>
		/// Deducts but clamps at zero so the unsigned value cannot wrap. Example: FarmMoney 100 and
		/// money 150 give -50 in long arithmetic, so FarmMoney becomes 0; money 30 leaves 70.
		/// </summary>
		public static void FarmMoneyPayment(int money)
		{
			if (((long)FarmMoney - money) < 0) {
				FarmMoney = 0;
			}
			else {
				FarmMoney -= (ulong)money;
			}
		}

		/// <summary>
		/// Same clamped deduction as FarmMoneyPayment, applied to Money.
		/// </summary>
		public static void MoneyPayment(int money)
		{
			if (((long)Money - money) < 0) {
				Money = 0;
			}
			else {
				Money -= (ulong)money;
			}
		}

		/// <summary>
		/// Compares calendar days only, since both times are turned into short date strings and
		/// parsed back, dropping the time of day. The old LastLogin is captured before it is
		/// overwritten with now.
		/// </summary>
		public static void ProvideLoginBonus(Action<int> onReward)
		{
			var nowDate = DateTime.Now.ToShortDateString();
			var lastDate = LastLogin.ToShortDateString();
			LastLogin = DateTime.Now;

			var dayValue = DateTime.Parse(nowDate) - DateTime.Parse(lastDate);
			// Exactly one day later continues the streak, while a longer gap, including a first
			// login from DateTime.MinValue, restarts both counters at 1. Example: CurrentLoginDay
			// 7 on the next day becomes 8 and wraps to 1, while SerialLoginDays keeps counting.
			if (1.0d <= dayValue.TotalDays) {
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
				if (onReward != null) onReward(CurrentLoginDay);
				Debug.LogFormat("Success[{2}] Current:{0} Serial:{1}", CurrentLoginDay, SerialLoginDays, dayValue.TotalDays);
			}
			else {
				if (onReward != null) onReward(-1);
				Debug.LogFormat("Failed[{2}] Current:{0} Serial:{1}", CurrentLoginDay, SerialLoginDays, dayValue.TotalDays);
			}
		}

		/// <summary>
		/// Available once per calendar day; MinValue means it has never been claimed.
		/// </summary>
		public static bool CanShareReward
		{
			get { return LastShareReward == DateTime.MinValue || LastShareReward.Date != DateTime.Now.Date; }
		}
		/// <summary>
		/// Each Provide method does nothing while its Can property is false; otherwise it stamps
		/// the claim time before calling onReward.
		/// </summary>
		public static void ProvideShareReward(Action onReward)
		{
			if (CanShareReward) {
				LastShareReward = DateTime.Now;
				if (onReward != null) onReward();
			}
		}

		/// <summary>
		/// The cooldown in hours depends on FarmLevel: 4 at level 3, 2 at level 4, and 8 at any
		/// other level.
		/// </summary>
		public static bool CanMovieReward
		{
			get { return (DateTime.Now - LastMovieReward).TotalHours >= (FarmLevel == 3 ? 4 : FarmLevel == 4 ? 2 : 8); }
		}
		public static void ProvideMovieReward(Action onReward)
		{
			if (CanMovieReward) {
				LastMovieReward = DateTime.Now;
				if (onReward != null) onReward();
			}
		}

		/// <summary>
		/// Same pattern with longer cooldowns: 8 hours at level 3, 6 at level 4, 12 otherwise.
		/// </summary>
		public static bool CanSpecialReward
		{
			get { return (DateTime.Now - LastSpecialReward).TotalHours >= (FarmLevel == 3 ? 8 : FarmLevel == 4 ? 6 : 12); }
		}
		public static void ProvideSpecialReward(Action onReward)
		{
			if (CanSpecialReward) {
				LastSpecialReward = DateTime.Now;
				if (onReward != null) onReward();
			}
		}

		/// <summary>
		/// Sums each crop value as long and casts to ulong; an empty list gives 0.
		/// </summary>
		public static ulong CropsMoney()
		{
			return (ulong)VegetableCrops.Sum(item => (long)item);
		}

		/// <summary>
		/// Starts a new playthrough: money, charm, farm money, planted soils, active support items
		/// and crops are cleared, and every known vegetable keeps its entry with its rank reset to
		/// 1. Dia, SupportItems, FarmLevel, Name and login data are kept.
		/// </summary>
		public static void ResetScenario() {
			Money = 0;
			CharmPoint = 0;
			CharmLevel = 1;
			FarmMoney = 0;

			VegetableSoils.Clear();

			var tempVegetableRanks = new Dictionary<int, int>();
			foreach (var vegetableID in VegetableRanks.Keys) {
				tempVegetableRanks.Add(vegetableID, 1);
			}
			VegetableRanks.Clear();
			VegetableRanks = tempVegetableRanks;

			UsingSupportItems.Clear();
			VegetableCrops.Clear();

			// Earlier route records stay; the new empty one becomes the last entry, which
			// SelectedScenarioRoot writes into.
			ScenarioRoots.Add(DictionaryWrapper.Create(new Dictionary<int, int>()));
			ReleaseCharmUpItems = new List<int>() { 1 };
		}

		/// <summary>
		/// Records the choice in the last entry of ScenarioRoots. Last throws on an empty list, and
		/// Dictionary.Add throws if scenarioNo is already in that entry.
		/// </summary>
		public static void SelectedScenarioRoot(int scenarioNo, int scenarioIndex) {
			var dictionaryWrapper = ScenarioRoots.Last();
			dictionaryWrapper.Dictionary.Add(scenarioNo, scenarioIndex);
			ScenarioRoots.RemoveAt(ScenarioRoots.Count - 1);
			ScenarioRoots.Add(dictionaryWrapper);
		}

		/// <summary>
		/// Inserts or replaces the vegetable planted in soilID.
		/// </summary>
		public static void AddSoilVegetable(int soilID, string vegetableID) {
			if (VegetableSoils.ContainsKey(soilID)) {
				VegetableSoils[soilID] = vegetableID;
			}
			else {
				VegetableSoils.Add(soilID, vegetableID);
			}
		}

		/// <summary>
		/// Does nothing when soilID has no entry.
		/// </summary>
		public static void RemoveSoilVegetable(int soilID) {
			if (VegetableSoils.ContainsKey(soilID)) {
				VegetableSoils.Remove(soilID);
			}
		}

		#region セーブデータ

		private string _name;
		private int _dia;
		private int _charmPoint;
		private int _charmLevel;
		private ulong _money;
		private DateTime _lastLogin;
		private int _currentLoginDay;
		private int _serialLoginDays;
		private DateTime _lastShareReward;
		private DateTime _lastMovieReward;
		private DateTime _lastSpecialReward;

		private ulong _farmMoney;
		private int _farmLevel;
		private Dictionary<int, string> _vegetableSoils; // 土ID、野菜ID
		private Dictionary<int, int> _vegetableRanks;
		private Dictionary<int, int> _supportItems;
		private Dictionary<int, DateTime> _usingSupportItems; // ConsumeSupportID、使用日時
		private List<int> _vegetableCrops;

		private List<int> _releaseCharmUpItems;
		private List<DictionaryWrapper> _scenarioRoots;

		/// <summary>
		/// Private, so the only instances come from the static initializer and Reset. Dia starts at
		/// 999 in debug builds. LastMovieReward is set a day back, so the movie reward is available
		/// at once at any farm level, while LastSpecialReward is set to now, so the special reward
		/// first opens after its cooldown, which is 12 hours at level 1.
		/// </summary>
		private SaveData()
		{
			_name = string.Empty;
			_money = 0;
			_dia = UnityEngine.Debug.isDebugBuild ? 999 : 0;
			_charmPoint = 0;
			_charmLevel = 1;
			_lastLogin = DateTime.MinValue;
			_currentLoginDay = 0;
			_serialLoginDays = 0;
			_lastShareReward = DateTime.MinValue;
			_lastMovieReward = DateTime.Now.AddDays(-1);
			_lastSpecialReward = DateTime.Now;
			_farmMoney = 0;
			_farmLevel = 1;
			_vegetableSoils = new Dictionary<int, string>();
			_vegetableRanks = new Dictionary<int, int>() { { 1, 1 } };
			_supportItems = new Dictionary<int, int>();
			_usingSupportItems = new Dictionary<int, DateTime>();
			_vegetableCrops = new List<int>();

			_releaseCharmUpItems = new List<int>() { 1 };
			// Starts with one empty record so SelectedScenarioRoot has a last entry to write into.
			_scenarioRoots = new List<DictionaryWrapper>() { DictionaryWrapper.Create(new Dictionary<int, int>()) };
		}

		#endregion
	}
}
