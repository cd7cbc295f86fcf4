using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace duckinator.Tests
{
    public class GameplayTests
    {
        /// <summary>
        /// Presses a key for one frame, as the screen manager hands it to the topmost screen.
        /// </summary>
        internal static void Press(GameScreen screen, Keys key)
        {
            InputState input = new InputState();
            input.CurrentKeyboardState = new KeyboardState(key);
            screen.HandleInput(input);
        }

        /// <summary>
        /// Chooses play on the main menu and brings all the ducks in.
        /// </summary>
        internal static GameplayScreen StartRound(ScreenManager screenManager)
        {
            Press(screenManager.GetScreens().OfType<MainMenuStageOne>().Single(), Keys.Enter);
            GameplayScreen round = screenManager.GetScreens().OfType<GameplayScreen>().Single();

            for (int i = 0; i < 150; i++)
                round.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.016)), false, false);
            return round;
        }

        [Fact]
        public void PlayStartsATimedRoundOfGameMain()
        {
            GameThread.Play((game, screenManager) =>
            {
                Press(screenManager.GetScreens().OfType<MainMenuStageOne>().Single(), Keys.Enter);
                GameThread.Frames(game, 160);

                GameplayScreen round = Assert.IsType<GameplayScreen>(screenManager.GetScreens().Single());
                Assert.True(round.gameMain.initDuckies());
                Assert.InRange(round.gameMain.getTimeLeft(), TimeSpan.FromTicks(1), TimeSpan.FromMinutes(2) - TimeSpan.FromTicks(1));
            });
        }
    }
}
