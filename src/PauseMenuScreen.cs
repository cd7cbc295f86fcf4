/*
 * Runs as a popup over the gameplay screen it was given. Resume goes through OnCancel, which
 * closes the menu. Quit opens a confirmation box, and accepting it calls ReturnToMenus on the
 * stored round.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace duckinator
{
    /// <summary>
    /// The pause menu, a popup over the round: resume, or quit after a confirmation.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        GameplayScreen gameplayScreen;

        public PauseMenuScreen(GameplayScreen gameplayScreen)
            : base("Paused")
        {
            this.gameplayScreen = gameplayScreen;

            // As a popup it does not mark the round beneath as covered, so the round keeps
            // drawing. It still takes the input focus.
            IsPopup = true;

            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit");

            resumeGameMenuEntry.Selected += OnCancel;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox =
                new MessageBoxScreen("Are you sure you want to quit this round?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            // The box answers to this menu's ControllingPlayer, not to the player in e.
            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        /// <summary>
        /// The round ends without a score.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            gameplayScreen.ReturnToMenus();
        }

        public override void Draw(GameTime gameTime)
        {
            // Fully on, the round is darkened to two thirds black; halfway through a transition,
            // to one third.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            base.Draw(gameTime);
        }
    }
}
