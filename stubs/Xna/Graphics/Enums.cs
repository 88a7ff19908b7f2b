// Stand-in for the XNA Framework 3.1: the graphics enumerations the project uses.
// The stand-in draws nothing; these values are only kept and compared.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum Blend { Zero, One, SourceColor, InverseSourceColor, SourceAlpha, InverseSourceAlpha, DestinationAlpha, InverseDestinationAlpha, DestinationColor, InverseDestinationColor, SourceAlphaSaturation, BlendFactor, InverseBlendFactor }

    public enum CullMode { None, CullClockwiseFace, CullCounterClockwiseFace }

    public enum FillMode { Point, WireFrame, Solid }

    public enum CompareFunction { Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }

    [Flags]
    public enum ClearOptions { Target = 1, DepthBuffer = 2, Stencil = 4 }

    public enum SurfaceFormat { Unknown, Color, Bgr32, Bgr565, Bgra5551, Bgra4444, Alpha8, Single, HalfSingle, Vector2, Vector4, HalfVector4, Rgba64 }

    public enum DepthFormat { Unknown, Depth15Stencil1, Depth16, Depth24, Depth24Stencil4, Depth24Stencil8, Depth24Stencil8Single, Depth32 }

    public enum MultiSampleType { None, NonMaskable, TwoSamples, ThreeSamples, FourSamples, FiveSamples, SixSamples, SevenSamples, EightSamples, NineSamples, TenSamples, ElevenSamples, TwelveSamples, ThirteenSamples, FourteenSamples, FifteenSamples, SixteenSamples }

    public enum DeviceType { Hardware, Reference, NullReference }

    [Flags]
    public enum TextureUsage { None = 0, AutoGenerateMipMap = 1, Linear = 2, Tiled = 4, Preserve = 8 }

    [Flags]
    public enum QueryUsages { None = 0, Filter = 1, PostPixelShaderBlending = 2, SrgbRead = 4, SrgbWrite = 8, VertexTexture = 16, WrapAndMip = 32 }

    public enum ResourceType { DepthStencilBuffer, Texture2D, Texture3D, Texture3DVolume, TextureCube, VertexBuffer, IndexBuffer, RenderTarget }

    public enum PrimitiveType { PointList, LineList, LineStrip, TriangleList, TriangleStrip, TriangleFan }

    public enum VertexElementFormat { Single, Vector2, Vector3, Vector4, Color, Byte4, Short2, Short4, HalfVector2, HalfVector4 }

    public enum VertexElementMethod { Default }

    public enum VertexElementUsage { Position, Color, TextureCoordinate, Normal, Binormal, Tangent, BlendIndices, BlendWeight, PointSize }

    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    public enum SpriteSortMode { Deferred, Immediate, Texture, BackToFront, FrontToBack }

    public enum SaveStateMode { None, SaveState }

    [Flags]
    public enum SpriteEffects { None = 0, FlipHorizontally = 1, FlipVertically = 256 }
}
