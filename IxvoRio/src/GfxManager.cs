/*
 * Configures the graphics device and builds offscreen render targets and depth buffers that match
 * it. The constructor turns off vertical sync, copies the preferred back buffer size from
 * GameProperties.Instance and subscribes a handler that the GraphicsDeviceManager calls before
 * creating the device. That handler overrides the size from the display width and chooses
 * multisampling and the depth format. The static helpers read the device's resulting back buffer
 * and depth settings, so they are meant to be called after the device exists.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxvoRio
{
    class GfxManager : GameComponent
    {
        public GfxManager(Game game, GraphicsDeviceManager graphics)
            : base(game)
        {
            // With vertical sync off, presenting does not wait for the display refresh, so the
            // frame rate is not tied to the refresh rate.
            graphics.SynchronizeWithVerticalRetrace = false; 
            graphics.PreferredBackBufferWidth = GameProperties.Instance.PREFERREDBACKPUFFERWIDTH;
            graphics.PreferredBackBufferHeight = GameProperties.Instance.PREFFERREDBACKPUFFERHEIGHT;
            graphics.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs >(graphics_PreparingDeviceSettings);
            
        }
        /// <summary>
        /// Runs before the device is created; values written to
        /// e.GraphicsDeviceInformation.PresentationParameters here are the ones the device is built
        /// with.
        /// </summary>
        void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)

        {
            int quality = 0;
            GraphicsAdapter adapter = e.GraphicsDeviceInformation.Adapter;
            SurfaceFormat format = adapter.CurrentDisplayMode.Format;
            DisplayMode mode = adapter.CurrentDisplayMode;


           // Picks by display width only, ignoring height: a 1024-wide display fails the first two
           // tests and gets 1024 by 768, while any width of 1280 or more gets 1280 by 720, a 16:9
           // size unlike the other 4:3 ones.
           if (mode.Width < 800)
                {
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferWidth = 640;
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferHeight = 480;
                }
                else
           if (mode.Width < 1024)
           {
               e.GraphicsDeviceInformation.PresentationParameters.BackBufferWidth = 800;
               e.GraphicsDeviceInformation.PresentationParameters.BackBufferHeight = 600;
           }
                else
           if (mode.Width < 1280)
           {
               e.GraphicsDeviceInformation.PresentationParameters.BackBufferWidth = 1024;
               e.GraphicsDeviceInformation.PresentationParameters.BackBufferHeight = 768;
                    }
                else
                {
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferWidth = 1280;
                    e.GraphicsDeviceInformation.PresentationParameters.BackBufferHeight = 720;
                }
            // Tries four samples, then two, at the highest quality level the adapter reports. If
            // neither is supported, the multisample settings stay as they were.
            if (adapter.CheckDeviceMultiSampleType(DeviceType.Hardware, format, false, MultiSampleType.FourSamples, out quality))
            {
                // The out value is the count of quality levels, so the highest valid level is one
                // less: a report of 3 gives level 2. The false argument asks about windowed rather
                // than full-screen mode.
                e.GraphicsDeviceInformation.PresentationParameters.MultiSampleQuality = quality - 1;
                e.GraphicsDeviceInformation.PresentationParameters.MultiSampleType = MultiSampleType.FourSamples;
            }
            else if (adapter.CheckDeviceMultiSampleType(DeviceType.Hardware, format, false, MultiSampleType.TwoSamples, out quality))
            {
                e.GraphicsDeviceInformation.PresentationParameters.MultiSampleQuality = quality - 1;
                e.GraphicsDeviceInformation.PresentationParameters.MultiSampleType = MultiSampleType.TwoSamples;
            }
            // Only when the adapter accepts Depth24Stencil8Single as a depth stencil format for
            // the current display format is it set and the automatic depth buffer turned on;
            // otherwise both keep what the manager had.
            if (adapter.CheckDeviceFormat(DeviceType.Hardware, adapter.CurrentDisplayMode.Format, TextureUsage.None, QueryUsages.None, ResourceType.DepthStencilBuffer, DepthFormat.Depth24Stencil8Single))
            {
                e.GraphicsDeviceInformation.PresentationParameters.AutoDepthStencilFormat = DepthFormat.Depth24Stencil8Single;
                e.GraphicsDeviceInformation.PresentationParameters.EnableAutoDepthStencil = true;
            }
        }

        /// <summary>
        /// Falls back to the display mode format when the default adapter cannot render to the
        /// requested surface format. The target copies the back buffer's width, height, multisample
        /// type and quality, so it matches a depth buffer made for it by CreateDepthStencil.
        /// </summary>
        public static RenderTarget2D CreateRenderTarget(GraphicsDevice device, int numberLevels, SurfaceFormat surface)
        {
            if (!GraphicsAdapter.DefaultAdapter.CheckDeviceFormat(DeviceType.Hardware,
               GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Format,
                            TextureUsage.None, QueryUsages.None, ResourceType.RenderTarget, surface))
            {
                surface = device.DisplayMode.Format;
            }

            return new RenderTarget2D(device, device.PresentationParameters.BackBufferWidth, device.PresentationParameters.BackBufferHeight, numberLevels, surface,
                device.PresentationParameters.MultiSampleType, device.PresentationParameters.MultiSampleQuality);

        }

        public static DepthStencilBuffer CreateDepthStencil(RenderTarget2D target)
        {
            // Size and multisample settings come from the target and the depth format from the
            // device's current depth stencil buffer, so the two can be used together.
            return new DepthStencilBuffer(target.GraphicsDevice, target.Width, target.Height, target.GraphicsDevice.DepthStencilBuffer.Format, target.MultiSampleType,
            target.MultiSampleQuality);
        }

        public static DepthStencilBuffer CreateDepthStencil(RenderTarget2D target, DepthFormat depth)
        {
            // Uses the requested depth format only if the default adapter reports it compatible
            // with the target's surface format; otherwise falls back to the overload above, which
            // copies the device's current depth format.
            if (GraphicsAdapter.DefaultAdapter.CheckDepthStencilMatch(DeviceType.Hardware,
                GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Format,
                target.Format, depth))
            {
                return new DepthStencilBuffer(target.GraphicsDevice, target.Width, target.Height, depth,
                target.MultiSampleType, target.MultiSampleQuality);
            }
            else
                return CreateDepthStencil(target);
        }
    }
}
