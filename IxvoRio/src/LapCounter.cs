/*
 * Counts laps for each player by noticing when a buggy leaves a sphere around a fixed point after
 * having been inside it. Each counted exit updates that player's on-screen lap number and drives
 * the game clock. The first exit starts the clock, the second and third record lap times, and the
 * fourth records the last lap, stops the clock and switches the game to the results state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace IxvoRio
{
    class LapCounter
    {
        Model model;
        Matrix world;
        Vector3 center, position;
        public float radius;
        /// <summary>
        /// This per-player flag is indexed by the Player enum value and is set once the buggy is
        /// within the radius.
        /// </summary>
        bool[] inside = new bool[(int)GameProperties.PLAYERS.MAX_PLAYER_COUNT];
        Text[] lapText;
        Game game;
        /// <summary>
        /// Lap counts start at zero for every player.
        /// </summary>
        int[] laps = new int[(int)GameProperties.PLAYERS.MAX_PLAYER_COUNT];

        public int[] Laps
        {
            get { return laps; }
        }

        public Vector3 Position
        {
            get { return position; }
        }

        public float Radius
        {
            get { return radius; }
        }

        public LapCounter(Game _game, Model _model, Vector3 _position, SpriteBatch _spriteBatch, SpriteFont _font)
        {
            this.game = _game;
            this.model = _model;
            this.world = Matrix.Identity;

            // init lap text
            this.lapText = new Text[(int)GameProperties.PLAYERS.MAX_PLAYER_COUNT];          
            // Only the first two players get a text. Both are placed 154 pixels left of the
            // preferred back buffer width, 100 pixels apart vertically.
            this.lapText[0] = new Text(laps[0].ToString(), _spriteBatch, _font, new Vector2(GameProperties.Instance.PREFERREDBACKPUFFERWIDTH - 90 - 64, 25));
            this.lapText[1] = new Text(laps[1].ToString(), _spriteBatch, _font, new Vector2(GameProperties.Instance.PREFERREDBACKPUFFERWIDTH - 90 - 64, 125));

            BoundingSphere bounding = this.model.Meshes[0].BoundingSphere;
            this.position = _position;
            // The radius and centre come from the first mesh's bounding sphere in model units. The
            // distance check uses this radius around the given position, not around the sphere
            // centre.
            this.radius = bounding.Radius;
            this.center = bounding.Center;
        }

        public void Draw(Camera _camera, int _playerIndex)
        {
            lapText[_playerIndex].draw();
        }

        // update counter
        public void Update(GameTime _gameTime, Buggie _buggie)
        {
            // Calculate distance between player and counter position
            Vector3 distance = _buggie.PhysicsBody.Position - this.position;

            // if player is near counter position
            if (distance.Length() <= this.radius)
            {
                // The first frame within the radius marks the player as inside. Staying inside
                // counts nothing until the buggy leaves.
                if (!inside[(int)_buggie.Player])
                    inside[(int)_buggie.Player] = true;
            }
            else
            {
                // A lap counts on the first frame the buggy is found outside after being inside,
                // and then the flag is cleared.
                if (inside[(int)_buggie.Player])
                {
                    laps[(int)_buggie.Player]++;                 
                    // For example, the first exit starts timing, exits two and three each finish a
                    // lap, and exit four finishes the third timed lap and ends the race.
                    if (laps[(int)_buggie.Player]==1)
                    {
                        game.Clock.start(_gameTime);
                    }
                    else if (laps[(int)_buggie.Player]==2 || laps[(int)_buggie.Player]==3)
                    {
                        game.Clock.lapFinished(_gameTime);
                    }
                    else if (laps[(int)_buggie.Player]==4)
                    {
                        game.Clock.lapFinished(_gameTime);
                        game.Clock.stop(_gameTime);
                        game.Gamestate = GameProperties.GAMESTATES.RESULTS;
                    }                    

                    // The displayed text is refreshed only when a lap is counted.
                    lapText[(int)_buggie.Player].TextString = laps[(int)_buggie.Player].ToString();
                    inside[(int)_buggie.Player] = false;
                }
            }
        }
    }
}
