/*
 * Checks the high-score file through ScoreParser. Each test points XDG_DATA_HOME at a new
 * temporary folder, so it starts with no saved scores. One test saves two records, plays a round
 * to its end and reads the file back with a new parser; the other checks the empty read and the
 * file's layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace duckinator.Tests
{
    public class HighScoreTests
    {
        /// <summary>
        /// A fresh per-user folder, so the saved scores start missing.
        /// </summary>
        static string NewSaveFolder()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            // The tests expect the score file to land under this folder, and the second test finds
            // it there by searching.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            return folder;
        }

        static HighScore Record(string name, int score)
        {
            return new HighScore { Name = name, Score = score };
        }

        [Fact]
        public void ARoundsScoreIsSavedBestFirstAndReadBackAfterARestart()
        {
            NewSaveFolder();
            GameThread.Play((game, screenManager) =>
            {
                game.ScoreParser.saveFile(new List<HighScore> { Record("bob", 1), Record("ann", 5) });
                GameplayScreen round = GameplayTests.StartRound(screenManager);
                // One 2-minute step is expected to end a round that had no catches, adding a score
                // of 0 under the user's name.
                round.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMinutes(2)), false, false);

                Assert.IsType<HighScoreScreen>(screenManager.GetScreens().Last());
                List<HighScore> saved = new XMLScoreParser(game).loadFile();
                // Saved as bob 1 then ann 5, the records come back sorted best first, with the new
                // 0 last.
                Assert.Equal(new[] { "ann", "bob", Environment.UserName }, saved.Select(h => h.Name));
                Assert.Equal(new[] { 5, 1, 0 }, saved.Select(h => h.Score));
            });
        }

        [Fact]
        public void AMissingFileIsAnEmptyListAndEachRecordIsTwoLines()
        {
            string folder = NewSaveFolder();
            GameThread.Play((game, screenManager) =>
            {
                Assert.Empty(game.ScoreParser.loadFile());

                game.ScoreParser.saveFile(new List<HighScore> { Record("ann", 5), Record("bob", 1) });

                string file = Directory.GetFiles(folder, "set1.txt", SearchOption.AllDirectories).Single();
                // Each record is written as two lines, the name and then the score.
                Assert.Equal(new[] { "ann", "5", "bob", "1" }, File.ReadAllLines(file));
            });
        }
    }
}
