// Stand-in for the XNA Framework 3.1: GraphicsDeviceManager and the device settings event. It adds
// itself to the game's services as IGraphicsDeviceService; Game.Run has it create the device once
// (raising PreparingDeviceSettings first, so a handler may change the presentation parameters).
// Nothing is shown on a screen: multisampling and vertical sync are values only.
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class GraphicsDeviceInformation
    {
        public GraphicsAdapter Adapter { get; set; }
        public DeviceType DeviceType { get; set; }
        public PresentationParameters PresentationParameters { get; set; }
    }

    public class PreparingDeviceSettingsEventArgs : EventArgs
    {
        public PreparingDeviceSettingsEventArgs(GraphicsDeviceInformation graphicsDeviceInformation)
        {
            GraphicsDeviceInformation = graphicsDeviceInformation;
        }

        public GraphicsDeviceInformation GraphicsDeviceInformation { get; private set; }
    }

    public class GraphicsDeviceManager : IGraphicsDeviceService
    {
        GraphicsDevice device;

        public GraphicsDeviceManager(Game game)
        {
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
            SynchronizeWithVerticalRetrace = true;
            game.Services.AddService(typeof(IGraphicsDeviceService), this);
        }

        public GraphicsDevice GraphicsDevice { get { return device; } }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool PreferMultiSampling { get; set; }
        public bool SynchronizeWithVerticalRetrace { get; set; }

        public event EventHandler<PreparingDeviceSettingsEventArgs> PreparingDeviceSettings;

        internal void CreateDevice()
        {
            PresentationParameters parameters = new PresentationParameters();
            parameters.BackBufferWidth = PreferredBackBufferWidth;
            parameters.BackBufferHeight = PreferredBackBufferHeight;
            GraphicsDeviceInformation information = new GraphicsDeviceInformation();
            information.Adapter = GraphicsAdapter.DefaultAdapter;
            information.DeviceType = DeviceType.Hardware;
            information.PresentationParameters = parameters;
            if (PreparingDeviceSettings != null)
                PreparingDeviceSettings(this, new PreparingDeviceSettingsEventArgs(information));
            device = new GraphicsDevice(information.Adapter, information.DeviceType, IntPtr.Zero, information.PresentationParameters);
        }
    }
}
