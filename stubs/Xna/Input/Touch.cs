// Stand-in for the XNA Framework 3.1: the Microsoft.Xna.Framework.Input.Touch namespace, which the
// games name in using directives but do not use. There is no touch input.
namespace Microsoft.Xna.Framework.Input.Touch
{
    internal static class TouchInput
    {
    }
}
