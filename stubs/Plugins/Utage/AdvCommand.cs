// Stand-in for the Utage visual-novel plug-in: the command base that the game's AdvCommandVoice derives
// from, the SendMessage command, scenario rows and columns, asset files and the setting data.
using System;

namespace Utage
{
    /// <summary>The columns of a Voice row, in their order: Voice &lt;character&gt; &lt;file&gt;.</summary>
    public enum AdvColumnName { Command, Arg1, Voice }

    public class StringGridRow
    {
        public StringGridRow(string[] strings) { Strings = strings; }

        public string[] Strings { get; private set; }
    }

    public class AssetFile
    {
        public AssetFile(string fileName) { FileName = fileName; }

        public string FileName { get; private set; }
    }

    public abstract class AdvCommand
    {
        protected AdvCommand(StringGridRow row) { RowData = row; }

        protected StringGridRow RowData { get; private set; }

        protected bool IsEditorErrorCheck { get { return false; } }

        protected T ParseCell<T>(AdvColumnName column)
        {
            return (T)Convert.ChangeType(RowData.Strings[(int)column], typeof(T));
        }

        protected AssetFile AddLoadFile(string path, StringGridRow row) { return new AssetFile(path); }

        public virtual void DoCommand(AdvEngine engine) { }
    }

    public class AdvCommandSendMessage
    {
        public AdvCommandSendMessage(string name, string arg2)
        {
            Name = name;
            Arg2 = arg2;
        }

        public string Name { get; private set; }

        public string Arg2 { get; private set; }

        public bool IsWait { get; set; }
    }

    public class AdvSettingDataManager
    {
        public AdvBootSetting BootSetting { get; } = new AdvBootSetting();
    }

    public class AdvBootSetting
    {
        public string GetLocalizeVoiceFilePath(string file) { return "Voice/" + file; }
    }
}
