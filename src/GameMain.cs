/*
 * Runs one round of the duck game. The constructor loads audio, the HUD, the pond, the water
 * render targets, the player and a fixed pool of duck objects, then places a camera above and
 * behind the player. The caller must call initDuckies repeatedly until it returns true, because
 * Update only moves and counts ducks once every pool slot has been initialized. Each Update makes
 * the camera follow the player and mirrors it below the water for the reflection view. It then
 * advances the score system, the player and the ducks. A kill seen in one Update reaches the score
 * system through aliveLast on the next Update. Draw first renders two off-screen maps for the
 * water, then draws the ground, the water, the ducks, the player and the HUD.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace duckinator
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class GameMain
    {
        /// <summary>
        /// Height of the water plane, used when building the reflection clip plane; the reflected
        /// camera in Update mirrors Y about this same -0.5.
        /// </summary>
        const float waterHeight = -0.5f;

        //game variables
        private bool slow = false;
        /// <summary>
        /// Accumulates elapsed game time, so slow can only become true after more than 10 seconds
        /// have passed and the framework also reports it is running slowly.
        /// </summary>
        private TimeSpan checkUpdate = TimeSpan.Zero;

        //Game Render object
        private SpriteBatch spriteBatch;

        //Menu Content
        private ContentManager Content;

        //HighScores variables
        private ScoreSystem scoreSystem;
        /// <summary>
        /// The score font and FontPos are loaded and set, but the HUD text is drawn by
        /// ScoreSystem.Draw.
        /// </summary>
        private SpriteFont scoreFont;
        private Vector2 FontPos;
        /// <summary>
        /// Holds the number of ducks counted alive in the last Update, as text.
        /// </summary>
        private string output;

        #region Water

        Texture2D riverbed; //Ground in canvas
        Model sky;

        /// <summary>
        /// Both render targets match the back buffer size, and after drawing they are also stored
        /// in the map fields, since a RenderTarget2D is a Texture2D.
        /// </summary>
        RenderTarget2D refractionRenderTarget;
        Texture2D refractionMap;

        RenderTarget2D reflectionRenderTarget;
        Texture2D reflectionMap;
        /// <summary>
        /// View from below the water, rebuilt each Update and used for both the reflection map and
        /// the water shader.
        /// </summary>
        Matrix reflectionViewMatrix;

        Texture2D waterBump;

        // direction of the waves
        Vector3 WindDirection = new Vector3(0, 0, 1);
        public GraphicsDevice device;

        Effect waterEffect;

        Water water;
        #endregion

        //Scoring System - Constant Score item
        bool aliveLast = false;
        /// <summary>
        /// Alive count at the last recorded kill. Update lowers it by at most one per frame. For
        /// example, if two ducks die in the same frame, 148 alive against 150 records one kill, and
        /// the next frame records the second.
        /// </summary>
        int ifDead = 100;
        /// <summary>
        /// Fixed pool size; the duck array, the spawn counter and the alive count all use it.
        /// </summary>
        int numOfDuckies = 150; //Number of Duckies on the pond

        //positioning
        BoundingFrustum screenBox;

        //Map Items
        Model pond;
        /// <summary>
        /// Parent-relative bone transforms of the pond model, indexed by each mesh's parent bone in
        /// drawGround.
        /// </summary>
        Matrix[] pontTranslate;

        /// <summary>
        /// The bar's vertical offset follows the score system's kill streak, copied once per
        /// Update.
        /// </summary>
        Texture2D killStreakBar;
        int killStreakBarSize;
        #region Audio
        //Audio variables
        AudioEngine audioEngine;
        WaveBank waveBank;
        SoundBank soundBank;
        /// <summary>
        /// Looping music cue, started in LoadContent and stopped immediately in UnloadContent.
        /// </summary>
        Cue music;
        #endregion

        //Camera
        Matrix cameraProj;
        Matrix cameraView;
        Vector3 cameraPosition;

        //Player Character object
        Character dave;

        //Constant Enemy objects
        ducky[] duck;

        //Misc.
        int currentDucks = 0;

        /// <summary>
        /// Passes straight through to the score system, as getScore does.
        /// </summary>
        public TimeSpan getTimeLeft()
        {
            return scoreSystem.getTimeLeft();
        }

        public int getScore()
        {
            return scoreSystem.getScore();
        }

        /// <summary>
        /// All content is loaded inside the constructor, so the graphics device and the content
        /// manager must already be usable when it runs.
        /// </summary>
        public GameMain(GraphicsDevice graphicDevice, SpriteBatch spriteBatchT, ContentManager content, Game game)
        {
            device = graphicDevice;
            spriteBatch = spriteBatchT;
            Content = content;
            LoadContent(game);
        }

        ~GameMain()
        { }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        public void LoadContent(Game game)
        {
            // The XACT engine, wave bank and sound bank load from fixed paths; the sound bank is
            // shared by every duck and by Update's random quack.
            audioEngine = new AudioEngine(@"Content/xactProj.xgs");//Initializes Soundeffects
            waveBank = new WaveBank(audioEngine, @"Content/Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, @"Content/Sound Bank.xsb");
            // The music loops until UnloadContent stops it, so it does not go on after the round.
            music = soundBank.GetCue("MusicList");
            music.Play();

            scoreFont = Content.Load<SpriteFont>("Game/scoreFont");
            FontPos = new Vector2(50, 40);
            //Initializes scores
            scoreSystem = new ScoreSystem(Content);
            //Initializes "dead duckies"
            ifDead = numOfDuckies;

            killStreakBar = Content.Load<Texture2D>("Game/KillStreakBar");
            killStreakBarSize = 0;

            #region Water
            //Loads ground
            pond = Content.Load<Model>("Game/Pond2");

            // Bone transforms are copied once here, because drawGround reads them every frame.
            pontTranslate = new Matrix[pond.Bones.Count];
            pond.CopyBoneTransformsTo(pontTranslate);

            water = new Water(device);

            // Setup refraction
            PresentationParameters pp = device.PresentationParameters;
            // Mipmapped colour targets in the display format, with a 16-bit depth buffer so the
            // off-screen ground is depth-tested.
            refractionRenderTarget = new RenderTarget2D(device, pp.BackBufferWidth,
                pp.BackBufferHeight, true, device.DisplayMode.Format, DepthFormat.Depth16);

            // Setup reflection
            reflectionRenderTarget = new RenderTarget2D(device, pp.BackBufferWidth,
                pp.BackBufferHeight, true, device.DisplayMode.Format, DepthFormat.Depth16);

            //Loads Wave effect for rendering
            waterEffect = Content.Load<Effect>("Game/water");

            waterBump = Content.Load<Texture2D>("Game/waterbump");

            //Loads world ground
            riverbed = Content.Load<Texture2D>("Game/riverbed");
            sky = Content.Load<Model>("Game/sky");
            #endregion

            //Initializes Player
            dave = new Character(Content, game);
            dave.init();

            //Initializes Enemies - Duckies
            duck = new ducky[numOfDuckies];
            // One loaded model is shared by every duck in the pool.
            Model duckyModel = Content.Load<Model>("Game/Duck/ducky2");

            // Ducks are only constructed here; initDuckies initializes them later, one per call.
            for (int i = 0; i < numOfDuckies; i++)
            {
                duck[i] = new ducky(Content, duckyModel, soundBank);
            }

            //Sets the Camera's start position.
            cameraPosition = new Vector3(dave.getPos().X, dave.getPos().Y + 70, dave.getPos().Z + 40);

            //Created a new Camera that looks at the player, and is at a good distance.
            cameraView = Matrix.CreateLookAt(cameraPosition, dave.getPos(), Vector3.Up);
            // 45-degree field of view with near and far planes at 1 and 1000. The aspect ratio
            // comes from the display mode rather than the viewport.
            cameraProj = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45),
              device.DisplayMode.AspectRatio, 1f, 1000f);

            //Initializes the Screen map boundaries.
            screenBox = new BoundingFrustum(cameraView * cameraProj);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        public void UnloadContent()
        { music.Stop(AudioStopOptions.Immediate); Content.Unload(); }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        /// 
        public void Update(GameTime gameTime)
        {
            checkUpdate += gameTime.ElapsedGameTime;
            // For example, after 11 seconds of accumulated time in a frame the framework flags as
            // slow, slow is true; a frame at normal speed sets it back to false.
            if (gameTime.IsRunningSlowly && checkUpdate > new TimeSpan(0, 0, 10))
                slow = true;
            else
                slow = false;

            //Update Audio effects
            audioEngine.Update();

            //Updates camera start position and orientation.
            cameraPosition = new Vector3(dave.getPos().X, dave.getPos().Y + 70, dave.getPos().Z + 40);
            // The frustum is rebuilt from the new view each frame and handed to every duck's
            // update.
            cameraView = Matrix.CreateLookAt(cameraPosition, dave.getPos(), Vector3.Up);
            screenBox = new BoundingFrustum(cameraView * cameraProj);

            //Reflection stuffs
            Vector3 reflCameraPosition = cameraPosition;
            // Mirroring about the water height h gives 2h - y, which is -1 - y for h = -0.5. A
            // player at Y 0 puts the camera at 70 and its reflection at -71.
            reflCameraPosition.Y = -cameraPosition.Y + -1;

            Vector3 target = dave.getPos();
            target.Y = -dave.getPos().Y + -1;

            // A rotation of zero degrees leaves the X axis unchanged, so cameraRight is (1, 0, 0).
            Vector3 cameraRight = Vector3.Transform(new Vector3(1, 0, 0), Matrix.CreateRotationX(MathHelper.ToRadians(0)));

            // The up vector is made perpendicular to both the right axis and the mirrored view
            // direction, so CreateLookAt gets a valid, non-parallel up.
            Vector3 cameraUp = Vector3.Cross(cameraRight, target - reflCameraPosition);

            reflectionViewMatrix = Matrix.CreateLookAt(reflCameraPosition, target, cameraUp);

            // The kill flag set in the previous Update is reported now and then cleared, so each
            // kill is counted once.
            scoreSystem.Update(gameTime, aliveLast);
            aliveLast = false;

            killStreakBarSize = scoreSystem.killStreak;

            #region Player Controls
            //Checks for conditions for Character Movement; ALT: Timer
            dave.update(gameTime);
            #endregion

            //Check if any duckies are dead
            int numOfAlive = numOfDuckies;

            //Chekc for Spawning duckies
            if (currentDucks >= numOfDuckies)
            {
                // Until every duck has been spawned, no duck is updated and numOfAlive stays at
                // the full pool size.
                foreach (ducky ducks in duck)
                {
                    ducks.update(gameTime, dave, screenBox);
                    if (!ducks.getAlive())
                        numOfAlive--;
                }
            }
            
            #region Scoring System
            // A drop below the last recorded alive count means at least one duck died this frame.
            if (numOfAlive < ifDead)
            {
                ifDead--;
                aliveLast = true;
            }
            Random rng = new Random();
            // Next(100) returns 0 to 99, so values 0 and 1 give about a 2% chance of a quack each
            // Update.
            int num = rng.Next(100);
            if (num < 2)
            {
                soundBank.PlayCue("duck_1");
            }
            output = numOfAlive.ToString();
            #endregion
        }


        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public void Draw(GameTime gameTime)
        {
            // Both maps switch the render target and return to the back buffer, so they must run
            // before anything meant for the screen is drawn.
            DrawRefractionMap();
            DrawReflectionMap();

            drawGround(this.cameraView);

            // The shader gets the total time in seconds together with both views, both maps and
            // the bump texture.
            water.DrawWater((float)gameTime.TotalGameTime.TotalMilliseconds / 1000, waterEffect, cameraView, reflectionViewMatrix, cameraProj, reflectionMap, refractionMap, reflectionViewMatrix, cameraPosition, waterBump);

            //Enemies
            foreach (ducky ducks in duck)
            {
                ducks.draw(cameraView, cameraProj);
            }



            //Player Character load
            dave.draw(cameraView, cameraProj);

            //HUD
            spriteBatch.Begin();
            scoreSystem.Draw(device, spriteBatch);
            // The bar sits 150 pixels from the right edge and starts at seven eighths of the
            // height, rising 5 pixels per streak point. With a 720-pixel viewport and a streak of
            // 10, it is drawn at Y 580, at 0.3 scale and 30% alpha.
            spriteBatch.Draw(killStreakBar, new Vector2((device.Viewport.Width - 150), device.Viewport.Height / 8 * 7 - killStreakBarSize * 5), null,
            new Color(1f, 1f, 1f, 0.3f), 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            spriteBatch.End();
        }

        private void drawGround(Matrix view)
        {
            foreach (ModelMesh mesh in pond.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    // Row-vector order applies the downward move before the scale, so the pond
                    // ends up 15 × 0.4 = 6 units lower and shrunk to 40%.
                    effect.World = pontTranslate[mesh.ParentBone.Index] *
                        Matrix.CreateTranslation(new Vector3(0, -15, 0)) *
                        Matrix.CreateScale(.4f);
                    effect.PreferPerPixelLighting = true;
                    effect.TextureEnabled = true;
                    // The effect settings are written again on every call, because the same pond
                    // meshes are drawn with different views.
                    effect.EnableDefaultLighting();
                    effect.View = view;
                    effect.Projection = cameraProj;
                }

                mesh.Draw();
            }
        }

        private void drawSky(Matrix view)
        {
            foreach (ModelMesh mesh in sky.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    // The sky stays at the origin with texturing turned off; only the reflection
                    // map draws it.
                    effect.World = Matrix.Identity;
                    effect.PreferPerPixelLighting = true;
                    effect.TextureEnabled = false;
                    effect.EnableDefaultLighting();
                    effect.View = view;
                    effect.Projection = cameraProj;
                }

                mesh.Draw();
            }
        }

        // creates a plane, so that we can clip it
        private Plane CreatePlane(float height, Vector3 planeNormalDirection, Matrix currentViewMatrix, bool clipSide)
        {
            // returns a plane based on a point and a normal.
            planeNormalDirection.Normalize();
            // Starts from the plane's normal and height as a Vector4; clipSide negates all four
            // terms, which flips which side counts as in front.
            Vector4 planeCoeffs = new Vector4(planeNormalDirection, height);
            if (clipSide)
                planeCoeffs *= -1;

            Matrix worldViewProjection = currentViewMatrix * cameraProj;
            Matrix inverseWorldViewProjection = Matrix.Invert(worldViewProjection);
            // Planes are transformed by the inverse transpose of a matrix, so this moves the plane
            // from world space into clip space for the current view and projection.
            inverseWorldViewProjection = Matrix.Transpose(inverseWorldViewProjection);

            planeCoeffs = Vector4.Transform(planeCoeffs, inverseWorldViewProjection);
            Plane finalPlane = new Plane(planeCoeffs);

            return finalPlane;
        }

        protected void DrawRefractionMap()
        {
            Plane refractionClipPlane = CreatePlane(1, new Vector3(0, -1, 0), cameraView, false);

            device.SetRenderTarget(refractionRenderTarget);
            // Clears colour to black and depth to 1 so each frame's map starts empty.
            device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);

            foreach (EffectPass pass in waterEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                drawGround(cameraView);
            }

            device.SetRenderTarget(null);
            refractionMap = refractionRenderTarget;
        }

        private void DrawReflectionMap()
        {
            // Uses the mirrored view, so the map shows the scene as seen from under the water.
            Plane reflectionClipPlane = CreatePlane(waterHeight, new Vector3(0, -1, 0), reflectionViewMatrix, true);


            device.SetRenderTarget(reflectionRenderTarget);
            device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1.0f, 0);

            foreach (EffectPass pass in waterEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                drawSky(reflectionViewMatrix);
                drawGround(reflectionViewMatrix);
            }

            device.SetRenderTarget(null);
            reflectionMap = reflectionRenderTarget;
        }

        #region "duck helpers"
        /// <summary>
        /// Initializes the next duck in the pool on each call. It returns true once all ducks are
        /// initialized, and keeps returning true on later calls without doing more.
        /// </summary>
        public bool initDuckies()
        {
            if (currentDucks < numOfDuckies)
            {
                duck[currentDucks].init();
                currentDucks++;
            }

            if (currentDucks == numOfDuckies)
                return true;

            return false;
        }

        /// <summary>
        /// Checks only initialized ducks. Any duck whose position, speed, rotation and world all
        /// equal another duck's is re-placed until they differ.
        /// </summary>
        public void checkDuckies()
        {
            for (int i = 0; i < currentDucks; i++)
            {
                for (int j = 0; j < currentDucks; j++)
                    if (i != j)
                    {
                        while (duck[i].getPosition() == duck[j].getPosition() && duck[i].getSpeed() == duck[j].getSpeed() &&
                            duck[i].getRotation() == duck[j].getRotation() && duck[i].getWorld() == duck[j].getWorld())
                        {
                            duck[i].resetPos();
                        }
                    }

                // Re-places the duck until its sphere is no longer disjoint from the player's
                // world sphere; this loop stops only when resetPos produces an overlapping
                // position.
                while (dave.getWorldSphere().Contains(duck[i].getSphere()) == ContainmentType.Disjoint)
                {
                    duck[i].resetPos();
                }
            }
        }
        #endregion
    }
}
