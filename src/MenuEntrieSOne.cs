#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace duckinator
{
    #region Menu Entry

    /// <summary>
    /// Helper class represents a single entry in a MainMenuStageOne. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    internal class MenuEntrieSOne 
    {
        #region Fields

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

        #endregion

        #region Properties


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

        #endregion

        #region Events


        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;


        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // With no subscribers this does nothing, instead of throwing NullReferenceException.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntrieSOne(string text)
        {
            this.text = text;
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MainMenuStageOne screen, bool isSelected,
                                                    GameTime gameTime)
        {
            // there is no such thing as a selected MenuEntrie
            // when one is Selected it is the focusedEntrie of the Menu Screen

            // when selected, fade the entry selection effect towards 1,
            // else towards 0
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // The fade moves 4 units per second, so it reaches full or zero within 0.25 s and is
            // clamped to 0..1.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }


        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MainMenuStageOne screen, bool isSelected,
                                                    GameTime gameTime)
        {
            // draw the entry in a pulsating color
            Color color = isSelected ? Color.Yellow : Color.White;

            // pulsate the size of the selected menu entry
            double time = gameTime.TotalGameTime.TotalSeconds;

            // This runs from 0 to 2 and repeats about every 1.05 s.
            float pulsate = (float)Math.Sin(time * 6) + 1;

            // When selectionFade is 1 the size swings from 1.0 to 1.1. When it is 0 the size stays
            // at 1.
            float scale = 1 + pulsate * 0.05f * selectionFade;

            // modify the  alpha to fade text out during transitions
            color *= screen.TransitionAlpha;

            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;

            // Only Y is offset, so position gives the left edge and the vertical center of the
            // line.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            spriteBatch.DrawString(font, text, position, color, 0,
                                    origin, scale, SpriteEffects.None, 0);
        }


        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MainMenuStageOne screen)
        {
            // The height is always one font line, independent of Text.
            return screen.ScreenManager.Font.LineSpacing;
        }


        /// <summary>
        /// Queries how wide the entry is, used for centering on the screen.
        /// </summary>
        public virtual int GetWidth(MainMenuStageOne screen)
        {
            // The width comes from the screen's font and is cast down to an int. A null Text would
            // fail.
            return (int)screen.ScreenManager.Font.MeasureString(Text).X;
        }


        #endregion
    }

    #endregion
}
