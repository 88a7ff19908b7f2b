/*
 * Entry passed to GameSystem.SaveHighScore when a run ends, with Name set to the gamer tag and
 * Points to the meters reached.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

#endregion

namespace Falling
{
    // Holds a player's name and score
    public class HighScore
    {
        public string Name;
        public int Points;

        public HighScore()
        {
        }

        public HighScore(string name, int points)
        {
            this.Name = name;
            this.Points = points;
        }
    }
}
