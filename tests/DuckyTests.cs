/*
 * Drives one ducky against a player put at chosen places and checks whether the duck is alive and
 * how fast it is after each update. WithDuck builds the duck, its sound bank and the player inside
 * GameThread.Play, so every test body runs on the game thread with an already started game.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace duckinator.Tests
{
    public class DuckyTests
    {
        /// <summary>
        /// The player, put where the test needs it.
        /// </summary>
        class PlacedCharacter : Character
        {
            /// <summary>
            /// Calls init at once, so a player made here is ready for update without further setup.
            /// </summary>
            public PlacedCharacter(Game game) : base(game.Content, game) { init(); }

            /// <summary>
            /// Sets the position before calling update, so whatever update derives from the
            /// position matches the new place before the duck is checked.
            /// </summary>
            public void MoveTo(Vector3 place, GameTime gameTime)
            {
                position = place;
                update(gameTime);
            }
        }

        static void WithDuck(Action<ducky, PlacedCharacter, GameTime> test)
        {
            GameThread.Play((game, screenManager) =>
            {
                AudioEngine audioEngine = new AudioEngine("Content/xactProj.xgs");
                WaveBank waveBank = new WaveBank(audioEngine, "Content/Wave Bank.xwb");
                SoundBank soundBank = new SoundBank(audioEngine, "Content/Sound Bank.xsb");

                ducky duck = new ducky(game.Content, game.Content.Load<Model>("Game/Duck/ducky2"), soundBank);
                duck.init();

                // Every test gets the same frame: zero total time and 0.016 seconds elapsed, about
                // one frame at 60 per second.
                test(duck, new PlacedCharacter(game), new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.016)));
            });
        }

        static readonly BoundingFrustum screenBox = new BoundingFrustum(Matrix.Identity);

        [Fact]
        public void ADuckWhoseBodyMeetsThePlayerDies()
        {
            WithDuck((duck, dave, gameTime) =>
            {
                // A player 6 units along X from the duck is expected to count as the duck's body
                // touching the player.
                dave.MoveTo(duck.getPosition() + new Vector3(6, 0, 0), gameTime);
                duck.update(gameTime, dave, screenBox);

                Assert.False(duck.getAlive());
            });
        }

        [Fact]
        public void NoNewDuckIsCaughtFromAfar()
        {
            WithDuck((duck, dave, gameTime) =>
            {
                dave.MoveTo(new Vector3(1000, 0, 1000), gameTime);
                // A zero start direction gave a NaN world, which counts as touching the player.
                for (int i = 0; i < 2000; i++)
                {
                    // Each pass re-inits the same duck, so 2000 fresh starts are each checked
                    // against a player far away at (1000, 0, 1000).
                    duck.init();
                    duck.update(gameTime, dave, screenBox);
                    Assert.True(duck.getAlive());
                }
            });
        }

        [Fact]
        public void ADuckThatSeesThePlayerFleesFasterThenSlowsBack()
        {
            WithDuck((duck, dave, gameTime) =>
            {
                float speed = duck.getSpeed();
                // The negated Forward of the world matrix is taken as the way the duck faces, so
                // 12 units along it puts the player in front of the duck.
                Vector3 ahead = -Vector3.Normalize(duck.getWorld().Forward);

                dave.MoveTo(duck.getPosition() + ahead * 12, gameTime);
                duck.update(gameTime, dave, screenBox);
                Assert.True(duck.getAlive());
                Assert.Equal(speed * 4, duck.getSpeed());

                dave.MoveTo(new Vector3(1000, 0, 1000), gameTime);
                // Two 2.5-second steps, 5 seconds in all, with the player far away are expected to
                // bring the speed back to its starting value.
                GameTime later = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(2.5));
                duck.update(later, dave, screenBox);
                duck.update(later, dave, screenBox);
                Assert.Equal(speed, duck.getSpeed());
            });
        }
    }
}
