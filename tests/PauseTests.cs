/*
 * Walks a round through pause and quit. Escape puts a pause menu on top and freezes the round's
 * timer. Down, then Enter, then Enter on the message box leaves only the background and the main
 * menu.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace duckinator.Tests
{
    public class PauseTests
    {
        [Fact]
        public void EscapePausesTheRoundAndAnAcceptedQuitGoesBackToTheMainMenu()
        {
            GameThread.Play((game, screenManager) =>
            {
                GameplayScreen round = GameplayTests.StartRound(screenManager);
                GameThread.Frames(game, 5);

                GameplayTests.Press(round, Keys.Escape);
                PauseMenuScreen pause = Assert.IsType<PauseMenuScreen>(screenManager.GetScreens().Last());
                // Five frames while paused must leave the time left unchanged.
                TimeSpan timeLeft = round.gameMain.getTimeLeft();
                GameThread.Frames(game, 5);
                Assert.Equal(timeLeft, round.gameMain.getTimeLeft());

                // Down moves to the second menu entry, which Enter is expected to turn into a
                // confirmation box.
                GameplayTests.Press(pause, Keys.Down);
                GameplayTests.Press(pause, Keys.Enter);
                GameplayTests.Press(Assert.IsType<MessageBoxScreen>(screenManager.GetScreens().Last()), Keys.Enter);
                // The 40 frames give the screens time to finish leaving before the stack is
                // counted.
                GameThread.Frames(game, 40);

                GameScreen[] screens = screenManager.GetScreens();
                Assert.Equal(2, screens.Length);
                Assert.IsType<BackGroundScreen>(screens[0]);
                Assert.IsType<MainMenuStageOne>(screens[1]);
            });
        }
    }
}
