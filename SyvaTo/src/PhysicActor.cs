using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace SyvaTo
{
    /// <summary>
    /// PhysicActor is a component that should be derived for all objects that uses the physics engine
    /// </summary>
    public class PhysicActor : Component
    {
        /// <summary>
        /// PhysicsObject for this Actor
        /// </summary>
        public PhysicsObject PhysicsObject;

        /// <summary>
        /// Input for this Actor
        /// </summary>
        public Input Input;
        
        /// <summary>
        /// Is Visible?
        /// </summary>
        public bool Visible = true;

        /// <summary>
        /// Use rotation still?
        /// </summary>
        public bool UseRotation;

        /// <summary>
        /// Rotation Matrix (Can be the same as a PhysicsObject)
        /// </summary>
        public Matrix Rotation;

        /// <summary>
        /// Rotation Vector
        /// </summary>
        public Vector3 RotationVector;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Object">PhysicsObject</param>
        /// <param name="Parent">Parent</param>
        public PhysicActor(PhysicsObject Object, GameScreen Parent) : base(Component.GenerateRandomName(), Parent)
        {
            this.PhysicsObject = Object;
        }


        /// <summary>
        /// Constructor 2
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="Object">PhysicsObject</param>
        /// <param name="Parent">Parent</param>
        public PhysicActor(String name, PhysicsObject Object, GameScreen Parent)
            : base(name,Parent)
        {
            this.PhysicsObject = Object;
            
            
        }

        /// <summary>
        /// Used by loading through Activator; PhysicsObject stays null until DeserializeData runs.
        /// </summary>
        public PhysicActor()
        {
        }

        /// <summary>
        /// Updates the Physic Actor
        /// </summary>
        public override void Update()
        {
            // The physics object updates first, so with UseRotation on, the orientation set below
            // replaces any rotation from the body this frame.
            this.PhysicsObject.Update();

            if (this.UseRotation)
            {
                // RotationVector holds pitch in X, yaw in Y and roll in Z, matching the yaw,
                // pitch, roll argument order.
                Rotation = Matrix.CreateFromYawPitchRoll(RotationVector.Y, RotationVector.X, RotationVector.Z);
                this.PhysicsObject.Body.Orientation = Rotation;
            }

            if (this.Input != null)
            {
                this.Input.Update();
            }
            base.Update();
        }

        /// <summary>
        /// Draws the Physic Actor
        /// </summary>
        public override void Draw()
        {
            if(this.Visible)
            {
                this.PhysicsObject.Draw();
            }
            base.Draw();
        }

        /// <summary>
        /// Disables the Physic Actor
        /// </summary>
        public override void DisableComponent()
        {
            // The physics object is disabled before the actor leaves its screen.
            this.PhysicsObject.DisableObject();
            base.DisableComponent();
        }

        /// <summary>
        /// Serializes the Data
        /// </summary>
        public override void SerializeData()
        {
            base.SerializeData();
            // Physics fields are stored under the "PhysicActor" prefix, and the same prefix has to
            // be passed back when loading.
            this.PhysicsObject.SerializeData(this.Data, "PhysicActor");
            this.Data.AddData("PhysicActor.PhysicsObject", this.PhysicsObject.GetType().ToString());
           
        }

        /// <summary>
        /// Deserializes the data
        /// </summary>
        public override void DeserializeData()
        {
            base.DeserializeData();
            // Type.GetType with a bare type name only resolves types in this assembly or mscorlib.
            Type t = Type.GetType(this.Data.GetData<String>("PhysicActor.PhysicsObject"));
            // The saved physics type needs a public parameterless constructor.
            this.PhysicsObject = (PhysicsObject)Activator.CreateInstance(t);
            this.PhysicsObject.DeserializeData(this.Data, "PhysicActor");
        }
    }
}
