#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace duckinator
{
    /// <summary>
    /// The game itself: a 1280×720 window whose screens the ScreenManager runs, starting with
    /// the menus' background and the main menu.
    /// </summary>
    class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        XMLScoreParser scoreParser;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            Content.RootDirectory = "Content";

            scoreParser = new XMLScoreParser(this);

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            screenManager.AddScreen(new BackGroundScreen(), null);
            screenManager.AddScreen(new MainMenuStageOne(), null);
        }

        /// <summary>
        /// Saves and loads the high scores for the screens.
        /// </summary>
        public XMLScoreParser ScoreParser
        {
            get { return scoreParser; }
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }
    }
}
