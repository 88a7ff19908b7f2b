// Stand-in for the XNA Framework 3.1: GameTime. Game.Run fills it with simulated time only, so the
// "real" times equal the game times and runs are repeatable.
using System;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedGameTime)
        {
            TotalRealTime = totalRealTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalRealTime { get; private set; }
        public TimeSpan ElapsedGameTime { get; private set; }
    }
}
