/*
 * Wraps a BoneActor as a screen component with a random generated name; each Update and Draw
 * forwards to the actor first, then runs the base component's own step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNAnimation;
using System.Xml.Serialization;

namespace SyvaTo
{
    public class BonePlayer : Component
    {
        public BoneActor BoneActor;

        public BonePlayer(BoneActor BoneActor, GameScreen Parent)
            : base(GenerateRandomName(), Parent)
        {
            this.BoneActor = BoneActor;
        }

        public override void Update()
        {
            BoneActor.Update();
            base.Update();
        }

        public override void Draw()
        {
            BoneActor.Draw();
            base.Draw();
        }
    }
}
