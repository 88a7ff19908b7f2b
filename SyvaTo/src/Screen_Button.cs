using Microsoft.Xna.Framework;

namespace SyvaTo
{
    /// <summary>
    /// Component that draws a pad button hint with its text beside it, at a fixed place on the
    /// 1280x720 screen.
    /// </summary>
    public class Screen_Button : Component
    {
        string Button;
        string Text;
        Vector2 Position;

        public Screen_Button(string Button, string Text, ButtonPosition Position, GameScreen Parent)
            : base(GenerateRandomName(), Parent)
        {
            this.Button = Button;
            this.Text = Text;
            switch (Position)
            {
                case ButtonPosition.LeftDown: this.Position = new Vector2(50, 640); break;
                case ButtonPosition.RightDown: this.Position = new Vector2(850, 640); break;
                case ButtonPosition.Left: this.Position = new Vector2(100, 300); break;
                case ButtonPosition.Right: this.Position = new Vector2(750, 300); break;
                case ButtonPosition.Top: this.Position = new Vector2(750, 50); break;
                case ButtonPosition.Bottom: this.Position = new Vector2(200, 600); break;
                case ButtonPosition.MiddleLeft: this.Position = new Vector2(200, 480); break;
            }
        }

        public override void Draw()
        {
            Engine.DrawButton(Button, Position, 1f);
            Engine.DrawString(Text, Position + new Vector2(150, 0));
            base.Draw();
        }
    }

    /// <summary>
    /// "[A] Enter" hint, bottom right.
    /// </summary>
    public class Screen_Enter : Screen_Button
    {
        public Screen_Enter(GameScreen Parent)
            : base("[A]", "Enter", ButtonPosition.RightDown, Parent)
        {
        }
    }

    /// <summary>
    /// "[B] Back" hint, bottom left.
    /// </summary>
    public class Screen_Back : Screen_Button
    {
        public Screen_Back(GameScreen Parent)
            : base("[B]", "Back", ButtonPosition.LeftDown, Parent)
        {
        }
    }

    /// <summary>
    /// "[LTHUMB] Move" hint, bottom left.
    /// </summary>
    public class Screen_Move : Screen_Button
    {
        public Screen_Move(GameScreen Parent)
            : base("[LTHUMB]", "Move", ButtonPosition.LeftDown, Parent)
        {
        }
    }
}
