/*
 * Command that reads a character label and voice name from its row, registers the localized voice
 * file for loading, and plays it for that character when run.
 */
namespace Utage
{
	// ボイス演出
	internal class AdvCommandVoice : AdvCommand
	{
		protected AssetFile voiceFile;
		protected string characterLabel;

		public AdvCommandVoice(StringGridRow row, AdvSettingDataManager dataManager)
			: base(row)
		{
			characterLabel = ParseCell<string>(AdvColumnName.Arg1);
			string voice = ParseCell<string>(AdvColumnName.Voice);
			// During editor error checks, voiceFile is left null.
			if (IsEditorErrorCheck)
			{
				//エディタの時は読み込まない
				return;
			}
			voiceFile = AddLoadFile(dataManager.BootSetting.GetLocalizeVoiceFilePath(voice), RowData);
		}

		public override void DoCommand(AdvEngine engine)
		{
			engine.SoundManager.PlayVoice(characterLabel,voiceFile);
		}
	}
}
