// Stand-in for the XNA Framework 3.1: Rectangle (integer screen rectangles).

namespace Microsoft.Xna.Framework
{
    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }

        public int Right { get { return X + Width; } }
        public int Bottom { get { return Y + Height; } }

        public bool Intersects(Rectangle value) { return value.X < Right && X < value.Right && value.Y < Bottom && Y < value.Bottom; }
    }
}
