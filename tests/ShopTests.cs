/*
 * Tests for the shop, charm items, login bonus and the share, movie, special and review rewards.
 * Most tests start a launch at Home with Game.AtHome, change the save in its setup callback, drive
 * the screen with typed commands, and then check GameManager.SaveData, the shown texts or the
 * console log. The login-day and cooldown tests call SaveData_2 methods directly, with no launch.
 */
using System;
using JALRERA.Arukoi;
using JALRERA.GoogleSheet;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Charm items, the shop, the login bonus and the share, movie, special and review rewards.</summary>
    public class ShopTests
    {
        [Fact]
        public void ACharmItemPaysFromSalaryAndItsPointsLevelUpTwiceIntoTheEpisode()
        {
            Launch.Run(() =>
            {
                // Setup runs before the save is written and the session boots, so these values are
                // what Home loads.
                var game = Game.AtHome(save => { save.Money = 20000; save.ReleaseCharmUpItems.AddRange(new[] { 2, 3 }); });
                game.Do("CharmUP click", "wait 2", "CharmItemCell(Clone)#3 click", "wait 1", "_btnDetailBuy click");
                // Salary starts at 20,000, so item 3 costs 10,000.
                Assert.Equal("給料 10,000円", Game.Text("_txtPersonalMoneyValue"));
                // The wait lets the charm points rise and the level-up episode play.
                game.Do("wait 12");
                Assert.Equal(3, GameManager.SaveData.CharmLevel);
                Assert.Equal(300, GameManager.SaveData.CharmPoint);
                // Nothing is left over: the points stop exactly at level 3, and the episode for
                // that level plays.
                Assert.Equal(0, GameManager.SurplusCharmPoint);
                Assert.Contains("Text: Episode 3", game.Log);
            });
        }

        [Fact]
        public void ACharmPurchaseReleasesTheNextItemAndTooLittleSalaryCannotBuy()
        {
            Launch.Run(() =>
            {
                // Level 2 needs its episode in the route, or Home would play it before the taps.
                // The 1,500 salary buys item 1 once but not twice.
                var game = Game.AtHome(save => { save.Money = 1500; save.CharmPoint = 20; save.CharmLevel = 2; save.ScenarioRoots[0]["2"] = 0; });
                // Item 2 is locked while the black overlay on its cell is active.
                Func<bool> secondBlack = () => Start.Scenes.Get<Image>(Game.Find("CharmItemCell(Clone)#2").GetComponent<CharmItemCell>(), "_imgBlack").gameObject.activeSelf;
                game.Do("CharmUP click", "wait 2", "CharmItemCell(Clone)#2 click", "wait 1");
                Assert.True(secondBlack());
                // A locked item opens no buy button.
                Assert.False(Game.Shown("_btnDetailBuy"));
                game.Do("CharmItemCell(Clone)#1 click", "wait 1", "_btnDetailBuy click", "wait 3");
                Assert.False(secondBlack());
                Assert.Contains(2, GameManager.SaveData.ReleaseCharmUpItems);
                // One purchase of item 1 adds 20 points (20 to 40) and takes 1,000 salary (1,500
                // to 500), and it releases item 2.
                Assert.Equal(40, GameManager.SaveData.CharmPoint);
                Assert.Equal("給料 500円", Game.Text("_txtPersonalMoneyValue"));
                game.Do("CharmItemCell(Clone)#1 click", "wait 1", "_btnDetailBuy click", "wait 3");
                // With 500 left, the second purchase changes neither the points nor the salary.
                Assert.Equal(40, GameManager.SaveData.CharmPoint);
                Assert.Equal("給料 500円", Game.Text("_txtPersonalMoneyValue"));
            });
        }

        [Fact]
        public void DiamondsComeOnlyWhenTheStorePaysAndTheFirstPackOnlyOnce()
        {
            Launch.Run(() =>
            {
                // Before PayForTests(true), the store does not pay: tapping pack 3 gives no
                // diamonds and opens no dialog.
                var game = Game.AtHome().Do("Shop click", "wait 2", "_btnBuy#3 click", "wait 2");
                Assert.Equal(0, GameManager.SaveData.Dia);
                Assert.False(Game.Shown("DefaultDialog(Clone)"));
                AndroidInAppPurchaseManager.PayForTests(true);
                game.Do("_btnBuy#3 click", "wait 2");
                Assert.Equal(6, GameManager.SaveData.Dia);
                Assert.Contains("ダイヤを 6個 追加しました", Game.Screen());
                // Pack 3 shows a first-purchase label in its dialog.
                Assert.Contains("初回のみ", Game.Screen());
                game.Do("btnYes click", "_btnBuy#1 click", "wait 2");
                // Pack 1 then adds 8 (6 to 14), and the first-purchase label is no longer on the
                // screen.
                Assert.Equal(14, GameManager.SaveData.Dia);
                Assert.Equal("14個", Game.Text("_txtDiaValue"));
                Assert.DoesNotContain("初回のみ", Game.Screen());
            });
        }

        [Fact]
        public void SupportItemsAreBoughtForDiamondsExchangedForSalaryOrUsedAtOnce()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save => { save.Dia = 11; save.FarmMoney = 1000; });
                // Each purchase is confirmed with btnYes. Item 3 is bought with diamonds, and item
                // 6 exchanges for salary.
                game.Do("Shop click", "wait 2", "ShopScene ChangeToggle ToggleSupportItem", "wait 1",
                    "_btnBuy#3 click", "btnYes click", "wait 1",
                    "_btnBuy#6 click", "btnYes click", "wait 1");
                // The purchase leaves three of item 3 in stock.
                Assert.Equal(3, GameManager.SaveData.SupportItems["3"]);
                Assert.Equal(500000ul, GameManager.SaveData.Money);
                Assert.Contains("500,000円", Game.Screen());
                // btnYes closes the result dialog. Then item 7 is tried with only 1,000 farm
                // money.
                game.Do("btnYes click", "_btnBuy#7 click", "btnYes click", "wait 1");
                Assert.Contains("農場資産が足りない", Game.Screen());
                // The refusal adds no key for item 7.
                Assert.False(GameManager.SaveData.SupportItems.ContainsKey("7"));
                // Item 1 takes the last diamonds (11 in total with item 3) and starts at once: the
                // shop closes, and Home shows the rain's timer.
                game.Do("btnYes click", "_btnBuy#1 click", "btnEvents click", "wait 2");
                Assert.Equal(0, GameManager.SaveData.Dia);
                Assert.True(GameManager.SaveData.UsingSupportItems.ContainsKey("1"));
                Assert.False(Game.Shown("ShopScene"));
                Assert.True(Game.Shown("_txtTimeValue"));
            });
        }

        [Fact]
        public void TheCowIsBoughtWithFarmMoneyAndShownAtHome()
        {
            Launch.Run(() =>
            {
                // Farm money of 100,000,500 is checked below to fall to 500, so the cow costs
                // 100,000,000.
                var game = Game.AtHome(save => save.FarmMoney = 100000500);
                Assert.False(Game.Shown("_imgCaw"));
                // no diamonds: the rain's button refuses the tap, the cow's takes farm money
                game.Do("Shop click", "wait 2", "ShopScene ChangeToggle ToggleSupportItem", "wait 1", "_btnBuy#1 click");
                Assert.False(Game.Shown("DefaultDialog(Clone)"));
                game.Do("_btnBuy#7 click", "btnYes click", "wait 2");
                // Only the cow's price is taken, and the cow then shows at Home.
                Assert.Equal(500ul, GameManager.SaveData.FarmMoney);
                Assert.True(Game.Shown("_imgCaw"));
            });
        }

        [Fact]
        public void TheNextDayShowsTheLoginBonusAndDaySevenGivesADiamond()
        {
            Launch.Run(() =>
            {
                // Yesterday's login at day 6 makes today day 7.
                var game = Game.AtHome(save => { save.LastLogin = DateTime.Now.AddDays(-1); save.CurrentLoginDay = 6; save.SerialLoginDays = 6; });
                Assert.Contains("7 日目", Game.Screen());
                // Day 7 gives the one diamond, and the Home counter shows it.
                Assert.Equal(1, GameManager.SaveData.Dia);
                Assert.Equal("1個", Game.Text("_txtDia"));
                game.Do("LoginBonusPanel(Clone) OnClickClose", "wait 2");
                Assert.False(Game.Shown("LoginBonusPanel(Clone)"));
                // a day later, the bonus waits for the app to come back from the background
                GameManager.SaveData.LastLogin = DateTime.Now.AddDays(-1);
                game.Do("pause", "wait 1");
                // Pausing alone does not bring the bonus back.
                Assert.False(Game.Shown("LoginBonusPanel(Clone)"));
                game.Do("resume", "wait 1");
                // Resuming after the day has passed brings the bonus back. Its day has wrapped
                // from 7 to 1.
                Assert.Contains("1 日目", Game.Screen());
            });
        }

        [Fact]
        public void LoginDaysAdvanceWrapAfterSevenAndRestartAfterAGap()
        {
            // Runs outside a launch, on a save that is never written.
            var save = new SaveData_2 { LastLogin = DateTime.Now.AddDays(-1), CurrentLoginDay = 3, SerialLoginDays = 3 };
            var given = 0;
            save.ProvideLoginBonus(day => given = day);
            // One day after day 3, the callback gets day 4, and both counters become 4.
            Assert.Equal(new[] { 4, 4, 4 }, new[] { given, save.CurrentLoginDay, save.SerialLoginDays });
            save.ProvideLoginBonus(day => given = day);
            // A second call on the same day still runs the callback, but with -1.
            Assert.Equal(-1, given);
            save.LastLogin = DateTime.Now.AddDays(-1);
            save.CurrentLoginDay = 7;
            save.ProvideLoginBonus(day => given = day);
            // After day 7 the current day wraps to 1, while the serial count goes on from 4 to 5.
            Assert.Equal(new[] { 1, 5 }, new[] { given, save.SerialLoginDays });
            save.LastLogin = DateTime.Now.AddDays(-2);
            save.ProvideLoginBonus(day => given = day);
            // A gap of two days resets both counters to 1.
            Assert.Equal(new[] { 1, 1 }, new[] { save.CurrentLoginDay, save.SerialLoginDays });
            save.LoginReset();
            save.ProvideLoginBonus(day => given = day);
            // After LoginReset, a call on the same day gives day 1 again.
            Assert.Equal(1, given);
        }

        [Fact]
        public void SharingGivesARainOnceADay()
        {
            Launch.Run(() =>
            {
                // The share goes out as a logged intent and gives one of item 1.
                var game = Game.AtHome().Do("ShareSNS click", "wait 1", "shareItems OnClickShareTwitter", "wait 2");
                Assert.Contains("Share intent to twi", game.Log);
                Assert.Equal(1, GameManager.SaveData.SupportItems["1"]);
                // After the reward, the share button is gone for the day.
                Assert.False(Game.Shown("ShareSNS"));
            });
        }

        [Fact]
        public void AWatchedMovieGivesARain()
        {
            Launch.Run(() =>
            {
                // The movie runs after two message pages and a confirmation. Its reward is logged,
                // and one of item 1 is given.
                var game = Game.AtHome().Do("MovieAD click", "wait 1", "MessageBox OnClickNext", "MessageBox OnClickNext", "wait 1", "btnYes click", "wait 4");
                Assert.Contains("Adfurikun: play movie reward", game.Log);
                Assert.Equal(1, GameManager.SaveData.SupportItems["1"]);
                Assert.False(Game.Shown("MovieAD"));
            });
        }

        [Fact]
        public void TheSpecialRewardRainsAtHomesStart()
        {
            Launch.Run(() =>
            {
                // A special reward last given 13 hours ago is due again when Home starts.
                Game.AtHome(save => save.LastSpecialReward = DateTime.Now.AddHours(-13));
                Assert.True(GameManager.SaveData.UsingSupportItems.ContainsKey("1"));
                // The given item is used straight away: none stays in stock, it shows as in use,
                // and its timer is shown.
                Assert.Equal(0, GameManager.SaveData.SupportItems["1"]);
                Assert.True(Game.Shown("_txtTimeValue"));
            });
        }

        [Fact]
        public void RewardCooldownsShrinkWithTheFarmLevel()
        {
            var save = new SaveData_2 { FarmLevel = 1, LastMovieReward = DateTime.Now.AddHours(-5), LastSpecialReward = DateTime.Now.AddHours(-7) };
            // At farm level 1, five hours are not enough for the movie cooldown. At level 3 they
            // are.
            Assert.False(save.CanMovieReward());
            save.FarmLevel = 3;
            Assert.True(save.CanMovieReward());
            var specials = 0;
            // Seven hours are not enough for the special reward at level 3, so the callback does
            // not run.
            save.ProvideSpecialReward(() => specials++);
            Assert.Equal(0, specials);
            save.FarmLevel = 4;
            save.ProvideSpecialReward(() => specials++);
            // At level 4 the first call runs the callback and records the time, so the second call
            // does not.
            save.ProvideSpecialReward(() => specials++);
            Assert.Equal(1, specials);
            // Giving the movie reward starts its cooldown again.
            save.ProvideMovieReward(null);
            Assert.False(save.CanMovieReward());
            save.LastShareReward = DateTime.Now;
            Assert.False(save.CanShareReward());
            save.LastShareReward = DateTime.Now.AddDays(-1);
            // The share becomes due again the next day.
            Assert.True(save.CanShareReward());
        }

        [Fact]
        public void AfterAnEpisodeTheReviewPromptGivesADiamond()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save =>
                {
                    // The review flag is set before boot, inside the setup.
                    PlayerPrefs.SetInt("PrefKey.CanReview", 1);
                    // At level 4, with episodes 2 and 3 in the route, the level-4 episode plays at
                    // Home. The following taps choose in it and accept both dialogs.
                    save.CharmPoint = 750; save.CharmLevel = 4; save.ScenarioRoots[0]["2"] = 0; save.ScenarioRoots[0]["3"] = 0;
                });
                game.Do("AdvUguiSelection(Clone)#2 click", "wait 5", "btnYes click", "wait 1", "btnYes click", "wait 1");
                // Accepting opens a URL, which shows in the log, and gives one diamond.
                Assert.Contains("OpenURL: ", game.Log);
                Assert.Equal(1, GameManager.SaveData.Dia);
                Assert.Contains("ダイヤを１つプレゼントしました", Game.Screen());
            });
        }
    }
}
