/*
 * Constructing this component sets the engine background color to coral.
 */
using Microsoft.Xna.Framework.Input;

namespace SyvaTo
{
    public class ChangeColor : Component
    {
        public ChangeColor()
        {
            Engine.BackgroundColor = Microsoft.Xna.Framework.Graphics.Color.Coral;
        }
    }
}
