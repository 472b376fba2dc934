/*
 * Keeps the game's shared static state and ties save data to Unity lifecycle callbacks. On start
 * it migrates a legacy SaveData file into SaveData_2 if one exists, otherwise loads SaveData_2,
 * then raises InitalizeHandler. Pausing stamps the time and saves, resuming reports the seconds
 * spent away, and quitting folds surplus charm points in and saves. LoadScenarioScene and
 * CanQuitApplication switch IsHomeScene between the talk scene and home.
 */
namespace JALRERA.Arukoi
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using JALRERA.Manager;
	using JALRERA.GoogleSheet;

	/// <summary>
	/// ゲームの処理を管理するクラス
	/// </summary>
	public class GameManager : SingletonMonoBehaviour<GameManager>
	{
		public static bool IsHomeScene = true;

		public static SaveData_2 SaveData;

		/// <summary>
		/// Added to SaveData.CharmPoint only in OnApplicationQuit, and only when positive.
		/// </summary>
		public static int SurplusCharmPoint = 0; // プレイ中に取得する
		/// <summary>
		/// DateTime.MinValue means no pause has been recorded yet, so a resume before any pause
		/// reports nothing.
		/// </summary>
		public static System.DateTime PauseDateTime = DateTime.MinValue;

		public static Google2u.ScenariosRow ScenariosRow = null;
		public static Dictionary<string, int> SelectScenarioRoot = null;

		public static event Action InitalizeHandler = () => { };

		private void Start()
		{
			JALRERA.Manager.SystemManager.QuitCheckHandler += CanQuitApplication;

			// Legacy data is loaded into memory before migration, and its file is deleted only
			// after the new format has been saved.
			if (JALRERA.Arukoi.SaveData.IsExist) {
				JALRERA.Arukoi.SaveData.Load();

				SaveData = new SaveData_2();
				SaveData.Migration();
				SaveData_2.Save(SaveData);

				JALRERA.Arukoi.SaveData.Delete();
			}
			else {
				SaveData = SaveData_2.Load();
			}

			if (InitalizeHandler != null) InitalizeHandler();
		}

		private void OnApplicationQuit()
		{
			if (SurplusCharmPoint > 0) {
				SaveData.CharmPoint += SurplusCharmPoint;
				SaveData.CharmLevel = Google2u.CharmLevels.Instance.CurrentCharmLevelsRow()._CharmLevelID;
			}
			SaveData_2.Save(SaveData);
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus == false) {
				// Example: paused at 10:00:00 and resumed at 10:05:00 sends 300 seconds to
				// AppForwardBackgroundEvent.
				if (PauseDateTime != DateTime.MinValue) {
					var value = DateTime.Now - PauseDateTime;
					AppForwardBackgroundEvent(value.TotalSeconds);
				}
			}
			else {
				PauseDateTime = DateTime.Now;
				SaveData_2.Save(SaveData);
			}
		}

		/// <summary>
		/// Returns true only on the home scene with no dialog or web view open; otherwise it closes
		/// the topmost web view or dialog, or unloads a non-home scene when CheckCloseDetailDialog
		/// returns false, and returns false.
		/// </summary>
		private bool CanQuitApplication()
		{
			if (IsHomeScene) {
				if (JALRERA.Manager.UIManager.IsDialogShown == false) {
					if (JALRERA.Manager.UIManager.IsWebViewShown) {
						JALRERA.Manager.UIManager.LastWebView().OnClickWebClose();
						JALRERA.Manager.SystemManager.ShowAMoAdNatural(true);
					}
					else {
						return true;
					}
				}
				else {
					JALRERA.Manager.UIManager.LastDialog().Dismiss();
					JALRERA.Manager.SystemManager.ShowAMoAdNatural(true);
				}
			}
			else {
				if (JALRERA.Manager.SystemManager.CheckCloseDetailDialog() == false) {
					JALRERA.Manager.SoundManager.PlaySE("system_cancel");
					// The callback restores IsHomeScene only after the scene has unloaded, undoing
					// what LoadScenarioScene set.
					JALRERA.Manager.UIManager.UnloadNowScene(0.0f, false, () => {
						IsHomeScene = true;
						JALRERA.Manager.SystemManager.ShowHeaderAD(false);
						JALRERA.Manager.SystemManager.ShowAMoAdNatural(true);
					});
				}
			}
			return false;
		}

		public static void LoadScenarioScene(Google2u.ScenariosRow scenario = null, bool isRootReset = true)
		{
			IsHomeScene = false;
			ScenariosRow = scenario;

			JALRERA.Manager.SoundManager.StopBGM();

			if (ScenariosRow != null) {
				JALRERA.Manager.SoundManager.PlaySE("transitions");
			}

			// Passing false keeps the current SelectScenarioRoot.
			if (isRootReset) {
				SelectScenarioRoot = null;
			}

			JALRERA.Manager.SystemManager.ShowAMoAdNatural(false);
			JALRERA.Manager.SystemManager.ShowHeaderAD(false);

			JALRERA.Manager.UIManager.LoadScene(SceneName.ArukoiTalk, false);
		}

		public static event Action<double> AppForwardBackgroundEvent = (backgroundTotalSeconds) => { };
	}
}
