// Stand-in for the XNA Framework 3.1: Rectangle and Point (integer screen rectangles).
using System;
using System.Globalization;

namespace Microsoft.Xna.Framework
{
    public struct Point : IEquatable<Point>
    {
        public int X;
        public int Y;

        public Point(int x, int y) { X = x; Y = y; }
        public static Point Zero { get { return new Point(); } }

        public static bool operator ==(Point a, Point b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Point a, Point b) { return !(a == b); }
        public bool Equals(Point other) { return this == other; }
        public override bool Equals(object obj) { return obj is Point && this == (Point)obj; }
        public override int GetHashCode() { return X.GetHashCode() + Y.GetHashCode(); }
        public override string ToString() { return string.Format(CultureInfo.CurrentCulture, "{{X:{0} Y:{1}}}", X, Y); }
    }

    public struct Rectangle : IEquatable<Rectangle>
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }

        public static Rectangle Empty { get { return new Rectangle(); } }
        public int Left { get { return X; } }
        public int Right { get { return X + Width; } }
        public int Top { get { return Y; } }
        public int Bottom { get { return Y + Height; } }
        public Point Location { get { return new Point(X, Y); } set { X = value.X; Y = value.Y; } }
        public Point Center { get { return new Point(X + Width / 2, Y + Height / 2); } }
        public bool IsEmpty { get { return Width == 0 && Height == 0 && X == 0 && Y == 0; } }

        public bool Contains(int x, int y) { return X <= x && x < X + Width && Y <= y && y < Y + Height; }
        public bool Contains(Point value) { return Contains(value.X, value.Y); }
        public void Contains(ref Point value, out bool result) { result = Contains(value.X, value.Y); }
        public bool Contains(Rectangle value) { return X <= value.X && value.Right <= Right && Y <= value.Y && value.Bottom <= Bottom; }
        public void Contains(ref Rectangle value, out bool result) { result = Contains(value); }
        public bool Intersects(Rectangle value) { return value.X < Right && X < value.Right && value.Y < Bottom && Y < value.Bottom; }
        public void Intersects(ref Rectangle value, out bool result) { result = Intersects(value); }
        public void Offset(Point amount) { X += amount.X; Y += amount.Y; }
        public void Offset(int offsetX, int offsetY) { X += offsetX; Y += offsetY; }
        public void Inflate(int horizontalAmount, int verticalAmount)
        {
            X -= horizontalAmount; Y -= verticalAmount; Width += horizontalAmount * 2; Height += verticalAmount * 2;
        }

        public static Rectangle Intersect(Rectangle a, Rectangle b)
        {
            int l = Math.Max(a.X, b.X), t = Math.Max(a.Y, b.Y), r = Math.Min(a.Right, b.Right), bt = Math.Min(a.Bottom, b.Bottom);
            return r > l && bt > t ? new Rectangle(l, t, r - l, bt - t) : Empty;
        }
        public static Rectangle Union(Rectangle a, Rectangle b)
        {
            int l = Math.Min(a.X, b.X), t = Math.Min(a.Y, b.Y);
            return new Rectangle(l, t, Math.Max(a.Right, b.Right) - l, Math.Max(a.Bottom, b.Bottom) - t);
        }

        public static bool operator ==(Rectangle a, Rectangle b) { return a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height; }
        public static bool operator !=(Rectangle a, Rectangle b) { return !(a == b); }
        public bool Equals(Rectangle other) { return this == other; }
        public override bool Equals(object obj) { return obj is Rectangle && this == (Rectangle)obj; }
        public override int GetHashCode() { return X ^ (Y << 8) ^ (Width << 16) ^ (Height << 24); }
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{{X:{0} Y:{1} Width:{2} Height:{3}}}", X, Y, Width, Height);
        }
    }
}
