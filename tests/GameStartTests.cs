/*
 * Checks that after the first 40 frames the screen stack holds the background first and the main
 * menu second, with the menu active.
 */
using System.Linq;
using Xunit;

namespace duckinator.Tests
{
    public class GameStartTests
    {
        [Fact]
        public void StartsWithTheBackgroundAndTheMainMenu()
        {
            GameThread.Play((game, screenManager) =>
            {
                GameScreen[] screens = screenManager.GetScreens();

                Assert.IsType<BackGroundScreen>(screens[0]);
                Assert.IsType<MainMenuStageOne>(screens[1]);
                Assert.Equal(ScreenState.Active, screens[1].ScreenState);
            });
        }
    }
}
