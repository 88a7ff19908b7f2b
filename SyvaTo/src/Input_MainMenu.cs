using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SyvaTo
{
    /// <summary>
    /// Floats an avatar whose gravity is off around a menu room with its own pad's left stick or
    /// D-pad, in X and Y.
    /// </summary>
    public class Input_MainMenu : Input
    {
        protected PhysicsObject PhysicsObject;
        protected PlayerIndex Index;

        public Input_MainMenu(AvatarPlayer Parent)
        {
            Index = Parent.Index;
            PhysicsObject = Parent.PhysicsObject;
            // Registers itself on the player so the player updates it every frame.
            Parent.Input = this;
        }

        public override void Update()
        {
            Vector3 Velocity = PhysicsObject.Body.Velocity;
            Velocity.X = Step(Velocity.X, Buttons.LeftThumbstickLeft, Buttons.DPadLeft, Buttons.LeftThumbstickRight, Buttons.DPadRight);
            Velocity.Y = Step(Velocity.Y, Buttons.LeftThumbstickDown, Buttons.DPadDown, Buttons.LeftThumbstickUp, Buttons.DPadUp);
            PhysicsObject.Body.Velocity = Velocity;
        }

        /// <summary>
        /// Holding one way adds 1 per frame up to 5 that way; holding neither stops the axis, as
        /// nothing else would slow a floating body.
        /// </summary>
        float Step(float Speed, Buttons Less, Buttons LessPad, Buttons More, Buttons MorePad)
        {
            PlayerIndex index;
            if (Engine.Input.IsButtonHold(Less, Index, out index) || Engine.Input.IsButtonHold(LessPad, Index, out index))
                return Math.Max(Speed - 1, -5);
            if (Engine.Input.IsButtonHold(More, Index, out index) || Engine.Input.IsButtonHold(MorePad, Index, out index))
                return Math.Min(Speed + 1, 5);
            return 0;
        }
    }

    /// <summary>
    /// The same floating controls for each joined player in the lobby, on that player's pad.
    /// </summary>
    public class Input_MultiplayerMenu : Input_MainMenu
    {
        public Input_MultiplayerMenu(AvatarPlayer Parent)
            : base(Parent)
        {
        }
    }
}
