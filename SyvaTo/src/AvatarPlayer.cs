/*
 * Binds a player's avatar model to a physics body so that the avatar follows the body on screen. A
 * constructor creates or takes the PhysicsObject, then LoadContent picks the avatar's look from
 * the signed-in gamer at the given index. Each Update advances the avatar, the body and any
 * attached Input, and keeps the body awake. It then places the avatar at the body's position and
 * turns the body to the avatar's rotation. An Input such as Input_MultiplayerGame attaches itself
 * through the Input field.
 */
using System;
using SyvaTo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using JigLibX.Physics;
using JigLibX.Collision;

namespace SyvaTo
{
    public class AvatarPlayer : Component
    {
        public Avatar Avatar;
        public PhysicsObject PhysicsObject;
        public Input Input;
        public PlayerIndex Index;

        public AvatarPlayer(GameScreen Parent, PlayerIndex Index)
            : base(GenerateRandomName(), Parent)
        {
            Avatar = new Avatar();
            this.Index = Index;
            // The default body is a unit box model with unit side lengths and unit scale, placed
            // at (1, 1, 1).
            PhysicsObject = new BoxObject("Models\\SBox", Vector3.One, Vector3.One, Vector3.One);



            LoadContent(Index);
        }

        public AvatarPlayer(GameScreen Parent, PhysicsObject PhysicsObject, PlayerIndex Index)
            : base(GenerateRandomName(), Parent)
        {
            Avatar = new Avatar();
            this.Index = Index;
            this.PhysicsObject = PhysicsObject;
            LoadContent(Index);
        }

        public void LoadContent(PlayerIndex Index)
        {
            // The avatar gets a description and renderer here only when some gamer is signed in
            // and the slot for Index holds one; in any other case nothing is assigned. A gamer
            // without a valid avatar gets a random one.
            if (Gamer.SignedInGamers.Count > 0)
            {
                if (Gamer.SignedInGamers[Index] != null)
                {
                    if (Gamer.SignedInGamers[Index].Avatar.IsValid)
                    {
                        Avatar.AvatarDescription = Gamer.SignedInGamers[Index].Avatar;
                        Avatar.AvatarRenderer = new AvatarRenderer(Avatar.AvatarDescription);
                    }
                    else
                    {
                        Avatar.AvatarDescription = AvatarDescription.CreateRandom();
                        Avatar.AvatarRenderer = new AvatarRenderer(Avatar.AvatarDescription);
                        
                    }
                }
            }
        }
        public override void Update()
        {
            Avatar.Update();
            PhysicsObject.Update();
            if (Input != null)
            {
                Input.Update();
            }
            if (!PhysicsObject.Body.IsActive)
            {
                PhysicsObject.Body.SetActive();
            }
            // The avatar is drawn 0.45 below the body's centre, so a body at (0, 2, 0) puts it at
            // (0, 1.55, 0). Orientation then flows from the avatar to the body, so input code
            // turns the avatar, not the body.
            Avatar.Position = new Vector3 (PhysicsObject.Position.X,PhysicsObject.Position.Y -0.45f,PhysicsObject.Position.Z);
            PhysicsObject.Body.Orientation = Avatar.RotationMatrix;
            
            
            
            base.Update();
        }

        public override void Draw()
        {
            Avatar.Draw();
            base.Draw();
        }

    }
}
