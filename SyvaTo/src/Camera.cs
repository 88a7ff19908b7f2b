/*
 * Abstract base for cameras: it holds the view and projection matrices, position, target and
 * direction, which subclasses fill in during Update. SerializeData saves position and target after
 * the component fields, and DeserializeData restores them. A camera that is the registered Camera
 * service is flagged as such when saved, and loading it registers it again.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using JigLibX.Geometry;
using JigLibX.Math;
using JigLibX.Physics;
using JigLibX.Collision;
using JigLibX;
namespace SyvaTo
{
    /// <summary>
    /// Base camera interface for all cameras
    /// </summary>
    public abstract class Camera:Component
    {
        public Matrix View;
        public Matrix Projection;
        public Vector3 Position;
        public Vector3 Target;
        public Vector3 Direction;
        public Camera(GameScreen Parent)
            : base(Component.GenerateRandomName(), Parent)
        {
        }

        public Camera()
            : base()
        {
            
        }

        /// <summary>
        /// Updates the view matrixes (should be overidden in a child class)
        /// </summary>
        public override void Update(){
            base.Update();
        }

        /// <summary>
        /// Draws...
        /// </summary>
        public override void Draw(){
            base.Draw();
        }

        public override void SerializeData()
        {
            base.SerializeData();
            this.Data.Data.Add(new Data("Camera.Position", this.Position));
            this.Data.Data.Add(new Data("Camera.Target", this.Target));
            // IsService is set only when this camera is the registered Camera service; this method
            // never sets it back to false.
            if (Engine.Services.ContainsService(typeof(Camera)) && Engine.Services.GetService<Camera>() == this)
            {
                this.Data.IsService = true;
            }
        }

        public override void DeserializeData()
        {
            base.DeserializeData();
            
            // These keys must match the ones written by SerializeData, and the casts expect the
            // stored objects to be Vector3.
            this.Position = (Vector3)this.Data.Data["Camera.Position"].GetData().Object;
            this.Target = (Vector3)this.Data.Data["Camera.Target"].GetData().Object;
            // The saved flag decides whether loading registers this camera as the Camera service
            // again.
            if (this.Data.IsService)
            {
                Engine.Services.AddService(typeof(Camera), this);
            }
        }
    }
}
