/*
 * Pairs a player name with a score and orders records by score, ascending.
 */
using System;
using Microsoft.Xna.Framework;

namespace duckinator
{
    class HighScore : IComparable<HighScore>
    {
        #region Fields

        /// <summary>
        /// Number of kills.
        /// </summary>
        public int Score;

        /// <summary>
        /// Name of the achiever
        /// </summary>
        public string Name;

        #endregion

        /// <summary>
        /// Sorting with the arguments swapped puts the best score first; a null argument throws.
        /// </summary>
        public int CompareTo(HighScore hs)
        {
            if (this.Score < hs.Score)
                return -1;
            else if (this.Score > hs.Score)
                return 1;
            else
                return 0;
        }
        public HighScore() { }

    }
}
