/*
 * A PhysicsObject whose collision skin is a single box, with its size and pose saved and restored
 * through SerializeData. The constructors build the body first and then the skin, because
 * SetupSkin reads the body's orientation. The parameterless constructor lets Serializer.Load
 * create the object by reflection. SideLengths reads the size back from the skin's first
 * primitive, and writing it rebuilds the skin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JigLibX.Physics;
using JigLibX.Collision;
using JigLibX.Geometry;

namespace SyvaTo
{
    public class BoxObject:PhysicsObject
    {
        public Vector3 SideLengths
        {
            get
            {
                return (CollisionSkin.GetPrimitiveLocal(0) as Box).SideLengths;
            }
            set
            {
                SetupSkin(value);
            }
        }

        public BoxObject(string ModelName, Vector3 SideLengths,Vector3 Scale, Vector3 Position) : base(ModelName)
        {
                        InitializeBody();
            SetupSkin(SideLengths); 
            this.Scale =  Scale;
            this.Position = Position;
        }

        public BoxObject(string ModelName, Vector3 SideLengths,  Vector3 Position) : base(ModelName)
        {
                        InitializeBody();
            SetupSkin(SideLengths); 
            // Here the visual scale equals the side lengths, so a (2, 1, 2) box is drawn at scale
            // (2, 1, 2).
            this.Scale = SideLengths;
            this.Position = Position;
        }
        public BoxObject()
        {
        }

       

        void SetupSkin(Vector3 SideLengths)
        {
            CollisionSkin.RemoveAllPrimitives();
            // Offsetting the box corner by half its size centres it on the body; sides (2, 4, 2)
            // put the corner at (-1, -2, -1).
            CollisionSkin.AddPrimitive(new Box(-0.5f * SideLengths, Body.Orientation,
                SideLengths), 1, PhysicsMaterial);
        }

        public override void SerializeData(SerializeData Data,string Parent)
        {
            base.SerializeData(Data, Parent);
            // Each key is the parent prefix plus a fixed suffix, such as "Box1.BoxObject.Scale"
            // for Parent "Box1". DeserializeData must read keys spelled exactly the same way.
            Data.AddData(Parent + "." + "BoxObject.SideLenghts", SideLengths);
            Data.AddData(Parent + "." + "BoxObject.Scale", Scale);
            Data.AddData(Parent + "." + "BoxObject.Position", Position);
            Data.AddData(Parent + "." + "BoxObject.Rotation", Rotation);
        }

        public override void DeserializeData(SerializeData Data,string Parent)
        {
            base.DeserializeData(Data, Parent);
            // A fresh body is built before the skin and pose are applied. The position goes
            // through MoveTo with an identity orientation, and the saved rotation matrix is set
            // afterwards.
            InitializeBody();
            SideLengths = Data.GetData<Vector3>( Parent + "." + "BoxObject.SideLenghts");
            Scale = Data.GetData<Vector3>( Parent + "." + "BoxObject.Scale");
            Body.MoveTo(Data.GetData<Vector3>( Parent + "."+ "BoxObject.Position"),Matrix.Identity);
            Body.Orientation = Data.GetData<Matrix>( Parent + "."+ "BoxObject.Rotation");
            
        }

    }
}
