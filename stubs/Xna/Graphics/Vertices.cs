// Stand-in for the XNA Framework 3.1: vertex elements, vertex declarations and the
// position-and-color vertex. Nothing is drawn from them.

namespace Microsoft.Xna.Framework.Graphics
{
    public struct VertexElement
    {
        public VertexElement(short stream, short offset, VertexElementFormat elementFormat, VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex)
            : this()
        {
            Stream = stream;
            Offset = offset;
            VertexElementFormat = elementFormat;
            VertexElementMethod = elementMethod;
            VertexElementUsage = elementUsage;
            UsageIndex = usageIndex;
        }

        public short Stream { get; private set; }
        public short Offset { get; private set; }
        public VertexElementFormat VertexElementFormat { get; private set; }
        public VertexElementMethod VertexElementMethod { get; private set; }
        public VertexElementUsage VertexElementUsage { get; private set; }
        public byte UsageIndex { get; private set; }
    }

    public class VertexDeclaration : GraphicsResource
    {
        readonly VertexElement[] elements;

        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
            GraphicsDevice = graphicsDevice;
            this.elements = (VertexElement[])elements.Clone();
        }
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }

        public static readonly VertexElement[] VertexElements =
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Color, VertexElementMethod.Default, VertexElementUsage.Color, 0),
        };
    }
}
