// Stand-in for the XNA Framework 3.1: graphics resources, textures, render targets and depth
// buffers. They draw nothing and hold no pixels; a render target's texture is a blank texture of
// the target's size.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class GraphicsResource : IDisposable
    {
        public GraphicsDevice GraphicsDevice { get; internal set; }
        public string Name { get; set; }
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// In this stub this only sets IsDisposed, unlike XNA, which also releases the device
        /// resource and raises the Disposing event.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public abstract class Texture : GraphicsResource
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            GraphicsDevice = graphicsDevice;
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class TextureCube : Texture
    {
        internal TextureCube(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
        }
    }

    public class RenderTarget2D : GraphicsResource
    {
        Texture2D texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
            : this(graphicsDevice, width, height, numberLevels, format, MultiSampleType.None, 0)
        {
        }

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format, MultiSampleType multiSampleType, int multiSampleQuality)
        {
            GraphicsDevice = graphicsDevice;
            Width = width;
            Height = height;
            Format = format;
            MultiSampleType = multiSampleType;
            MultiSampleQuality = multiSampleQuality;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public SurfaceFormat Format { get; private set; }
        public MultiSampleType MultiSampleType { get; private set; }
        public int MultiSampleQuality { get; private set; }

        /// <summary>The same blank texture of the target's size on every call.</summary>
        public Texture2D GetTexture()
        {
            if (texture == null)
                texture = new Texture2D(GraphicsDevice, Width, Height);
            return texture;
        }
    }

    public class DepthStencilBuffer : GraphicsResource
    {
        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height, DepthFormat format)
            : this(graphicsDevice, width, height, format, MultiSampleType.None, 0)
        {
        }

        /// <summary>
        /// The width, height and multisample arguments are dropped in this stub, unlike XNA, whose
        /// DepthStencilBuffer keeps them as Width, Height, MultiSampleType and MultiSampleQuality.
        /// </summary>
        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height, DepthFormat format, MultiSampleType multiSampleType, int multiSampleQuality)
        {
            GraphicsDevice = graphicsDevice;
            Format = format;
        }

        public DepthFormat Format { get; private set; }
    }
}
