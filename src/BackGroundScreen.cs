#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace duckinator
{
    class BackGroundScreen : GameScreen
    {
        #region Fields
        ContentManager content;
        Texture2D backgroundTexture;
        #endregion

        #region Initialization
        /// <summary>
        /// The background screen has some slightly unusual behavior patterns.
        /// It stays active all the time in a paused state, and does not
        /// support quitting from the game.
        /// </summary>
        public BackGroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Loads graphics content for this screen. The background texture is quite
        /// big, so we use our own local ContentManager to load it. This allows us
        /// to unload before going from the menus into the game itself, wheras if we
        /// used the shared ContentManager provided by the Game class, the content
        /// would remain loaded forever.
        /// </summary>
        public override void LoadContent()
        {
            // A local manager is created once and reused, so UnloadContent can drop the large
            // texture and a later LoadContent reloads it through the same manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backgroundTexture = content.Load<Texture2D>("Menu/background");
        }

        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the background screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen: it is
        /// supposed to be covered, after all! This overload forces the
        /// coveredByOtherScreen parameter to false in order to stop the base
        /// Update method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false means the base Update never sees this screen as covered, so it stays
            // on behind the menus.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // The image is stretched over the whole viewport.
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            ScreenManager.GraphicsDevice.Clear(Color.White);

            //rendering in 2d here
            spriteBatch.Begin();
            // XNA clamps float colour components to 0..1, so this tint is white at 0.9 alpha.
            spriteBatch.Draw(backgroundTexture, fullscreen,
                 new Color(50f, 50f, 50f, 0.9f));
            spriteBatch.End();

        }
        #endregion
    }
}
