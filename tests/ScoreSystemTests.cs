/*
 * Checks ScoreSystem's countdown, score and streak counting by feeding Update hand-made frame
 * times. A true second argument counts as a catch.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace duckinator.Tests
{
    public class ScoreSystemTests
    {
        static GameTime Step(double seconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void TimeRunsDownAndStopsAtZero()
        {
            GameThread.Play((game, screenManager) =>
            {
                ScoreSystem scoreSystem = new ScoreSystem(game.Content);
                TimeSpan start = scoreSystem.getTimeLeft();

                scoreSystem.Update(Step(10), false);
                // A 10-second step takes exactly 10 seconds off the time left.
                Assert.Equal(start - TimeSpan.FromSeconds(10), scoreSystem.getTimeLeft());

                // This step equals the whole starting time while 10 seconds are already gone, so
                // the countdown would pass zero by 10 seconds; it is expected to stop at zero.
                scoreSystem.Update(Step(start.TotalSeconds), false);
                Assert.Equal(TimeSpan.Zero, scoreSystem.getTimeLeft());
            });
        }

        [Fact]
        public void CatchesScoreAndBuildAStreakThatFallsBack()
        {
            GameThread.Play((game, screenManager) =>
            {
                ScoreSystem scoreSystem = new ScoreSystem(game.Content);

                scoreSystem.Update(Step(0.1), true);
                // A 1-second gap between catches keeps the streak going to 2. The 10-second gap
                // below clears the streak but leaves the score.
                scoreSystem.Update(Step(1), false);
                scoreSystem.Update(Step(1), true);
                Assert.Equal(2, scoreSystem.getScore());
                Assert.Equal(2, scoreSystem.killStreak);

                scoreSystem.Update(Step(10), false);
                Assert.Equal(0, scoreSystem.killStreak);
                Assert.Equal(2, scoreSystem.getScore());
            });
        }
    }
}
