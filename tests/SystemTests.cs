/*
 * Each test drives the farm game end to end from Home and checks the system features: the notice,
 * tips and text ads, the other-app list, options, the back key and sound. Each test runs inside
 * Launch.Run, which can take a data folder. It usually reaches Home through Game.AtHome, whose
 * callback edits prefs or save data first. It then drives the UI with Game.Do command strings and
 * checks Game.Shown, Game.Text, Game.Screen, the log and static managers. Tests set shared static
 * state such as PlayerPrefs, Tip and TextAD indices and UnityEngine.Random before each step that
 * depends on it. The notice test reuses one folder across two runs, so the second run sees what
 * the first one stored.
 */
using System;
using System.IO;
using System.Linq;
using JALRERA.Arukoi;
using JALRERA.GoogleSheet;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The notice, tips and text ads, promotions, options, the back key, sound and music.</summary>
    public class SystemTests
    {
        /// <summary>
        /// Log line written when the notice page opens; its absence in the second run is how the
        /// notice test detects the lock.
        /// </summary>
        const string Notice = "UniWebView: show https://studio.example/app/info/index.html";

        /// <summary>
        /// Returns every AudioSource on the SoundManager object; the music test reads index 0 as
        /// the home music and index 1 as the loop effect, so component order matters.
        /// </summary>
        static AudioSource[] Sources() { return Game.Find("SoundManager").GetComponents<AudioSource>(); }

        [Fact]
        public void TheNoticeShowsAtHomeAndItsCheckboxLocksItForToday()
        {
            // The folder is shared by both runs below, and the finally deletes it recursively even
            // when an assertion fails.
            var folder = Launch.NewDataFolder();
            try
            {
                Launch.Run(folder, () =>
                {
                    // Deleting the key clears any earlier lock so the notice has to show on this
                    // first launch.
                    var game = Game.AtHome(save => PlayerPrefs.DeleteKey("PrefKey.Informations"));
                    Assert.Contains(Notice, game.Log);
                    Assert.True(Game.Shown("Toggle") && Game.Shown("btnClose"));
                    Assert.Equal(1, PlayerPrefs.GetInt("PrefKey.CanReview"));
                    // the farm waits while the notice is up
                    game.Do("wait 11");
                    Assert.Empty(GameManager.SaveData.VegetableSoils);
                    // Ticking the checkbox before closing is the step that stores the lock checked
                    // in the second run.
                    game.Do("WebViewPanel(Clone) OnClickCheckbox", "WebViewPanel(Clone) OnClickWebClose");
                    Assert.False(Game.Shown("WebViewPanel(Clone)"));
                });
                Launch.Run(folder, () =>
                {
                    // The second launch goes through the title tap instead of AtHome, so no setup
                    // callback resets the stored prefs.
                    var game = Game.Boot().Do("wait 3", "InitalizeScene OnClickTapToStart", "wait 3");
                    Assert.True(Game.Shown("HomeScene"));
                    Assert.DoesNotContain(Notice, game.Log);
                });
            }
            finally { Directory.Delete(folder, true); }
        }

        [Fact]
        public void ATipShowsAtHomeUntilClosedAndTheTextAdOpensItsLink()
        {
            Launch.Run(() =>
            {
                // seed 0 draws a tip, seed 1 the text ad
                var game = Game.AtHome(save => { PlayerPrefs.DeleteKey(Tip.PrefKeyTips); UnityEngine.Random.InitState(0); });
                // With seed 0 the first tips row is expected, and after its checkbox Tip.CanShow
                // must read false.
                Assert.Equal(Google2u.Tips.Instance.Rows[0]._Value, Game.Text("_txtValue"));
                game.Do("TipsPanel(Clone) OnClickCheckBox", "TipsPanel(Clone) Close");
                Assert.False(Game.Shown("_txtValue"));
                Assert.False(Tip.CanShow);

                // CanShow is false here and in the wrap test before a panel appears, while true in
                // the last test makes ShowTipsOrTextAD finish without showing, so this flag must
                // be false for the ad to appear.
                TextAD.CanShow = false;
                UnityEngine.Random.InitState(1);
                UIManager.ShowTipsOrTextAD(null);
                game.Do("wait 1", "TextADPanel(Clone) OnClickShowAD");
                // The expected ad is the first row whose OS column is Android.
                var ad = Google2u.TextADs.Instance.Rows.First(row => row._OS == "Android");
                Assert.Equal(ad._Value, Game.Text("_txtValue"));
                Assert.Contains("OpenURL: " + ad._URL, game.Log);
            });
        }

        [Fact]
        public void HomeListsTheOtherAppsButItselfAndOptionsListTheBanners()
        {
            Launch.Run(() =>
            {
                // the feed lists the game itself under this name
                var game = Game.AtHome(save => JALRERA.Utility.AppData.APP_NAME_SHORT = "農場ゲーム");
                // Exactly one app cell may exist, so the feed entry named like APP_NAME_SHORT must
                // have been left out.
                var app = Assert.Single(UnityEngine.Object.FindObjectsOfType<SQApps>(), cell => cell.name == "SQApps(Clone)");
                Assert.Equal("サンプルアプリ", app.txtAppTitle.text);
                Assert.True(app.imgAppIcon.enabled);
                game.Do("SQApps(Clone) OnClickURL", "Option click", "wait 1", "SQBanners(Clone) OnClickURL");
                Assert.Equal("サンプルアプリ", Game.Find("SQBanners(Clone)").GetComponent<SQBanners>().txtTitle.text);
                // Two OpenURL lines with this link are expected, one from the Home cell and one
                // from the Options banner.
                Assert.Equal(2, game.Log.Split('\n').Count(line => line.StartsWith("OpenURL: https://apps.studio.example/html/app_sample.html")));
            });
        }

        [Fact]
        public void OptionsChangeTheNameTheSwitchesAndOpenTheLinks()
        {
            Launch.Run(() =>
            {
                // The wait after Option click lets the options scene load before the name field is
                // typed into.
                var game = Game.AtHome().Do("Option click", "wait 1", "_inputNameValue type Taro", "OptionScene OnClickNameChange");
                Assert.Contains("名前を「Taro」に", Game.Screen());
                Assert.Equal("Taro", GameManager.SaveData.Name);
                // Yes confirms the name change, then each sound switch is pressed once and both
                // labels are read back.
                game.Do("btnYes click", "OptionScene OnClickSEChange", "OptionScene OnClickBGMChange", "wait 1");
                Assert.Equal("ON", Game.Text("_txtButtonSE"));
                Assert.Equal("ON", Game.Text("_txtButtonBGM"));
                // Each of the three link buttons must log its own OpenURL, and afterwards no audio
                // source may still be playing.
                game.Do("OptionScene OnClickCVTwitter", "OptionScene OnClickSinarioWeb", "OptionScene OnClickContuctUs");
                Assert.DoesNotContain(Sources(), source => source.isPlaying);
                Assert.Contains("OpenURL: " + AppData.URL_CV_TWITTER, game.Log);
                Assert.Contains("OpenURL: " + AppData.URL_SINARIO_WRITER, game.Log);
                Assert.Contains("OpenURL: mailto:" + AppData.MAIL_SUPPORT + "?subject=", game.Log);
            });
        }

        [Fact]
        public void TheBackKeyAsksToQuitAndYesSavesOnQuit()
        {
            Launch.Run(() =>
            {
                // the support-item list closes itself, which leaves Home the last scene to unload
                var game = Game.AtHome(save => save.SupportItems["1"] = 1)
                    .Do("SupportItem click", "wait 1", "_btnUse click", "btnYes click", "wait 2", "key Escape", "wait 1");
                // After the support item is used and back is pressed once, Home must be showing,
                // so the next back press reaches the quit prompt.
                Assert.True(Game.Shown("HomeScene"));
                game.Do("key Escape", "wait 1");
                Assert.Contains("を終了しますか？", Game.Screen());
                game.Do("btnNo click");
                Assert.False(Game.Shown("btnNo"));
                Assert.False(Player.HasQuit);
                // The charm value is set just before quitting so the loaded save proves that Yes
                // saved: it must hold 10.
                GameManager.SurplusCharmPoint = 10;
                game.Do("key Escape", "wait 1", "btnYes click");
                Assert.True(Player.HasQuit);
                Assert.Equal(10, SaveData_2.Load().CharmPoint);
            });
        }

        [Fact]
        public void TheBackKeyClosesWhatIsOpenBeforeLeavingTheScene()
        {
            Launch.Run(() =>
            {
                // a notice shown and closed before must not swallow the back key in another scene
                var game = Game.AtHome(save => PlayerPrefs.DeleteKey("PrefKey.Informations"))
                    .Do("WebViewPanel(Clone) OnClickWebClose", "Option click", "wait 1", "key Escape", "wait 1");
                // The first back press must close Options and return Home rather than be taken by
                // the notice closed earlier.
                Assert.False(Game.Shown("OptionScene"));
                Assert.True(GameManager.IsHomeScene);
                game.Do("key Escape", "wait 1", "key Escape", "wait 1");
                Assert.False(Game.Shown("btnNo"));
                Assert.False(Player.HasQuit);
                // With a vegetable cell opened, back first closes what is open and stays in
                // VegetableScene; only the next press leaves the scene.
                game.Do("Vegetables click", "wait 1", "VegetableItemCell(Clone) click", "key Escape", "wait 1");
                Assert.True(Game.Shown("VegetableScene"));
                game.Do("key Escape", "wait 1");
                Assert.False(Game.Shown("VegetableScene"));
            });
        }

        [Fact]
        public void HomePlaysItsMusicEffectsForTheirLengthAndTheRainLoop()
        {
            Launch.Run(() =>
            {
                // Marking the rain item as in use from now makes Home start the rain loop on the
                // second source.
                var game = Game.AtHome(save => save.UsingSupportItems[SupportItemType.Rain.ToString("D")] = DateTime.Now);
                var sources = Sources();
                Assert.True(sources[0].isPlaying && sources[0].clip.name == "home");
                Assert.True(sources[1].isPlaying && sources[1].clip.name == "rain");
                game.Do("Option click");
                // The click effect plays right after the press and is gone a second later, so an
                // effect stops after its clip length instead of looping.
                Assert.Contains(sources, source => source.isPlaying && source.clip.name == "system_ok");
                game.Do("wait 1");
                Assert.DoesNotContain(sources, source => source.isPlaying && source.clip.name == "system_ok");
            });
        }

        [Fact]
        public void TheInformationLockHoldsOnlyForToday()
        {
            Launch.Run(() =>
            {
                new Game();
                // Setting the lock and then clearing it must allow the notice again, and so must a
                // lock holding yesterday's date.
                SystemManager.SetInformation(true);
                SystemManager.SetInformation(false);
                Assert.True(SystemManager.CanShowInformation());
                PlayerPrefs.SetString("PrefKey.Informations", DateTime.Now.AddDays(-1).ToShortDateString());
                Assert.True(SystemManager.CanShowInformation());
            });
        }

        [Fact]
        public void WithoutNetworkTheNoticeShowsAnErrorAndGoesOnWhenClosed()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome();
                // The lock is cleared so ShowInformation has to try the network.
                SystemManager.SetInformation(false);
                // With no reachability the error must show without the waiting text, and Yes on it
                // must still run the close callback.
                Application.internetReachability = NetworkReachability.NotReachable;
                SystemManager.ShowInformation(true, () => Debug.Log("notice closed"));
                game.Do("wait 1");
                Assert.Contains("ネットワーク接続エラー", Game.Screen());
                Assert.DoesNotContain("しばらくお待ちください", Game.Screen());
                game.Do("btnYes click");
                Assert.Contains("notice closed", game.Log);
                Assert.False(Game.Shown("WebViewPanel(Clone)"));

                // a page that is not the notice's JSON is an error too
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                // Yes on this error must also run the callback.
                AppData.URL_JSON_INFO = "https://studio.example/app/info/index.html";
                SystemManager.ShowInformation(true, () => Debug.Log("page closed"));
                game.Do("wait 1", "btnYes click");
                Assert.Contains("page closed", game.Log);
            });
        }

        [Fact]
        public void HighlightsRestoreEveryButtonADialogReopenedWhileClosingAnswersAndTheNamedSceneUnloads()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome();
                // Two highlights in a row must leave the earlier button enabled, and ResetPickupUI
                // must re-enable the rest, Shop included.
                UIManager.PickupUI(Game.Find("Option"));
                UIManager.PickupUI(Game.Find("Vegetables"));
                Assert.True(Game.Find("Vegetables").GetComponentInChildren<Button>().enabled);
                UIManager.ResetPickupUI();
                Assert.True(Game.Find("Shop").GetComponentInChildren<Button>().enabled);

                // The dialog is shown, dismissed and shown again a frame later; the Yes callback
                // must still fire on the reopened dialog.
                var dialog = DefaultDialog.Create(DialogStyle.YesNo, "question");
                dialog.SetButtonYes(string.Empty, () => Debug.Log("answered"));
                dialog.Show();
                game.Do("wait 1");
                dialog.Dismiss();
                dialog.Show();
                game.Do("wait 1", "btnYes click");
                Assert.Contains("answered", game.Log);

                game.Do("wait 1", "SupportItem click", "wait 1");
                // Shop loads on top of the support-item scene, then SupportItem is unloaded by
                // name, which must remove only that scene and keep Shop.
                UIManager.LoadScene(SceneName.Shop, true, 0.0f, false);
                game.Do("wait 1");
                UIManager.UnloadScene(SceneName.SupportItem, 0.0f, false);
                game.Do("wait 1");
                Assert.False(Game.Shown("SupportItemScene"));
                Assert.True(Game.Shown("ShopScene"));
            });
        }

        [Fact]
        public void TipsAndTextAdsWrapAfterTheLastAndMutedOnesAreSkipped()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome();
                // With the index on the last row, showing must display that row and wrap the index
                // back to 0.
                Tip.CanShow = false;
                Tip.Index = Google2u.Tips.Instance.Rows.Count - 1;
                UnityEngine.Random.InitState(0);
                UIManager.ShowTipsOrTextAD(null);
                game.Do("wait 1");
                Assert.Equal(Google2u.Tips.Instance.Rows.Last()._Value, Game.Text("_txtValue"));
                Assert.Equal(0, Tip.Index);
                game.Do("TipsPanel(Clone) Close");

                TextAD.CanShow = false;
                // Starting from index 2, the shown ad must be the last row and the index must come
                // back to 0.
                TextAD.Index = 2;
                UnityEngine.Random.InitState(1);
                UIManager.ShowTipsOrTextAD(null);
                game.Do("wait 1");
                Assert.Equal(Google2u.TextADs.Instance.Rows.Last()._Value, Game.Text("_txtValue"));
                Assert.Equal(0, TextAD.Index);
                game.Do("TextADPanel(Clone) Close");

                // With CanShow true and seed 1 nothing is shown, and completed is read with no
                // wait, so the callback must run synchronously.
                TextAD.CanShow = true;
                var completed = false;
                UnityEngine.Random.InitState(1);
                UIManager.ShowTipsOrTextAD(() => completed = true);
                Assert.True(completed);
                Assert.False(Game.Shown("_txtValue"));
            });
        }

        [Fact]
        public void AnEffectPlaysAtMostThreeTimesAtOnceAndNoLoopWhenSoundIsOff()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome();
                // Four swing requests in one frame plus one shine: only three swing sources may
                // play, and shine still gets a source.
                for (var i = 0; i < 4; i++) SoundManager.PlaySE("swing");
                SoundManager.PlaySE("shine");
                game.Do("wait 0.1");
                Assert.Equal(3, Sources().Count(source => source.isPlaying && source.clip.name == "swing"));
                Assert.Contains(Sources(), source => source.isPlaying && source.clip.name == "shine");
                // After SwitchSound the loop request must start nothing, and only the home music
                // may still be playing.
                SoundManager.SwitchSound();
                SoundManager.PlayLoopSE("rain");
                game.Do("wait 1.5");
                Assert.DoesNotContain(Sources(), source => source.isPlaying && source.clip.name != "home");
            });
        }
    }
}
