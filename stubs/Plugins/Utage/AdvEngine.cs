// Stand-in for the Utage visual-novel plug-in: the engine that plays a scenario label, its parameters,
// its UI and sound managers, the choices it offers and its cache folder. Written from the game's calls.
//
// A label is the placeholder file <label>.txt under ScenarioUrl, kept in SdkTemporaryCachePath once
// fetched. One row a line, the command first:
//   Text <text>                           shown in the message window and logged; goes on after 1 s
//   Voice <character> <file>              run through the game's AdvCommandVoice
//   SendMessage <object> <name> <arg>     OnDoCommand to that object, held while its OnWait sets IsWait
//   Selection <choice>/<choice>/...       offered through SelectionsOffered; waits for Select
// The end of the file ends the scenario (ScenarioEnded).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Utage
{
    public class AdvEngine : MonoBehaviour
    {
        const string ScenarioUrl = "https://cdn.studio.example/farm/Scenario/";

        [SerializeField] Text messageWindow;

        readonly AdvSettingDataManager dataManager = new AdvSettingDataManager();
        AdvSelection selected;

        public AdvParamManager Param { get; } = new AdvParamManager();

        public AdvUiManager UiManager { get; } = new AdvUiManager();

        public AdvSoundManager SoundManager { get; } = new AdvSoundManager();

        /// <summary>The choices of a Selection row; the scenario waits until one is passed to Select.</summary>
        public event Action<List<AdvSelection>> SelectionsOffered;

        public event Action ScenarioEnded;

        public void JumpScenario(string label)
        {
            StopAllCoroutines();
            StartCoroutine(Play(label));
        }

        public void Select(AdvSelection selection) { selected = selection; }

        IEnumerator Play(string label)
        {
            var cached = Path.Combine(FileIOManagerBase.SdkTemporaryCachePath, label + ".txt");
            if (!File.Exists(cached))
            {
                var www = new WWW(ScenarioUrl + label + ".txt");
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.LogError("Scenario " + label + ": " + www.error);
                    yield break;
                }
                Directory.CreateDirectory(FileIOManagerBase.SdkTemporaryCachePath);
                File.WriteAllText(cached, www.text);
            }
            foreach (var line in File.ReadAllLines(cached).Where(l => l.Trim() != string.Empty))
            {
                var words = line.Trim().Split(new[] { ' ' }, 2);
                var rest = words.Length > 1 ? words[1] : string.Empty;
                switch (words[0])
                {
                    case "Text":
                        messageWindow.text = rest;
                        Debug.Log("Text: " + rest);
                        yield return new WaitForSeconds(1f);
                        break;
                    case "Voice":
                        new AdvCommandVoice(new StringGridRow(line.Trim().Split(' ')), dataManager).DoCommand(this);
                        break;
                    case "SendMessage":
                        var args = rest.Split(' ');
                        var target = GameObject.Find(args[0]);
                        var command = new AdvCommandSendMessage(args[1], args.Length > 2 ? args[2] : string.Empty);
                        target.SendMessage("OnDoCommand", command);
                        target.SendMessage("OnWait", command);
                        while (command.IsWait)
                        {
                            yield return null;
                            target.SendMessage("OnWait", command);
                        }
                        break;
                    case "Selection":
                        selected = null;
                        Debug.Log("Selection: " + rest);
                        if (SelectionsOffered != null) SelectionsOffered(rest.Split('/').Select(text => new AdvSelection(text.Trim())).ToList());
                        while (selected == null) yield return null;
                        Debug.Log("Selected: " + selected.Text);
                        break;
                }
            }
            Debug.Log("Scenario end: " + label);
            if (ScenarioEnded != null) ScenarioEnded();
        }
    }

    public class AdvSelection
    {
        public AdvSelection(string text) { Text = text; }

        public string Text { get; private set; }
    }

    /// <summary>The scenario's parameters: only those declared here can be set.</summary>
    public class AdvParamManager
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object> { { "player_name", string.Empty } };

        public bool TrySetParameter(string name, object value)
        {
            if (!parameters.ContainsKey(name)) return false;
            parameters[name] = value;
            return true;
        }

        public object GetParameter(string name) { return parameters[name]; }
    }

    public class AdvUiManager
    {
        public bool IsInputFieldWindow { get; set; }
    }

    public class AdvSoundManager
    {
        public void PlayVoice(string characterLabel, AssetFile file) { Debug.Log("PlayVoice: " + characterLabel + " " + file.FileName); }
    }

    public static class FileIOManagerBase
    {
        /// <summary>The engine's cache of downloaded scenarios; the game's data repair deletes it.</summary>
        public static string SdkTemporaryCachePath { get { return Path.Combine(Application.temporaryCachePath, "Utage"); } }
    }
}
