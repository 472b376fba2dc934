// The start: Unity's part and no more. It sets the engine stand-in's settings, registers the scenes,
// loads the boot scene, runs frames and turns typed commands into taps and messages.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public class Session
    {
        /// <summary>Game time run after each command.</summary>
        public const float CommandTime = 0.5f;

        /// <summary>Points the engine at the data folder and at the servers' files in stubs/web, and registers the scenes.</summary>
        public Session(string dataFolder)
        {
            var data = Path.GetFullPath(dataFolder);
            Application.persistentDataPath = data;
            Application.temporaryCachePath = Path.Combine(data, "cache");
            Player.WebFolder = Path.Combine(FindStubs(), "web");
            Application.streamingAssetsPath = Path.Combine(Player.WebFolder, "cdn.studio.example", "farm");
            Scenes.Register();
        }

        static string FindStubs()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "web"))) return Path.Combine(dir.FullName, "stubs");
            throw new DirectoryNotFoundException("stubs/web not found above " + AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>Loads the boot scene, as the player does at launch, and runs its first frames.</summary>
        public void Boot()
        {
            Player.LoadFirstScene(Scenes.Boot);
            Player.Run(CommandTime);
        }

        /// <summary>Runs one typed command and then frames for a short game time; false after quit.</summary>
        public bool Execute(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "quit":
                    Player.Quit();
                    return false;
                case "wait":
                    Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return true;
                case "screen":
                    foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled && t.text.Length > 0))
                        Console.WriteLine("[" + text.name + "] " + text.text.Replace("\n", " / "));
                    return true;
                case "pause":
                    Player.Pause(true);
                    break;
                case "resume":
                    Player.Pause(false);
                    break;
                case "key":
                    Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                default:
                    Send(words[0], words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : null);
                    break;
            }
            Player.Run(CommandTime);
            return !Player.HasQuit;
        }

        void Send(string objectName, string method, string argument)
        {
            var target = Find(objectName);
            if (target == null)
                Console.WriteLine("No active object named " + objectName);
            else if (method == "click")
            {
                var button = target.GetComponent<Button>();
                if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
                else Console.WriteLine(objectName + " has no enabled, interactable Button");
            }
            else if (method == "type")
            {
                var field = target.GetComponent<InputField>();
                field.text = argument ?? string.Empty;
                field.onEndEdit.Invoke(field.text);
            }
            else if (method != null) target.SendMessage(method, Argument(target, method, argument));
        }

        /// <summary>The first active object of that name, or with "name#2" the second.</summary>
        public static GameObject Find(string objectName)
        {
            var parts = objectName.Split('#');
            var index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                .Where(go => go.name == parts[0]).Skip(index).FirstOrDefault();
        }

        /// <summary>The typed argument in the form the receiving method takes: a number, a flag, text or an object's component.</summary>
        static object Argument(GameObject target, string method, string argument)
        {
            if (argument == null) return null;
            var parameter = target.GetComponents<MonoBehaviour>()
                .SelectMany(mb => mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.Name == method && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
            if (parameter == null || parameter == typeof(string)) return argument;
            if (typeof(Component).IsAssignableFrom(parameter)) return Find(argument)?.GetComponent(parameter);
            return Convert.ChangeType(argument, parameter, CultureInfo.InvariantCulture);
        }
    }

    public static class Program
    {
        /// <summary>The data folder comes from the first argument, else from GAME_DATA, else ./data.</summary>
        public static void Main(string[] args)
        {
            var session = new Session(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA") ?? "data");
            session.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!session.Execute(line)) return;
            Player.Quit();
        }
    }
}
