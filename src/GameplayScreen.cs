#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace duckinator
{
    #region Menu Entry
    /// <summary>
    /// Event arguments carrying the index of the player who triggered the event.
    /// </summary>
    internal class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex playerIndex;
        /// <summary>
        /// Constructor.
        /// </summary>
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
           this.playerIndex = playerIndex;
        }

        /// <summary>
        /// Gets the index of the player who triggered this event.
        /// </summary>
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }

    /// <summary>
    /// A timed round. It brings the ducks in one an update, then runs GameMain until the round's
    /// time is up and goes back to the menus.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        internal GameMain gameMain;
        bool duckiesReady;

        /// <summary>
        /// The round's content has its own ContentManager, which GameMain.UnloadContent unloads.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameMain = new GameMain(ScreenManager.GraphicsDevice, ScreenManager.SpriteBatch,
                                    content, ScreenManager.Game);
        }

        public override void UnloadContent()
        {
            gameMain.UnloadContent();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The round stands still while the pause menu has the focus.
            if (otherScreenHasFocus)
                return;

            if (!duckiesReady)
            {
                duckiesReady = gameMain.initDuckies();

                if (duckiesReady)
                    gameMain.checkDuckies();
            }
            else
            {
                gameMain.Update(gameTime);

                if (gameMain.getTimeLeft() == TimeSpan.Zero)
                {
                    SaveScore();
                    ReturnToMenus();
                    ScreenManager.AddScreen(new HighScoreScreen(), ControllingPlayer);
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsPauseGame(ControllingPlayer))
                ScreenManager.AddScreen(new PauseMenuScreen(this), ControllingPlayer);
        }

        /// <summary>
        /// Adds the round's score, under the computer's user name, to the saved high scores,
        /// best first.
        /// </summary>
        void SaveScore()
        {
            XMLScoreParser scoreParser = ((Game1)ScreenManager.Game).ScoreParser;
            List<HighScore> highScores = scoreParser.loadFile();

            highScores.Add(new HighScore { Name = Environment.UserName, Score = gameMain.getScore() });
            highScores.Sort((a, b) => b.CompareTo(a));

            scoreParser.saveFile(highScores);
        }

        /// <summary>
        /// Ends the round: every screen leaves, and the menus come back with their background.
        /// </summary>
        internal void ReturnToMenus()
        {
            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new BackGroundScreen(), null);
            ScreenManager.AddScreen(new MainMenuStageOne(), null);
        }

        public override void Draw(GameTime gameTime)
        {
            // SpriteBatch leaves depth testing off; the 3D scene needs it back.
            ScreenManager.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            gameMain.Draw(gameTime);
        }
    }

    /// <summary>
    /// A single text item in a MenuScreen. The screen sets its Position each frame and raises
    /// Selected through OnSelectEntry.
    /// </summary>
    internal class MenuEntry
    {
        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        string text;

        /// <summary>
        /// Tracks a fading selection effect on the entry.
        /// </summary>
        /// <remarks>
        /// The entries transition out of the selection effect when they are deselected.
        /// </remarks>
        float selectionFade;

        /// <summary>
        /// The position at which the entry is drawn. This is set by the MenuScreen
        /// each frame in Update.
        /// </summary>
        Vector2 position;

        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets or sets the position at which to draw this menu entry.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // Raising the event with no subscribers would throw NullReferenceException, so it is
            // skipped instead.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        #region Initialization

        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected,
                                                    GameTime gameTime)
        {
            // there is no such thing as a selected MenuEntrie
            // when one is Selected it is the focusedEntrie of the Menu Screen

            // when selected, fade the entry selection effect towards 1,
            // else towards 0
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // At 4 units per second a full fade takes 0.25 s. The value is clamped to 0..1.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }

        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MenuScreen screen, bool isSelected,
                                                    GameTime gameTime)
        {
            // draw the entry in a pulsating color
            Color color = isSelected ? Color.Yellow : Color.White;

            // pulsate the size of the selected menu entry
            double time = gameTime.TotalGameTime.TotalSeconds;

            // pulsate ranges from 0 to 2, with a period of about 1.05 s (2π / 6).
            float pulsate = (float)Math.Sin(time * 6) + 1;

            // A fully selected entry scales between 1.0 and 1.1, and an unselected one stays at 1.
            float scale = 1 + pulsate * 0.05f * selectionFade;

            // modify the  alpha to fade text out during transitions
            color *= screen.TransitionAlpha;

            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;

            // The origin is half a line down, so Position.Y marks the vertical middle of the text
            // and Position.X its left edge.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            spriteBatch.DrawString(font, text, position, color, 0,
                                    origin, scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            // This is one line of the screen font whatever the text, so a multi-line Text is
            // under-reported.
            return screen.ScreenManager.Font.LineSpacing;
        }

        /// <summary>
        /// Queries how wide the entry is, used for centering on the screen.
        /// </summary>
        public virtual int GetWidth(MenuScreen screen)
        {
            // This is the measured width truncated to whole pixels. Text must not be null.
            return (int)screen.ScreenManager.Font.MeasureString(Text).X;
        }

        #endregion
    }
    #endregion
}
