/*
 * Mouse tool for selecting sprites and moving, rotating or scaling them. Update only samples the
 * mouse; selection, dragging and highlight drawing all happen in Draw, using the state sampled in
 * the latest Update. Mouse coordinates are shifted by (-80, -70) before every use. At most one of
 * Moving, Rotating and Scaling is set at a time: a drag starts when the left button is pressed
 * over the selected sprite, in the current Mode, and ends on the first Draw that sees the button
 * released. Both constructors register the component as the TwoDimensionalCursor service.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SyvaTo
{
    public class TwoDimensionalCursor : Component
    {
        private bool Moving;
        private bool Rotating;
        private bool Scaling;


        MouseState MouseState = Mouse.GetState();
        /// <summary>
        /// Every highlight is drawn by stretching this texture over a rectangle and tinting it.
        /// </summary>
        Texture2D Tex = Engine.Content.Load<Texture2D>("box");
        public List<Sprite> List = new List<Sprite>();
        public Sprite SelectedSprite = null;
        public TransformationMode Mode = TransformationMode.Move;
        /// <summary>
        /// Drag anchor for rotate and scale; the horizontal distance from it, divided by 100, gives
        /// the new value.
        /// </summary>
        private Vector2 MousePositionRotSca;
        public TwoDimensionalCursor(List<Sprite> Sprite, GameScreen Screen)
            : base(GenerateRandomName(), Screen)
        {
            Engine.Services.AddService(typeof(TwoDimensionalCursor), this);
            Serialiable = true;

            if (Sprite != null)
            {
                // The given list is shared, not copied. A null argument keeps the empty list from
                // the initializer.
                List = Sprite;
            }
        }

        public TwoDimensionalCursor()
        {
            Serialiable = true;
            Engine.Services.AddService(typeof(TwoDimensionalCursor), this);
            List = new List<Sprite>();
        }

        public bool TestMouse(Rectangle Rectangle)
        {
            // Tests a 10×10 box whose corner is the shifted mouse point. Example: a mouse at (200,
            // 150) probes the box from (120, 80) to (130, 90).
            Rectangle Mouse = new Rectangle(MouseState.X - 80, MouseState.Y - 70, 10, 10);

            if (Rectangle.Intersects(Mouse))
            {
                return true;
            }
            else return false;
        }


        public override void Update()
        {
            MouseState = Mouse.GetState();
        }


        public override void Draw()
        {
            #region FindSprite
            try
            {
                // The selected sprite is skipped here and highlighted afterwards. A press over
                // several overlapping sprites selects the last one in List. Hovering without a
                // press shows red, and sprites not under the mouse show yellow-green.
                foreach (Sprite Sprite in List)
                {
                    if (SelectedSprite != Sprite)
                    {
                        if (TestMouse(Sprite.Rectangle))
                        {
                            if (MouseState.LeftButton == ButtonState.Pressed)
                            {
                                // Selection changes only while no drag is active, so dragging
                                // across other sprites keeps the current one.
                                if (!Moving && !Rotating && !Scaling)
                                {
                                    SelectedSprite = Sprite;
                                    DrawRect(Color.Green, Sprite.Rectangle);
                                }
                            }
                            else
                            {
                                DrawRect(Color.Red, Sprite.Rectangle);
                            }
                        }
                        else
                        {
                            DrawRect(Color.YellowGreen, Sprite.Rectangle);
                        }
                    }
                }
            }
            catch { }
            #endregion


            #region Move, Rotate and Scale
            if (SelectedSprite != null)
            {
                if (!Moving && !Rotating && !Scaling)
                {
                    if (TestMouse(SelectedSprite.Rectangle))
                    {
                        switch (Mode)
                        {
                            case (TransformationMode.Move):
                                {
                                    if (MouseState.LeftButton == ButtonState.Pressed)
                                    {
                                        Moving = true;
                                    }
                                    break;
                                }
                            case (TransformationMode.Rotate):
                                {
                                    if (MouseState.LeftButton == ButtonState.Pressed)
                                    {
                                        // The anchor lies the rotation times 100 px left of the
                                        // mouse, so the drag goes on from the sprite's rotation.
                                        MousePositionRotSca = new Vector2(MouseState.X - SelectedSprite.Rotation * 100, MouseState.Y);
                                        Rotating = true;
                                    }
                                    break;
                                }
                            case (TransformationMode.Scale):
                                {
                                    if (MouseState.LeftButton == ButtonState.Pressed)
                                    {
                                        // Scale uses the same kind of anchor. Example: Scale 1
                                        // pressed at x 300 sets the anchor at 200; dragging to 350
                                        // gives 1.5.
                                        MousePositionRotSca = new Vector2(MouseState.X - SelectedSprite.Scale * 100, MouseState.Y);
                                        Scaling = true;
                                    }
                                    break;
                                }
                        }
                    }
                }

                // Q adds and W subtracts one degree each time IsNewKeyHold reports the key.
                if (Engine.Input.IsNewKeyHold(Keys.Q))
                {
                    SelectedSprite.Rotation += MathHelper.ToRadians(1);
                }
                if (Engine.Input.IsNewKeyHold(Keys.W))
                {
                    SelectedSprite.Rotation -= MathHelper.ToRadians(1);
                }
                // Drawn after the other sprites, so the selected sprite's highlight lies on top.
                DrawRect(Color.YellowGreen, SelectedSprite.Rectangle);
            }

            if (Moving)
            {
                // The position follows the mouse, offset by (-96, -86); e.g. a mouse at (200, 150)
                // puts the sprite at (104, 64). The frame that sees the release still applies this
                // position.
                SelectedSprite.Position = new Vector2(MouseState.X - 80 - 16, MouseState.Y - 70 - 16);
                Engine.DrawString(Engine.FontKootenay, "Position: " + SelectedSprite.Position.ToString(), new Vector2(10, 10), Color.White, 0, 1, false);

                if (MouseState.LeftButton == ButtonState.Released)
                {
                    Moving = false;
                }
            }

            if (Rotating)
            {
                Vector2 Vec1 = new Vector2(MouseState.X, MouseState.Y);
                Vector2 Vec2 = Vec1 - MousePositionRotSca;

                // Radians equal the horizontal distance from the anchor divided by 100; vertical
                // movement is ignored. Example: anchor 250 and mouse 320 give 0.7. The on-screen
                // text shows the value in degrees.
                SelectedSprite.Rotation = Vec2.X/100;

                Engine.DrawString(Engine.FontKootenay, "Rotation: " + MathHelper.ToDegrees(Vec2.X/100).ToString(), new Vector2(10, 10), Color.White, 0, 1, false);

                if (MouseState.LeftButton == ButtonState.Released)
                {
                    Rotating = false;
                }
            }

            if (Scaling)
            {
                Vector2 Vec1 = new Vector2(MouseState.X, MouseState.Y);
                Vector2 Vec2 = Vec1 - MousePositionRotSca;

                // Dragging left of the anchor gives a value below zero.
                SelectedSprite.Scale = Vec2.X/100;

                Engine.DrawString(Engine.FontKootenay, "Scale: " + (Vec2.X / 100).ToString(), new Vector2(10, 10), Color.White, 0, 1, false);

                if (MouseState.LeftButton == ButtonState.Released)
                {
                    Scaling = false;
                }
            }
            #endregion


            // A 5×5 red marker at the shifted mouse point, drawn last so it sits above every
            // highlight.
            Rectangle Mouse = new Rectangle(MouseState.X - 80, MouseState.Y - 70, 5, 5);
            DrawRect(Color.Red, Mouse);
        }

        public void DrawRect(Color color, Rectangle Rectangle)
        {
            // Each rectangle opens and closes its own sprite batch, so callers must not have a
            // batch already begun.
            Engine.SpriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            Engine.SpriteBatch.Draw(Tex,
                Rectangle,
                 color);
            Engine.SpriteBatch.End();
        }

        public override void SerializeData()
        {
            base.SerializeData();
        }

        public override void DeserializeData()
        {
            base.DeserializeData();
        }
    }
}
