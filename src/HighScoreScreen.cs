/*
 * Reads the saved scores through Game1's ScoreParser when the screen is added, draws them as a
 * name column and a score column under a heading, and leaves on a new select or cancel press. The
 * text color is multiplied by TransitionAlpha, so the list fades in and out over the half-second
 * transitions.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace duckinator
{
    /// <summary>
    /// Lists the saved high scores, best first, over the menus' background. Select or cancel
    /// goes back.
    /// </summary>
    class HighScoreScreen : GameScreen
    {
        List<HighScore> highScores;

        public HighScoreScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            highScores = ((Game1)ScreenManager.Game).ScoreParser.loadFile();
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Cancel is checked only when select is false; either one starts the transition off.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex) ||
                input.IsMenuCancel(ControllingPlayer, out playerIndex))
                ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Color color = Color.White * TransitionAlpha;
            // The x coordinate starts 200 pixels left of centre: on a 1280-wide viewport names go
            // at 440 and scores at 790.
            Vector2 position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - 200, 100);

            spriteBatch.Begin();
            spriteBatch.DrawString(font, "High Scores", position, color);

            foreach (HighScore highScore in highScores)
            {
                // Y moves down before each row, so the first score sits one line below the
                // heading.
                position.Y += font.LineSpacing;
                spriteBatch.DrawString(font, highScore.Name, position, color);
                spriteBatch.DrawString(font, highScore.Score.ToString(), position + new Vector2(350, 0), color);
            }

            spriteBatch.End();
        }
    }
}
