/*
 * Tests for the tutorial, name entry, the episodes and their recorded choices, story and memory
 * replays, new game, and the save across a restart. Each launch either boots fresh or starts at
 * Home with Game.AtHome. Read taps through the message box after each step. Routes are
 * GameManager.SaveData.ScenarioRoots: a list of dictionaries from episode key to the index of the
 * choice made, with the current route last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRERA.Arukoi;
using JALRERA.Manager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The tutorial, the episodes and their choices, the replays, new game, and the save across a restart.</summary>
    public class StoryTests
    {
        /// <summary>Runs the commands, then taps the message box until it stays closed.</summary>
        static Game Read(Game game, params string[] commands)
        {
            game.Do(commands);
            // The limit of 80 taps keeps a box that never closes from running forever.
            for (var taps = 0; taps < 80; taps++)
            {
                // After waiting three seconds, a box that opened late is read too. Only a box
                // still absent after the wait ends the loop.
                if (!Game.Shown("MessageBox")) game.Do("wait 3");
                if (!Game.Shown("MessageBox")) break;
                game.Do("MessageBox OnClickNext");
            }
            return game;
        }

        static bool Interactable(string name) { return Game.Find(name).GetComponent<Button>().interactable; }

        [Fact]
        public void TheTutorialRunsToItsEnd()
        {
            Launch.Run(() =>
            {
                // Starts from an empty data folder, so the tutorial runs from the title screen.
                var game = Read(Game.Boot(), "wait 3", "InitalizeScene OnClickTapToStart", "wait 3", "inputFiled type Taro");
                Read(game, "Soil1 OnPointerExit", "Soil2 OnPointerExit", "Soil3 OnPointerExit");
                // Five waterings, then the bubble the watering leaves.
                Read(game, "WateringCans click", "WateringCans click", "WateringCans click", "WateringCans click", "WateringCans click", "BubbleEffect(Clone) OnClickBubble");
                Read(game, "Vegetables click");
                Read(game, "VegetableItemCell(Clone)#2 click", "_btnDetailBuy click");
                Read(game, "VegetableItemCell(Clone)#1 click", "_btnDetailBuy click");
                Read(game, "AdvUguiSelection(Clone)#2 click");
                Read(game, "ShareSNS click", "btnYes click");
                Read(game, "SupportItem click", "wait 1", "_btnUse click");
                Assert.True(Game.Shown("_rainyEffect"));
                // the rain's five minutes pass on the clock, which the rain reads
                GameManager.SaveData.UsingSupportItems["1"] = DateTime.Now.AddSeconds(-GameData.RainyLimitSeconds);
                Read(game);
                Read(game, "CharmUP click", "wait 1", "CharmItemCell(Clone) click", "_btnDetailBuy click", "wait 5");
                Read(game, "AdvUguiSelection(Clone) click");

                Assert.Equal(TutorialScene.Completed, TutorialManager.CurrentScene);
                Assert.Contains("tutorial-complete", game.Log);
                Assert.Equal(2, GameManager.SaveData.CharmLevel);
                // The tutorial leaves a single route with episode 1 at choice 1 and episode 2 at
                // choice 0, at charm level 2.
                Assert.Equal(new Dictionary<string, int> { { "1", 1 }, { "2", 0 } }, GameManager.SaveData.ScenarioRoots.Single());
            });
        }

        [Fact]
        public void ThePrologueNameEntryRefusesAnEmptyNameAndRegistersThePlayer()
        {
            Launch.Run(() =>
            {
                // Typing no name keeps the entry shown and leaves the player unregistered.
                var game = Game.Boot().Do("wait 3", "InitalizeScene OnClickTapToStart", "wait 3", "inputFiled type");
                Assert.True(Game.Shown("ParentObject"));
                Assert.False(GameManager.SaveData.IsRegister());
                game.Do("inputFiled type Taro", "wait 3");
                Assert.False(Game.Shown("ParentObject"));
                Assert.True(GameManager.SaveData.IsRegister());
                // A real name registers the player, ends Prologue1 and reaches Home.
                Assert.Contains("Scenario end: Prologue1", game.Log);
                Assert.True(Game.Shown("HomeScene"));
            });
        }

        [Fact]
        public void HomePlaysTheEpisodeOfTheCharmLevelAndRecordsItsChoiceInTheCurrentRoute()
        {
            Launch.Run(() =>
            {
                // The earlier route goes first, so the current route is still the last, holding
                // episode 1 from AtHome.
                var game = Game.AtHome(save => { save.CharmLevel = 2; save.ScenarioRoots.Insert(0, new Dictionary<string, int> { { "1", 1 } }); });
                Assert.Contains("Text: Episode 2", game.Log);
                game.Do("AdvUguiSelection(Clone)#3 click", "wait 3");
                Assert.Equal(new Dictionary<string, int> { { "1", 1 } }, GameManager.SaveData.ScenarioRoots[0]);
                // Tapping the third choice records index 2 under episode 2 in the current route
                // only. The earlier route stays as it was.
                Assert.Equal(new Dictionary<string, int> { { "1", 0 }, { "2", 2 } }, GameManager.SaveData.ScenarioRoots[1]);
                Assert.True(Game.Shown("HomeScene"));
            });
        }

        [Fact]
        public void TheStoryReplayPicksTheRecordedChoiceAndRecordsNothing()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save => { save.CharmLevel = 2; save.ScenarioRoots.Last()["2"] = 2; });
                // With one route there is nothing to remember, so Memory is hidden.
                Assert.False(Game.Shown("Memory"));
                game.Do("Story click", "wait 1");
                game.Do("_btnStory#4 click");
                // Story button 4 opens no dialog, so it cannot be replayed.
                Assert.False(Game.Shown("DefaultDialog(Clone)"));
                game.Do("_btnStory#3 click", "btnYes click", "wait 2");
                // In the replay the choices are locked, and the recorded choice, index 2, is
                // picked by itself.
                Assert.False(Interactable("AdvUguiSelection(Clone)#1"));
                game.Do("wait 3");
                Assert.Contains("Selected: Placeholder choice C", game.Log);
                // The replay leaves the route as it was.
                Assert.Equal(new Dictionary<string, int> { { "1", 0 }, { "2", 2 } }, GameManager.SaveData.ScenarioRoots.Single());
                Assert.True(Game.Shown("HomeScene"));
            });
        }

        [Fact]
        public void TheMemoryListsTheEarlierRoutesAndReplaysTheirChoices()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save => save.ScenarioRoots.Insert(0, new Dictionary<string, int> { { "1", 1 }, { "2", 0 } }));
                game.Do("Memory click", "wait 1");
                // One earlier route gives a single memory cell, the first lap.
                Assert.Equal("1周目", Game.Text("_txtMemoryNo"));
                Assert.False(Game.Shown("MemoryItemCell(Clone)#2"));
                game.Do("_btnMemory click", "wait 1");
                game.Do("_btnStory#3 click", "btnYes click", "wait 5");
                // The earlier route recorded choice 0 for episode 2, so the replay picks A.
                Assert.Contains("Selected: Placeholder choice A", game.Log);
            });
        }

        [Fact]
        public void NewGameStartsARouteKeepingWhatItsDialogLists()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save =>
                {
                    save.CharmLevel = 10; save.Dia = 5; save.Money = 900; save.FarmLevel = 2; save.VegetableRanks["2"] = 4; save.SupportItems["3"] = 1;
                    // Episodes 1 to 10 in the route make ten entries.
                    for (var level = 2; level <= 10; level++) save.ScenarioRoots.Last()[level.ToString()] = 0;
                });
                game.Do("NewGame click");
                // The dialog lists the diamonds that new game keeps.
                Assert.Contains("_txtValue: 5個", Game.Screen());
                Read(game, "btnYes click");
                var saved = GameManager.SaveData;
                // Confirming closes the full route and starts an empty one.
                Assert.Equal(new[] { 10, 0 }, saved.ScenarioRoots.Select(route => route.Count));
                Assert.Equal(new ulong[] { 0, 0 }, new[] { saved.Money, saved.FarmMoney });
                // Charm level and vegetable rank return to 1, while diamonds, farm level and item
                // 3 stay. One of item 1 is given, and episode 1 plays.
                Assert.Equal(new[] { 1, 5, 2, 1, 1, 1 }, new[] { saved.CharmLevel, saved.Dia, saved.FarmLevel, saved.VegetableRanks["2"], saved.SupportItems["3"], saved.SupportItems["1"] });
                Assert.Contains("Text: Episode 1", game.Log);
            });
        }

        [Fact]
        public void TheNewGameMenuShowsOnlyAtTheLastLevelOrTheTenthRouteAndNoKeepsTheRoute()
        {
            Launch.Run(() =>
            {
                Game.AtHome();
                // A new player at level 1 with one route gets no new-game menu.
                Assert.False(Game.Shown("NewGame"));
            });
            Launch.Run(() =>
            {
                // Ten routes show the menu even at level 1.
                var game = Game.AtHome(save => { for (var route = 1; route < 10; route++) save.ScenarioRoots.Add(new Dictionary<string, int> { { "1", 0 } }); });
                game.Do("NewGame click", "btnNo click");
                Assert.True(Game.Shown("MessageBox"));
                Read(game);
                // Saying no shows a message and keeps all ten routes.
                Assert.Equal(10, GameManager.SaveData.ScenarioRoots.Count);
            });
        }

        [Fact]
        public void TheSaveIsReadBackEqualAfterARestart()
        {
            // Both launches share this folder so the second one reads the first one's save.
            // Run(folder, ...) does not delete the folder, so the finally here does.
            var folder = Launch.NewDataFolder();
            try
            {
                Launch.Run(folder, () =>
                {
                    Game.AtHome(save =>
                    {
                        // Money above the 32-bit range, and a time with milliseconds, are both
                        // checked to come back unchanged.
                        save.Money = 5000000000; save.LastShareReward = new DateTime(2020, 1, 2, 3, 4, 5, 678);
                        save.VegetableSoils["2"] = "ID_1"; save.SupportItems["3"] = 2; save.ScenarioRoots.Add(new Dictionary<string, int> { { "1", 2 } });
                    }).Do("quit");
                    File.WriteAllText(Path.Combine(Application.persistentDataPath, "written.json"), JsonMapper.ToJson(GameManager.SaveData));
                });
                Launch.Run(folder, () =>
                {
                    var game = Game.Boot().Do("wait 3");
                    // The save loaded in the new launch serializes to the same JSON.
                    Assert.Equal(File.ReadAllText(Path.Combine(Application.persistentDataPath, "written.json")), JsonMapper.ToJson(GameManager.SaveData));
                    Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5, 678), GameManager.SaveData.LastShareReward);
                    game.Do("InitalizeScene OnClickTapToStart", "wait 3");
                    // The large amount is shown with its digits grouped.
                    Assert.Equal("5,000,000,000円", Game.Text("_txtPersonalMoney"));
                });
            }
            finally { Directory.Delete(folder, true); }
        }
    }
}
