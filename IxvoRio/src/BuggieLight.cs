/*
 * Places a marker for one buggy's headlight and exposes the light's diffuse and specular colours.
 * Each Update looks the buggy up again in game.Buggies by player index. It then puts the light 40
 * units ahead along the buggy's Right axis and 10 units up, plus ten times the vertical part of
 * Right. Draw shows the marker model only on the screen render device with physics debugging
 * enabled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JigLibX.Physics;
using JigLibX.Collision;
using JigLibX.Geometry;
using JigLibX.Math;

namespace IxvoRio
{
    /// <summary>
    /// Einzelner Buggielichtstrahl
    /// </summary>
    public class BuggieLight : DrawableGameComponent
    {
        Vector3 position;
        public Vector3 Position { get { return position; } }

        Vector3 direction;
        private Vector4 diffuseLightColor = new Vector4(0.8f, 0.8f, 0.8f, 1);
        public Vector4 DiffuseLightColor { get { return diffuseLightColor; } }

        private Vector4 specularLightColor = new Vector4(0.07f, 0.07f, 0.01f, 0.3f);
        public Vector4 SpecularLightColor { get { return specularLightColor; } }

        Buggie parent;
        Game game;
        public Model lightbox;

        /// <summary>
        /// Creates a new instance of Light.
        /// </summary>
        /// <param name="_game">das game</param>
        public BuggieLight(Game _game, Model _model, Buggie _parent)
            : base(_game)            
        {
            parent = _parent;
            game = _game;
            // The start copies the body position; the first Update moves it ahead of the buggy.
            position = new Vector3(parent.Body.Position.X, parent.Body.Position.Y, parent.Body.Position.Z);
            direction = parent.Body.Orientation.Right;
            lightbox = _model;
        }

        /// <summary>
        /// Handles all updating stuff for the light like moving, scaling
        /// and so on, depending on the current state or other things.
        /// </summary>
        /// <param name="gameTime">the gameTime instance</param>
        public override void Update(GameTime gameTime)
        {
            // Looking the parent up by its player index on every update follows whichever Buggie
            // currently occupies that slot, rather than only the one passed to the constructor.
            parent = game.Buggies[(int)parent.Player];
            direction = parent.Body.Orientation.Right;
            direction.Normalize();
            // A buggy at (0, 0, 0) with Right = (1, 0, 0) puts the light at (40, 10, 0).
            position = new Vector3(parent.Body.Position.X + direction.X * 40, parent.Body.Position.Y + 10 + direction.Y * 10, parent.Body.Position.Z + direction.Z * 40);

            // run all updates
            base.Update(gameTime);
        }


        public override void Draw(GameTime gameTime)
        {
            Matrix[] transforms = new Matrix[lightbox.Bones.Count];
            lightbox.CopyAbsoluteBoneTransformsTo(transforms);
            Camera camera = ((Game)base.Game).Camera;
            foreach (ModelMesh mesh in lightbox.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    // Only the position is applied, so the marker does not rotate with the buggy.
                    effect.World = transforms[mesh.ParentBone.Index] *
                                   Matrix.CreateTranslation(position);
                    effect.View = camera.View;
                    effect.Projection = camera.Projection;
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                }
                if (game.RenderDevice == GameProperties.RENDERDEVICE.SCREEN && game.DebugPhysics.Enabled) mesh.Draw();
            }


            base.Draw(gameTime);
        }
    }
}
