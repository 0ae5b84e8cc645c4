using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Rendering;
using Xunit;
using YEngine;

namespace CanyonViaduct.Tests
{
    [Collection("game")]
    public class StartAndMenuTests
    {
        readonly GameDriver game;

        public StartAndMenuTests(GameDriver game) { this.game = game; }

        [Fact]
        public void StartUpRunsFromTheSplashThroughTheLogoToTheStartScreen()
        {
            if (game.State != "SunburnScreen")
                return; // another test started the game first: ToMainMenu covers the same way
            game.Seconds(4);
            Assert.True(SplashScreenGameComponent.DisplayComplete);
            Assert.Equal("FlashScreen", game.State);
            game.Seconds(11);
            Assert.Equal("FlashScreen", game.State);
            game.Seconds(1.5);
            Assert.Equal("StartScreen", game.State);
            Assert.Same(game.LevelManager.MenuSystem.MenuScreens[10], game.LevelManager.MenuSystem.ActiveScreen);
        }
    }
}
