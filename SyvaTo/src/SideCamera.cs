/*
 * Fixed perspective camera at (0, 0.5, 20) aimed at the origin, with a 45-degree view, near plane
 * 1 and far plane 500. View is rebuilt from Position and Target on each Update, before the base
 * update runs.
 */
using Microsoft.Xna.Framework;

namespace SyvaTo
{
    public class SideCamera : Camera
    {
        public SideCamera(GameScreen Parent)
            : base(Parent)
        {
            Projection = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(45), Engine.AspectRatio, 1.0f, 500.0f);

            Position = new Vector3(0.0f, 0.5f, 20.0f);
            Target = new Vector3(0.0f);
        }


        /// <summary>
        /// Leaves Projection unset; DeserializeData builds it.
        /// </summary>
        public SideCamera()
        { 
        }

        public override void Update()
        {
            View = Matrix.CreateLookAt(Position, Target, Vector3.Up);
            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
        }

        public override void DeserializeData()
        {
            base.DeserializeData();
            // Rebuilt after the base load so it follows the current Engine.AspectRatio.
            Projection = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(45), Engine.AspectRatio, 1.0f, 500.0f);
        }
    }
}
