/*
 * Drives the boot path end to end. Each test runs inside Launch.Run, builds or boots a Game, and
 * then feeds it typed commands such as "wait 3" or "btnYes click" through Do. It then checks what
 * Game.Shown, Game.Text, Game.Screen and the game's log report, or what the save classes hold
 * afterwards. Network failure is simulated by setting Application.internetReachability, and cache
 * removal by creating the cache folder and checking that it is gone.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRERA.Arukoi;
using JALRERA.GoogleSheet;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BootTests
    {
        [Fact]
        public void BootDownloadsTheBundlesAndShowsTheStartButton()
        {
            Launch.Run(() =>
            {
                var game = Game.Boot();
                // Checked straight after boot, before any wait, so the download notice must
                // already be in either the log or the screen text.
                Assert.Contains("ダウンロード中", game.Log + Game.Screen());
                game.Do("wait 3");
                Assert.True(Game.Shown("_txtTapToStart"));
                Assert.True(Game.Shown("_btnDataRecovery"));
            });
        }

        [Fact]
        public void ARegisteredPlayerStartsAtHome()
        {
            Launch.Run(() =>
            {
                Game.AtHome();
                Assert.True(Game.Shown("HomeScene"));
                Assert.Equal("0円", Game.Text("_txtFarmMoney"));
            });
        }
        [Fact]
        public void AnOldSaveIsMigratedAtBootAndThenDeleted()
        {
            Launch.Run(() =>
            {
                var game = new Game();
                SaveData.Name = "Hanako";
                // 5000000000 does not fit in an int, so this checks that the migrated Money keeps
                // the full value as an unsigned long.
                SaveData.Money = 5000000000;
                SaveData.VegetableSoils = new Dictionary<int, string> { { 2, "ID_1" } };
                SaveData.ScenarioRoots = new List<DictionaryWrapper> { DictionaryWrapper.Create(new Dictionary<int, int> { { 1, 2 } }) };
                SaveData.Save();
                // Booting the session is what migrates the old save: afterwards the old file must
                // be gone and SaveData_2 must hold the same values.
                game.Session.Boot();
                Assert.False(SaveData.IsExist);
                var save = SaveData_2.Load();
                Assert.Equal("Hanako", save.Name);
                Assert.Equal(5000000000UL, save.Money);
                // The old save used int keys (2 and 1); after migration the same entries are read
                // back under string keys.
                Assert.Equal("ID_1", save.VegetableSoils["2"]);
                Assert.Equal(2, save.ScenarioRoots.Single()["1"]);
            });
        }

        [Fact]
        public void AFailedDownloadOffersARetryThatWorksOnceTheNetworkIsBack()
        {
            Launch.Run(() =>
            {
                var game = new Game();
                // Set to NotReachable before Boot so the first download fails. It is set back
                // before btnYes is pressed, so the retry succeeds.
                Application.internetReachability = NetworkReachability.NotReachable;
                game.Session.Boot();
                game.Do("wait 2");
                Assert.Contains("初期データのダウンロードに失敗しました", Game.Text("txtTitle"));
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                game.Do("btnYes click", "wait 3");
                Assert.True(Game.Shown("_txtTapToStart"));
            });
        }

        [Fact]
        public void DataRepairDeletesTheCachesAndBringsTheStartButtonBack()
        {
            Launch.Run(() =>
            {
                var game = Game.Boot().Do("wait 3");
                // Creating the cache folder first lets the assertions below see data repair delete
                // it.
                Directory.CreateDirectory(Utage.FileIOManagerBase.SdkTemporaryCachePath);
                game.Do("_btnDataRecovery click", "btnYes click");
                // Straight after confirming, the start button stays hidden until the re-download
                // ends during the later wait.
                Assert.False(Game.Shown("_txtTapToStart"));
                Assert.False(Directory.Exists(Utage.FileIOManagerBase.SdkTemporaryCachePath));
                game.Do("wait 3");
                Assert.True(Game.Shown("_txtTapToStart"));
                Assert.True(Game.Shown("_btnDataRecovery"));
            });
        }
    }
}
