// Stand-in for the XNA Framework 3.1: GraphicsDevice, its render state and presentation
// parameters, and IGraphicsDeviceService. It draws nothing: Clear and DrawUserPrimitives do
// nothing, and every state set on it is kept and handed back.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Empty in this stub, unlike XNA, whose IGraphicsDeviceService declares a GraphicsDevice
    /// property and the device created, disposing, reset and resetting events.
    /// </summary>
    public interface IGraphicsDeviceService
    {
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; } = 800;
        public int BackBufferHeight { get; set; } = 600;
        public MultiSampleType MultiSampleType { get; set; }
        public int MultiSampleQuality { get; set; }
        public bool EnableAutoDepthStencil { get; set; } = true;
        public DepthFormat AutoDepthStencilFormat { get; set; } = DepthFormat.Depth24;
    }

    public class RenderState
    {
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; } = Blend.One;
        public Blend DestinationBlend { get; set; } = Blend.Zero;
        public bool DepthBufferEnable { get; set; } = true;
        public CompareFunction DepthBufferFunction { get; set; } = CompareFunction.LessEqual;
        public FillMode FillMode { get; set; } = FillMode.Solid;
    }

    public class GraphicsDevice
    {
        readonly GraphicsAdapter adapter;
        readonly PresentationParameters presentationParameters;
        readonly RenderState renderState = new RenderState();

        public GraphicsDevice(GraphicsAdapter adapter, DeviceType deviceType, IntPtr renderWindowHandle, PresentationParameters presentationParameters)
        {
            this.adapter = adapter ?? GraphicsAdapter.DefaultAdapter;
            this.presentationParameters = presentationParameters;
            Viewport = BackBufferViewport();
            if (presentationParameters.EnableAutoDepthStencil)
                DepthStencilBuffer = new DepthStencilBuffer(this, presentationParameters.BackBufferWidth, presentationParameters.BackBufferHeight,
                    presentationParameters.AutoDepthStencilFormat, presentationParameters.MultiSampleType, presentationParameters.MultiSampleQuality);
        }

        public PresentationParameters PresentationParameters { get { return presentationParameters; } }
        public DisplayMode DisplayMode { get { return adapter.CurrentDisplayMode; } }
        public RenderState RenderState { get { return renderState; } }
        public Viewport Viewport { get; set; }
        public DepthStencilBuffer DepthStencilBuffer { get; set; }
        public VertexDeclaration VertexDeclaration { get; set; }

        Viewport BackBufferViewport()
        {
            return new Viewport { X = 0, Y = 0, Width = presentationParameters.BackBufferWidth, Height = presentationParameters.BackBufferHeight, MinDepth = 0, MaxDepth = 1 };
        }

        /// <summary>As in 3.1, setting target 0 makes the viewport cover the target (or the back buffer for null).</summary>
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            if (renderTargetIndex == 0)
                Viewport = renderTarget == null ? BackBufferViewport()
                    : new Viewport { X = 0, Y = 0, Width = renderTarget.Width, Height = renderTarget.Height, MinDepth = 0, MaxDepth = 1 };
        }

        /// <summary>
        /// Both Clear overloads do nothing in this stub, unlike XNA, which fills the render target
        /// (and depth buffer) with the given values.
        /// </summary>
        public void Clear(Color color) { }
        public void Clear(ClearOptions options, Color color, float depth, int stencil) { }
        /// <summary>
        /// Ignores all its arguments and draws nothing, unlike XNA, which sends the vertices to the
        /// device.
        /// </summary>
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct { }
    }
}
