// Stand-in for the XNA Framework 3.1: the graphics enumerations the project uses.
// The stand-in draws nothing; these values are only kept and compared.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum Blend { Zero, One, SourceAlpha = 4, InverseSourceAlpha }

    public enum FillMode { WireFrame = 1, Solid }

    public enum CompareFunction { LessEqual = 3 }

    [Flags]
    public enum ClearOptions { Target = 1, DepthBuffer = 2 }

    public enum SurfaceFormat { Color = 1, Bgr32 }

    public enum DepthFormat { Depth24 = 3, Depth24Stencil8Single = 6 }

    public enum MultiSampleType { None, TwoSamples = 2, FourSamples = 4 }

    public enum DeviceType { Hardware }

    [Flags]
    public enum TextureUsage { None = 0 }

    [Flags]
    public enum QueryUsages { None = 0 }

    public enum ResourceType { DepthStencilBuffer = 1, RenderTarget = 7 }

    public enum PrimitiveType { LineList = 1 }

    public enum SpriteBlendMode { None, AlphaBlend }

    public enum SpriteSortMode { Immediate = 1, FrontToBack = 4 }

    public enum SaveStateMode { SaveState = 1 }

    [Flags]
    public enum SpriteEffects { None = 0 }
}
