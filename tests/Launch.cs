using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRERA.GoogleSheet;
using Start;
using UnityEngine;
using UnityEngine.UI;

// Mono creates and unloads application domains unsafely from several threads at once, so launches run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each launch of the game runs in an application domain of its own, so the game's statics start anew as
    /// they do when the app starts; launches that share a data folder see each other's saves.
    /// </summary>
    public static class Launch
    {
        public static string NewDataFolder()
        {
            return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        }

        public static void Run(CrossAppDomainDelegate body)
        {
            var folder = NewDataFolder();
            try { Run(folder, body); }
            finally { if (Directory.Exists(folder)) Directory.Delete(folder, true); }
        }

        /// <summary>A failure inside the launch comes back as its text: assertion exceptions don't cross domains.</summary>
        public static void Run(string dataFolder, CrossAppDomainDelegate body)
        {
            var domain = AppDomain.CreateDomain("launch", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            domain.SetData("data", dataFolder);
            domain.SetData("body", body);
            try
            {
                domain.DoCallBack(RunBody);
                var failure = (string)domain.GetData("failure");
                if (failure != null) throw new Xunit.Sdk.XunitException(failure);
            }
            finally { AppDomain.Unload(domain); }
        }

        static void RunBody()
        {
            try { ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("body"))(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }
    }

    /// <summary>The start's session inside a launch, with the console output kept for the assertions.</summary>
    public class Game
    {
        public readonly Session Session;
        readonly StringWriter output = new StringWriter();

        public Game()
        {
            Console.SetOut(output);
            Session = new Session((string)AppDomain.CurrentDomain.GetData("data"));
        }

        public static Game Boot()
        {
            var game = new Game();
            game.Session.Boot();
            return game;
        }

        /// <summary>
        /// A registered player past the tutorial, whose route holds the current charm level's episode, with today's
        /// notice, tips, text ad and login bonus already seen: the launch ends at Home with nothing shown over it.
        /// The setup may change the save first.
        /// </summary>
        public static Game AtHome(Action<SaveData_2> setup = null)
        {
            var game = new Game();
            PlayerPrefs.SetString("Key_TutorialScene", "Completed");
            foreach (var key in new[] { "PrefKey.Informations", "PrefKey.Tips", "PrefKey.TextAD" })
                PlayerPrefs.SetString(key, DateTime.Now.ToShortDateString());
            var save = new SaveData_2 { Name = "Hanako", LastLogin = DateTime.Now };
            save.ScenarioRoots.Last()["1"] = 0;
            if (setup != null) setup(save);
            SaveData_2.Save(save);
            game.Session.Boot();
            return game.Do("wait 3", "InitalizeScene OnClickTapToStart", "wait 3");
        }

        public string Log { get { return output.ToString(); } }

        /// <summary>Runs typed commands, as the start reads them.</summary>
        public Game Do(params string[] commands)
        {
            foreach (var command in commands) Session.Execute(command);
            return this;
        }

        public static GameObject Find(string name) { return Session.Find(name); }

        public static bool Shown(string name) { return Find(name) != null; }

        /// <summary>The text of the first active object of that name.</summary>
        public static string Text(string name) { return Find(name).GetComponent<Text>().text; }

        /// <summary>Every active text, as the start's screen command prints them.</summary>
        public static string Screen()
        {
            return string.Join("\n", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled).Select(t => t.name + ": " + t.text));
        }
    }
}
