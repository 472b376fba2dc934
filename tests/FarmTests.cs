/*
 * Checks the farm at Home from a registered player's start. Game.AtHome can edit the save through
 * a callback before the scene opens, and typed commands then click, leave soils or wait. Results
 * are read from GameManager.SaveData through Save, from on-screen texts, and from components
 * looked up by name. Soil contents are compared through Soils, a sorted ID list such as "1,2,3",
 * and the money texts check each worked sale amount.
 */
using System;
using System.Linq;
using JALRERA.Arukoi;
using Start;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The farm at Home: ripening and harvest, the watering can, shipping, growth while away, the farm and vegetable screens, support items.</summary>
    public class FarmTests
    {
        /// <summary>
        /// Read afresh from GameManager.SaveData on every use, so it always follows the save the
        /// game currently holds.
        /// </summary>
        static JALRERA.GoogleSheet.SaveData_2 Save { get { return GameManager.SaveData; } }

        /// <summary>The planted soils' IDs in order.</summary>
        static string Soils() { return string.Join(",", Save.VegetableSoils.Keys.Select(int.Parse).OrderBy(id => id)); }

        /// <summary>
        /// Takes the first Button on the named object or its active children; if there is none,
        /// reading interactable throws a NullReferenceException.
        /// </summary>
        static bool Interactable(string name) { return Game.Find(name).GetComponentInChildren<Button>().interactable; }

        [Fact]
        public void VegetablesRipenIntoTheLowestFreeSoilAndAHarvestIsCounted()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save => { save.VegetableSoils["1"] = "ID_1"; save.VegetableSoils["3"] = "ID_1"; });
                // Soils 1 and 3 are taken, so the one vegetable that ripens during the wait goes
                // into soil 2, the lowest free ID, not into 4.
                game.Do("wait 11");
                Assert.Equal("1,2,3", Soils());
                // Leaving a planted soil harvests it: soil 2 is freed, one crop of the level's 25
                // is counted, and its 30円 price is shown as a gain.
                game.Do("Soil2 OnPointerExit", "wait 1");
                Assert.Equal("1,3", Soils());
                Assert.Equal("1 / 25", Game.Text("_txtCropsValue"));
                Assert.Equal("↑30円", Game.Text("_txtMoeny"));
            });
        }

        [Fact]
        public void LeavingASoilWhileItsVegetableLoadsHarvestsNothing()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome();
                // The ID is set directly, without the vegetable having loaded. The harvest that
                // follows must throw nothing, leave soil 2 planted and count no crop.
                Game.Find("Soil2").GetComponent<Soil>().VagetableID = "ID_1";
                game.Do("Soil2 OnPointerExit", "wait 1");
                Assert.DoesNotContain("NullReferenceException", game.Log);
                Assert.Equal("2", Soils());
                Assert.Equal("0 / 25", Game.Text("_txtCropsValue"));
            });
        }

        [Fact]
        public void WateringFillsTheMeterABubbleAddsFiveAndAFullMeterRipensEveryFreeSoil()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome();
                var meter = Scenes.Get<Image>(Game.Find("WateringCans").GetComponent<WateringCans>(), "_imgWaterMater");
                // One round is five can clicks, each adding 0.01, plus a pop of the bubble that
                // the fifth click spawns, which adds 0.05: 0.05 + 0.05 = 0.1 of the meter.
                var water = Enumerable.Repeat("WateringCans click", 5).Concat(new[] { "BubbleEffect(Clone) OnClickBubble" }).ToArray();
                game.Do(water.Take(4).ToArray());
                Assert.Equal(0.04f, meter.fillAmount, 3);
                Assert.False(Game.Shown("BubbleEffect(Clone)"));
                game.Do(water[4]);
                Assert.True(Game.Shown("BubbleEffect(Clone)"));
                game.Do(water[5]);
                Assert.Equal(0.1f, meter.fillAmount, 3);
                // Nine rounds in all bring the meter to 0.9. The soil count is only bounded, not
                // fixed, so ripening during the rounds does not break the test.
                for (var round = 0; round < 8; round++) game.Do(water);
                Assert.InRange(Save.VegetableSoils.Count, 1, 9);
                // The tenth round fills the meter to 1. It resets to 0 and every free soil ripens,
                // planting all ten soils of level 1.
                game.Do(water);
                Assert.Equal(0f, meter.fillAmount);
                Assert.Equal("1,2,3,4,5,6,7,8,9,10", Soils());
            });
        }

        [Fact]
        public void AFullTruckShipsItsLoadAndSplitsTheSaleByTheFarmsRateRoundingBothSharesUp()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save =>
                {
                    save.FarmLevel = 2;
                    // 48 crops of 30円 and one of 35円 make 49 crops worth 1,475円. Harvesting Soil1
                    // adds the 50th crop (30円), filling level 2's truck at 1,505円.
                    save.VegetableCrops.AddRange(Enumerable.Repeat(30, 48).Concat(new[] { 35 }));
                    save.VegetableSoils["1"] = "ID_1";
                });
                Assert.Equal("49 / 50", Game.Text("_txtCropsValue"));
                game.Do("Soil1 OnPointerExit", "wait 2");
                // 1,505円 at level 2's 10 %: 1,354.5 and 150.5.
                Assert.Equal("1,355円", Game.Text("_txtFarmMoney"));
                Assert.Equal("151円", Game.Text("_txtPersonalMoney"));
                Assert.Equal("0 / 50", Game.Text("_txtCropsValue"));
            });
        }

        [Fact]
        public void ARateUpItemStandsByUntilTheShipmentMultipliesItAndIsUsedUp()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save =>
                {
                    save.SupportItems["4"] = 1;
                    // 24 crops of 29円 are 696円. Harvesting Soil1 brings the load to 25, level 1's
                    // full truck, at 726円.
                    save.VegetableCrops.AddRange(Enumerable.Repeat(29, 24));
                    save.VegetableSoils["1"] = "ID_1";
                });
                game.Do("SupportItem click", "wait 1", "_btnUse#3 click", "btnYes click", "wait 1");
                // DateTime.MinValue is the stored start of an item that is waiting for a shipment,
                // so no remaining time is shown.
                Assert.Equal(DateTime.MinValue, Save.UsingSupportItems["4"]);
                Assert.Equal("", Game.Text("_txtTimeValue"));
                game.Do("Soil1 OnPointerExit", "wait 2");
                // 726円 ×5 at 5 %: 3,448.5 and 181.5.
                Assert.Equal("3,449円", Game.Text("_txtFarmMoney"));
                Assert.Equal("182円", Game.Text("_txtPersonalMoney"));
                // After the shipment multiplies the sale, the item is removed from the running
                // items and its status cell is no longer shown.
                Assert.Empty(Save.UsingSupportItems);
                Assert.False(Game.Shown("SupportItemStatusCell(Clone)"));
            });
        }

        [Fact]
        public void TimeAwayRipensASoilForEachTenSeconds()
        {
            Launch.Run(() =>
            {
                // 32 seconds away ripen one soil per full 10 seconds: three soils, 1 to 3.
                var game = Game.AtHome(save => save.LastLogin = DateTime.Now.AddSeconds(-32));
                Assert.Equal("1,2,3", Soils());
                game.Do("pause");
                // Moving the pause time 22 seconds earlier makes the pause last about 22 seconds,
                // which ripens two more soils, 4 and 5.
                GameManager.PauseDateTime = GameManager.PauseDateTime.AddSeconds(-22);
                game.Do("resume");
                Assert.Equal("1,2,3,4,5", Soils());
            });
        }

        [Fact]
        public void BuyingTheNextFarmPaysFromFarmMoneyAndEnablesMoreSoils()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save => save.FarmMoney = 60000);
                game.Do("Farm click", "wait 1", "_btnFarm#2 click");
                Assert.Equal("6<size=40>UP!!</size>", Game.Text("_txtDetailSoilUPValue"));
                // Level 2 costs 50,000円 of the 60,000円, leaving 10,000円. It raises the truck to 50
                // and the soils from 10 to 16, so Soil16 is enabled and Soil17 is not.
                game.Do("_btnDetailBuy click", "wait 1");
                Assert.Equal(2, Save.FarmLevel);
                Assert.Equal("10,000円", Game.Text("_txtFarmMoney"));
                Assert.Equal("0 / 50", Game.Text("_txtCropsValue"));
                Assert.Contains("_txtValue: 10 → 16", Game.Screen());
                game.Do("btnYes click");
                Assert.True(Game.Find("Soil16").GetComponent<Button>().enabled);
                Assert.False(Game.Find("Soil17").GetComponent<Button>().enabled);
            });
        }

        [Fact]
        public void TheFirstBuyStocksAVegetableAndTheNextOnesRaiseItsRank()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save => save.FarmMoney = 15000);
                game.Do("Vegetables click", "wait 1", "VegetableItemCell(Clone)#2 click");
                Assert.Equal("未入荷", Game.Text("_txtDetailRankValue"));
                // One buy takes vegetable 1 to rank 2, so it starts at rank 1 in the starting
                // save. The two buys together cost 10,000円 of the 15,000円.
                game.Do("_btnDetailBuy click", "VegetableItemCell(Clone)#1 click", "_btnDetailBuy click");
                Assert.Equal("Rank 2", Game.Text("_txtDetailRankValue"));
                Assert.Equal("5,000円", Game.Text("_txtFarmMoneyValue"));
                Assert.Equal(1, Save.VegetableRanks["2"]);
                Assert.Equal(2, Save.VegetableRanks["1"]);
            });
        }

        [Fact]
        public void RainRipensFastUntilItsTimeIsUp()
        {
            Launch.Run(() =>
            {
                var game = Game.AtHome(save => save.SupportItems["1"] = 1);
                game.Do("SupportItem click", "wait 1", "_btnUse#1 click", "btnYes click", "wait 2");
                Assert.Equal(0, Save.SupportItems["1"]);
                Assert.InRange(int.Parse(Game.Text("_txtTimeValue")), GameData.RainyLimitSeconds - 5, GameData.RainyLimitSeconds);
                // During rain, all ten soils are planted within the two-second wait.
                Assert.Equal(10, Save.VegetableSoils.Count);
                Assert.True(Game.Shown("_imgRainyEffectBackground"));
                // Setting the start back by the full rain time makes the next wait find it over:
                // the item is dropped and the rain effect is hidden.
                Save.UsingSupportItems["1"] = DateTime.Now.AddSeconds(-GameData.RainyLimitSeconds);
                game.Do("wait 1");
                Assert.Empty(Save.UsingSupportItems);
                Assert.False(Game.Shown("_imgRainyEffectBackground"));
            });
        }

        [Fact]
        public void ShortFarmMoneyTheTopRankAndTooSmallAFarmRefuseTheBuy()
        {
            Launch.Run(() =>
            {
                // 49,999円 is one short of the 50,000円 that level 2 costs, so the level and the
                // money stay as they are.
                Game.AtHome(save => save.FarmMoney = 49999).Do("Farm click", "wait 1", "_btnFarm#2 click", "_btnDetailBuy click", "wait 1");
                Assert.Equal(1, Save.FarmLevel);
                Assert.Equal(49999UL, Save.FarmMoney);
            });
            // A second, separate run with its own save.
            Launch.Run(() =>
            {
                var game = Game.AtHome(save => { save.FarmMoney = 4999; save.VegetableRanks["1"] = 5; });
                // The buy of vegetable 2 fails at 4,999円, vegetable 1 at rank 5 shows the
                // top-quality text with no buy button, and vegetable 5 asks for farm level 2. In
                // all three cases nothing is paid and no rank changes.
                game.Do("Vegetables click", "wait 1", "VegetableItemCell(Clone)#2 click", "_btnDetailBuy click", "VegetableItemCell(Clone)#1 click");
                Assert.Equal("最高品質！", Game.Text("_txtDetailRankValue"));
                Assert.False(Game.Shown("_btnDetailBuy"));
                game.Do("_btnDetailBuy click", "VegetableItemCell(Clone)#5 click");
                Assert.Contains("レベル2 にする必要があります", Game.Text("txtTitle"));
                Assert.Equal(4999UL, Save.FarmMoney);
                Assert.False(Save.VegetableRanks.ContainsKey("2"));
                Assert.Equal(5, Save.VegetableRanks["1"]);
            });
        }

        [Fact]
        public void TheTwoRateUpItemsShutEachOtherOut()
        {
            Launch.Run(() =>
            {
                // Item 3 is set as waiting for a shipment. While it waits, only the first support
                // cell can be used.
                var game = Game.AtHome(save => { save.UsingSupportItems["3"] = DateTime.MinValue; save.Dia = 1; });
                game.Do("SupportItem click", "wait 1");
                Assert.True(Interactable("SupportItemCell(Clone)#1"));
                Assert.False(Interactable("SupportItemCell(Clone)#2"));
                Assert.False(Interactable("SupportItemCell(Clone)#3"));
                // Buying item 4 with the one Dia adds it to stock, making 2, but the shown message
                // says the ×2 shipping price effect is still running, and item 4 is not started.
                game.Do("Shop click", "wait 1", "ShopScene ChangeToggle ToggleSupportItem", "_btnBuy#4 click", "btnEvents click");
                Assert.Contains("「野菜の出荷単価２倍」の効果が\nまだ残っている", Game.Text("txtTitle"));
                Assert.Equal(2, Save.SupportItems["4"]);
                Assert.False(Save.UsingSupportItems.ContainsKey("4"));
            });
        }
    }
}
