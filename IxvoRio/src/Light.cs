/*
 * Holds a scene light's position and direction and builds a view and an orthographic projection
 * from them. Update chooses the position and projection by game state and then refreshes the view.
 * The View and LookAt getters recompute the view from the current fields on every read. The marker
 * model is drawn only on the screen render device with physics debugging enabled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JigLibX.Physics;
using JigLibX.Collision;
using JigLibX.Geometry;
using JigLibX.Math;

namespace IxvoRio
{
    public class Light : DrawableGameComponent
    {
        Game game;
        Vector3 position;
        public Vector3 Position { get { return position; } }

        Vector3 direction;
        public Vector3 Direction { get { return direction; } }
        Vector3 lookAt;
        public Vector3 LookAt
        {
            // Recomputes lookAt from position and direction before returning it.
            get { UpdateView(); return lookAt; }
        }
        Vector3 up;
        public Vector3 Up { get { return up; } set { up = value; } }

        /// <summary>
        /// Gets the View matrix of the Light, calculated using the Position 
        /// as the eye, LookAt and Up before it is retrieved.
        /// </summary>
        public Matrix View
        {
            get { UpdateView(); return view; }
        }
        Matrix view;
        public Matrix Projection
        {
            get { return projection; }
        }
        private bool moveLight = false;

        /// <summary>
        /// Creates a new instance of Light.
        /// </summary>
        /// <param name="_game">das game</param>
        public Light(Game _game, Model _model)
            : base(_game)
        {
            game = _game;
            position = new Vector3(-300, 500, 300);
            // Direction is an offset, not a target: lookAt is always position + direction, so
            // (0.5, -1, 0) aims downward and toward +X, and the lookAt assigned next is replaced
            // at the first UpdateView.
            direction = new Vector3(0.5f, -1, 0);
            lookAt = new Vector3(100, 0, -300);
            up = Vector3.Up;
            lightbox = _model;


            // Orthographic volumes of 2000 by 2000 and 4400 by 4400 world units, with depth from
            // 0.1 to 10000; the wider one belongs to the IMHUEHNERSTALL state.
            projectionSauerei = Matrix.CreateOrthographic(2000, 2000, 0.1f, 10000f);

            projectionHuehnerstall = Matrix.CreateOrthographic(4400, 4400, 0.1f, 10000f);
        }
        Matrix projectionSauerei, projectionHuehnerstall, projection;

        /// <summary>
        /// Update Methode für das Licht
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            
            // Only these two states set a position and projection; in any other state both keep
            // their last values.
            if (game.Gamestate == GameProperties.GAMESTATES.INDERSAUEREI)
            {
                position = new Vector3(-300, 500, 300);
                projection = projectionSauerei;
            }

            if (game.Gamestate == GameProperties.GAMESTATES.IMHUEHNERSTALL)
            {
                position = new Vector3(100, 500, -1000);
                projection = projectionHuehnerstall;
            }

            // The view is refreshed on every update, and Update returns here while moveLight is
            // false.
            UpdateView();
            if (!moveLight)
                return;

            // When moving, X ping-pongs one unit per update: above 100 it starts counting down,
            // and below -800 it counts up again.
            if (position.X > 100)
            {
                ab = true;
            }
            else
            {
                if (position.X < -800)
                {
                    ab = false;
                }
            }

            if (!ab)
            {
                position.X += 1;
            }
            else
            {
                if (ab)
                {
                    position.X -= 1;
                }
            }
            // The light aims at the world origin; at (-300, 500, 300) the direction becomes (300,
            // -500, -300).
            direction = -position;

            // run all updates
            base.Update(gameTime);
        }
        private bool ab = false;

        public Model lightbox;
        public override void Draw(GameTime gameTime)
        {
            Matrix[] transforms = new Matrix[lightbox.Bones.Count];
            lightbox.CopyAbsoluteBoneTransformsTo(transforms);
            Camera camera = ((Game)base.Game).Camera;
            foreach (ModelMesh mesh in lightbox.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = transforms[mesh.ParentBone.Index] *
                                   Matrix.CreateTranslation(position);
                    effect.View = camera.View;
                    effect.Projection = camera.Projection;
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                }
                if (game.RenderDevice == GameProperties.RENDERDEVICE.SCREEN && game.DebugPhysics.Enabled)  mesh.Draw();
            }


            base.Draw(gameTime);
        }


        /// <summary>
        /// Updates the current view.
        /// </summary>
        private void UpdateView()
        {
            // Because lookAt is derived from direction, moving the position alone shifts the view
            // without changing where it points.
            lookAt = position + direction;
            view = Matrix.CreateLookAt(position, lookAt, up);
        }

    }
}
