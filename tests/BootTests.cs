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
    }
}
