/*
 * Holds the game's tuning values, positions and enums in one shared object reached through
 * GameProperties.Instance. The private constructor fills every field once with fixed defaults. The
 * fields are public and writable, so a change made through Instance is seen by all other code
 * reading it. GfxManager reads the back buffer size from here when it sets up the graphics device.
 */
using Microsoft.Xna.Framework;

namespace IxvoRio
{
    public sealed class GameProperties
    {
        /// <summary>
        /// Created once when the class is first used; the empty static constructor below keeps the
        /// type from being marked beforefieldinit, so this initializer runs at the first access to
        /// the type rather than at an earlier point the runtime may choose.
        /// </summary>
        static readonly GameProperties instance = new GameProperties();

        static GameProperties() { }

        #region Variables

        public int ITEMCOUNT;
        public int KORBCOUNT;

        public Vector3 SKYBOX_SCALE;
        public Vector3 LAPCOUNTER_TRACK_HS;
        public Vector3 TETRAPACK_SIDELENGHTS;

        public Vector4 MILKASHADER_LIGHTCOLOR;

        public bool FIXED_FUNCTION_ACTIVE;

        /// <summary>
        /// Only the preferred size: GfxManager's PreparingDeviceSettings handler replaces the back
        /// buffer size with one picked from the display width, so 800 by 600 is not necessarily the
        /// size in use.
        /// </summary>
        public int PREFERREDBACKPUFFERWIDTH;
        public int PREFFERREDBACKPUFFERHEIGHT;

        /// <summary>
        /// Arrays are handed out by reference, so writing an element through Instance changes it
        /// for every reader.
        /// </summary>
        public Vector3[] KORBHSPOSITIONS;
        public Vector3[] KORBPOSITIONS_IDS;
        public Vector3[] KORBHSPOSITIONS_HS;
        public Vector3 NORMALCUBEPOSITION;
        public Vector3 BUGGIE_INIT_POSITION;
        public Vector3 BUGGIE2_INIT_POSITION;
        public Vector3[] REIFENPOSITIONEN_TEAMWK;
        public Vector3[] REIFENPOSITIONEN_TEAMMB;



        public int TETRAPAK_ACTIVATION_IN_SECONDS;
        public int ITEM_X_OFFSET;

        public int BUGGIE_POWER_FORWARD;
        public int BUGGIE_POWER_BACKWARD;
        public int BUGGIE_POWER_BOOST;
        #endregion

        #region Constructor
        private GameProperties()
        {
            // ITEMCOUNT is 10, the same as the number of entries in each of the three position
            // arrays set below.
            this.ITEMCOUNT = 10;
            this.KORBCOUNT = 1;

            this.SKYBOX_SCALE = new Vector3(255, 255, 255);
            this.LAPCOUNTER_TRACK_HS = new Vector3(-35.029f, 15.98f, -26.249f);
            this.TETRAPACK_SIDELENGHTS = new Vector3(3.0176f, 9.2294f, 3.1437f);

            this.MILKASHADER_LIGHTCOLOR = new Vector4(0.71f, 0.43f, 0.82f, 0.50f);

            this.FIXED_FUNCTION_ACTIVE = false;

            this.PREFERREDBACKPUFFERWIDTH = 800;
            this.PREFFERREDBACKPUFFERHEIGHT = 600;

            this.KORBHSPOSITIONS = new Vector3[]{
                new Vector3(-218, 28, -110), new Vector3(-205, 29, -141),
                new Vector3(-449, 108, -1339), new Vector3(-419, 108, -1319),
                new Vector3(-322, 168, -1290), new Vector3(-314, 168, -1257),
                new Vector3(37, 108, -1105), new Vector3(26, 109, -1143),
                new Vector3(97, 2, -437), new Vector3(79, 2, -377),
                            };

            this.KORBPOSITIONS_IDS = new Vector3[]{
                new Vector3(-92.09191f,20.217318f,-9.890806f),new Vector3(-227.7959f,20.21513f,127.4144f),
                new Vector3(-410.3345f,20.209429f,384.1201f),new Vector3(-710.7706f,20.208792f,544.1885f),
                new Vector3(-450.4339f,24.880333f,731.1852f),new Vector3(-47.92561f,20.142084f,743.6953f),
                new Vector3(-4.357131f,20.14233f,365.6359f),new Vector3(-211.4296f,136.03789f,568.8179f),
                new Vector3(-622.0339f,139.45387f,693.6852f),new Vector3(-527.3764f,20.858624f,237.9133f)
                            };

            // Same ten entries as KORBHSPOSITIONS except the first, whose x is -224 here instead
            // of -218.
            this.KORBHSPOSITIONS_HS = new Vector3[]{
                new Vector3(-224, 28, -110), new Vector3(-205, 29, -141),
                new Vector3(-449, 108, -1339), new Vector3(-419, 108, -1319),
                new Vector3(-322, 168, -1290), new Vector3(-314, 168, -1257),
                new Vector3(37, 108, -1105), new Vector3(26, 109, -1143),
                new Vector3(97, 2, -437), new Vector3(79, 2, -377),
                            };

            this.NORMALCUBEPOSITION = new Vector3(209, 2, -53);
            this.BUGGIE_INIT_POSITION = new Vector3(-8.506f, 2.7175f, -9.781f);
            // Placed 10 units further along negative x than BUGGIE_INIT_POSITION, with the same y
            // and z.
            this.BUGGIE2_INIT_POSITION = new Vector3(-18.506f, 2.7175f, -9.781f);
            #region Blob-Reifen
            // Each array lists four corners of a rectangle at y -1.40, in the order (-x,+z),
            // (+x,+z), (+x,-z), (-x,-z); TEAMMB spans x -4.5012 to 5.34, narrower than TEAMWK's
            // -7.5012 to 5.8, and both use z of plus or minus 4.183.
            this.REIFENPOSITIONEN_TEAMWK = new Vector3[]{
                new Vector3(-7.5012f,-1.40f, 4.183f),
                new Vector3(5.8f, -1.40f,  4.183f), 
                new Vector3(5.8f, -1.40f, -4.183f),
                new Vector3(-7.5012f, -1.40f, -4.183f)
            };
            
            this.REIFENPOSITIONEN_TEAMMB = new Vector3[]{
                new Vector3(-4.5012f,-1.40f, 4.183f), 
                new Vector3(5.34f, -1.40f, 4.183f), 
                new Vector3(5.34f, -1.40f, -4.183f), 
                new Vector3(-4.5012f, -1.40f, -4.183f)};
            #endregion


            this.TETRAPAK_ACTIVATION_IN_SECONDS = 10;
            this.ITEM_X_OFFSET = 300;

            this.BUGGIE_POWER_FORWARD = 330000;
            this.BUGGIE_POWER_BACKWARD = 240000;
            this.BUGGIE_POWER_BOOST = 500000;

        }
        #endregion

        #region Datatypes
        /// <summary>
        /// TRACKS comes last, so its value, 4, equals the number of members before it;
        /// MENUITEM_COUNT (9) and MAX_PLAYER_COUNT (2) follow the same pattern.
        /// </summary>
        public enum TRACK 
        {
            IMHUEHNERSTALL, SIMPLEPLANE, INDERSAUEREI, IMKORNFELD, TRACKS
        }


        public enum INPUTDEVICE 
        {
            GAMEPAD, KEYBOARD
        }
        public enum RENDERDEVICE
        {
            SCREEN, TEXTURE
        }

        public enum MENUITEMS
        {
            ONE, TWO, HUEHNERSTALL, SAUEREI, KORNFELD, CREDITS, HELP, EXIT, WEITER, MENUITEM_COUNT
        }

        /// <summary>
        /// Names shared with TRACK carry different numbers here, for example IMHUEHNERSTALL is 3 in
        /// GAMESTATES but 0 in TRACK, so converting between the two enums through their int values
        /// does not keep names matched.
        /// </summary>
        public enum GAMESTATES
        {
            NOTSTARTED, TOLOAD, MENU, IMHUEHNERSTALL, SIMPLEPLANE, INDERSAUEREI, IMKORNFELD, RESULTS, HILFE, CREDITS
        }

        public enum PLAYERS
        {
            PLAYER1, PLAYER2, MAX_PLAYER_COUNT
        }

        public enum SOUNDEFFECTS
        {
            LILA,
            EG,
            COW,
            CAT2,
            CAT
        }

        /// <summary>
        /// The held item is an int (Game.ActiveItem): NONE when nothing is held, 1 to 4 for the
        /// items that Game.shotItem fires.
        /// </summary>
        public static class ITEMS
        {
            public const int NONE = 0;
        }
        #endregion


        /// <summary>
        /// Returns the one object built by the static field; the private constructor prevents any
        /// other instance.
        /// </summary>
        public static GameProperties Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
