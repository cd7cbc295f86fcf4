using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;

namespace duckinator.Tests
{
    /// <summary>
    /// MonoGame takes the first thread that uses it as its UI thread, so every test that runs
    /// the game runs on this one thread.
    /// </summary>
    static class GameThread
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static GameThread()
        {
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Starts a Game1 for some frames and hands it to the test. The game is left undisposed:
        /// MonoGame shuts its sound down for the whole process when a game is disposed.
        /// </summary>
        public static void Play(Action<Game1, ScreenManager> test)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        Game1 game = new Game1();
                        Frames(game, 40);
                        test(game, game.Components.OfType<ScreenManager>().Single());
                    }
                    catch (Exception e) { failure = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null)
                throw new Exception("on the game thread", failure);
        }

        public static void Frames(Game game, int count)
        {
            for (int i = 0; i < count; i++)
                game.RunOneFrame();
        }
    }
}
