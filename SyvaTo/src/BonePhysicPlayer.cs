/*
 * Moves a BoneActor along with a physics box. Each Update steps both, then copies the body's
 * position onto the actor, so this frame's physics result sets where the actor is drawn.
 */
using SyvaTo;
using Microsoft.Xna.Framework;
using JigLibX.Physics;

namespace SyvaTo
{
    public class BonePhysicPlayer : Component
    {
        public BoneActor BoneActor;
        public PhysicsObject PhysicObject;
        

        public BonePhysicPlayer(BoneActor BoneActor,GameScreen Parent)
            : base(GenerateRandomName(), Parent)
        {
            this.BoneActor = BoneActor;

            // A unit box starting at (0, 10, 0), with its scale taken from the side lengths.
            PhysicObject = new BoxObject("Models\\sbox", Vector3.One , new Vector3(0f,10f,0f));
        }

        public override void Update()
        {
            BoneActor.Update();
            PhysicObject.Update();

            BoneActor.Position = PhysicObject.Body.Position;
            
            base.Update();
        }
        public override void Draw()
        {
            BoneActor.Draw();
            base.Draw();
        }

     
    }
}
