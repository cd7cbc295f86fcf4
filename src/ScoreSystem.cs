#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace duckinator
{
    /// <summary>
    /// Keeps a round's score and time. Each caught duck is one point; catches that follow each
    /// other within a few seconds build the kill streak.
    /// </summary>
    class ScoreSystem
    {
        #region Fields

        static readonly TimeSpan roundTime = TimeSpan.FromMinutes(2);
        static readonly TimeSpan streakTime = TimeSpan.FromSeconds(3);

        SpriteFont scoreFont;

        int score;
        TimeSpan timeLeft = roundTime;
        TimeSpan sinceLastCatch;

        /// <summary>
        /// Catches in a row, each within streakTime of the one before; 0 once that time passes.
        /// </summary>
        public int killStreak;

        #endregion

        public ScoreSystem(ContentManager content)
        {
            scoreFont = content.Load<SpriteFont>("Game/scoreFont");
        }

        /// <summary>
        /// Counts the time down, stopping at zero, and scores a catch made this frame.
        /// </summary>
        public void Update(GameTime gameTime, bool caught)
        {
            timeLeft -= gameTime.ElapsedGameTime;
            if (timeLeft < TimeSpan.Zero)
                timeLeft = TimeSpan.Zero;

            sinceLastCatch += gameTime.ElapsedGameTime;

            if (caught)
            {
                score++;
                killStreak++;
                sinceLastCatch = TimeSpan.Zero;
            }
            else if (sinceLastCatch > streakTime)
                killStreak = 0;
        }

        public int getScore()
        {
            return score;
        }

        public TimeSpan getTimeLeft()
        {
            return timeLeft;
        }

        /// <summary>
        /// Writes the score at the top left and the time left at the top right, inside the
        /// caller's Begin and End.
        /// </summary>
        public void Draw(GraphicsDevice device, SpriteBatch spriteBatch)
        {
            string time = "Time: " + timeLeft.ToString(@"m\:ss");

            spriteBatch.DrawString(scoreFont, "Score: " + score, new Vector2(50, 40), Color.White);
            spriteBatch.DrawString(scoreFont, time,
                new Vector2(device.Viewport.Width - 50 - scoreFont.MeasureString(time).X, 40), Color.White);
        }
    }
}
