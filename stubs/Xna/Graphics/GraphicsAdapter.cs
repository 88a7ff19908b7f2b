// Stand-in for the XNA Framework 3.1: GraphicsAdapter and DisplayMode. It draws nothing. There is
// one adapter with one display mode, 1280 wide, Bgr32, and every format, multisample type and
// depth/stencil pairing asked about is reported as supported.

namespace Microsoft.Xna.Framework.Graphics
{
    public struct DisplayMode
    {
        internal DisplayMode(int width, SurfaceFormat format)
            : this()
        {
            Width = width;
            Format = format;
        }

        public int Width { get; private set; }
        public SurfaceFormat Format { get; private set; }
    }

    public sealed class GraphicsAdapter
    {
        static readonly GraphicsAdapter defaultAdapter = new GraphicsAdapter();
        static readonly DisplayMode mode = new DisplayMode(1280, SurfaceFormat.Bgr32);

        GraphicsAdapter() { }

        public static GraphicsAdapter DefaultAdapter { get { return defaultAdapter; } }

        public DisplayMode CurrentDisplayMode { get { return mode; } }

        public bool CheckDeviceMultiSampleType(DeviceType deviceType, SurfaceFormat surfaceFormat, bool isFullScreen, MultiSampleType sampleType, out int qualityLevels)
        {
            // Quality levels are fixed at 1 in this stub, while XNA reports the number of quality
            // levels the adapter gives for the sample type.
            qualityLevels = 1;
            return true;
        }

        public bool CheckDeviceFormat(DeviceType deviceType, SurfaceFormat adapterFormat, TextureUsage usage, QueryUsages queryUsages, ResourceType resourceType, SurfaceFormat checkFormat)
        {
            return true;
        }

        public bool CheckDeviceFormat(DeviceType deviceType, SurfaceFormat adapterFormat, TextureUsage usage, QueryUsages queryUsages, ResourceType resourceType, DepthFormat checkFormat)
        {
            return true;
        }

        public bool CheckDepthStencilMatch(DeviceType deviceType, SurfaceFormat adapterFormat, SurfaceFormat renderTargetFormat, DepthFormat depthStencilFormat)
        {
            return true;
        }
    }
}
