// Stand-in for the XNA Framework 3.1: vertex elements, vertex declarations and the
// position-and-color vertex. Nothing is drawn from them, so they hold no data.

namespace Microsoft.Xna.Framework.Graphics
{
    public struct VertexElement
    {
    }

    public class VertexDeclaration : GraphicsResource
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
            GraphicsDevice = graphicsDevice;
        }
    }

    public struct VertexPositionColor
    {
        public VertexPositionColor(Vector3 position, Color color)
        {
        }

        /// <summary>Two elements, position and color.</summary>
        public static readonly VertexElement[] VertexElements = new VertexElement[2];
    }
}
