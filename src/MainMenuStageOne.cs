/*
 * Builds three entries whose Selected events lead to the handlers below. Play clears the whole
 * screen stack and starts a round. High Scores pushes a screen on top of this menu. Exit and a
 * cancel press take the same path, through the OnCancel override, which asks for confirmation
 * before the game closes.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace duckinator
{
    /// <summary>
    /// The main menu: play, high scores and exit.
    /// </summary>
    class MainMenuStageOne : MenuScreen
    {
        #region Initialization

        public MainMenuStageOne()
            : base("Main Menu")
        {
            MenuEntry playMenuEntry = new MenuEntry("Play");
            MenuEntry highScoresMenuEntry = new MenuEntry("High Scores");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            playMenuEntry.Selected += PlayMenuEntrySelected;
            highScoresMenuEntry.Selected += HighScoresMenuEntrySelected;
            // The (object, PlayerIndexEventArgs) OnCancel overload forwards to the overridden
            // OnCancel, so Exit behaves exactly like Escape.
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playMenuEntry);
            MenuEntries.Add(highScoresMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Play starts a round; the menus and their background leave.
        /// </summary>
        void PlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // GetScreens returns a copy, so screens that remove themselves at once do not disturb
            // the loop; this menu exits too. The gameplay screen is added after the loop, so it is
            // not exited.
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            // The player who chose Play becomes the controlling player of the round.
            ScreenManager.AddScreen(new GameplayScreen(), e.PlayerIndex);
        }

        void HighScoresMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // HighScoreScreen is not a popup, so while it is active this menu is told it is
            // covered and transitions to Hidden, then returns once that screen exits.
            ScreenManager.AddScreen(new HighScoreScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Exit and Escape ask before the game closes.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            MessageBoxScreen confirmExitMessageBox =
                new MessageBoxScreen("Are you sure you want to exit?");

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }

        #endregion
    }
}
