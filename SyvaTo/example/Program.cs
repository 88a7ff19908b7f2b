// Example for the SyvaTo engine library: one scene that reaches the library's parts.
// At start a Script builds the screen "Scene" (physics, side camera, background colour), saves it
// and runs a line that fails; then bone players, a fading sprite, the editor tools, a pad-driven
// actor and a menu join it. Keys: Up/Down/Enter (pad: DPad or left stick, A) work the menu; the
// mouse with its left button drags a menu text (2D cursor) or picks a box (3D cursor); D1/D2/D3
// set move/rotate/scale and L J U O I K change the picked box; W S A D Q E R F move the camera;
// pad one's left stick moves the actor and its right trigger shoots; F2 unloads one texture;
// F5 saves the scene and F9 loads it back through a script line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SyvaTo;

namespace SyvaToExample
{
    public class ExampleGame : Game
    {
        public static readonly string File = Path.Combine(Path.GetTempPath(), "syvato-example.xml");
        GraphicsDeviceManager graphics;
        List<Exception> Errors = new List<Exception>();
        GameScreen Scene;
        EditorCamera Camera;
        ThreeDimensionalCursor Cursor;
        PhysicActor Actor;
        BonePhysicPlayer Bones;
        SpriteFadePlayer Fade;
        MenuScreen Menu;
        Texture2D Logo, Back;
        string Chosen, Unloaded = "", Saved = "";
        bool Loaded;

        public ExampleGame()
        {
            graphics = new GraphicsDeviceManager(this);
        }

        protected override void Initialize()
        {
            Engine.SetupEngine(graphics);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            Script.Run(new List<string> { "add SyvaTo.GameScreen -Name:Scene", "add SyvaTo.Physics -Screen:Scene",
                "add SyvaTo.SideCamera -Screen:Scene", "add SyvaTo.ChangeColor -Screen:Scene", "save " + File,
                "add SyvaTo.NoSuchType -Screen:Scene" }, Errors);
            Scene = Engine.GameScreens["Scene"];
            // These three have no parameterless constructor, so they stay out of saved scenes.
            Bones = new BonePhysicPlayer(new BoneActor("dude"), Scene) { Serialiable = false };
            new BonePlayer(new BoneActor("dude"), Scene) { Serialiable = false };
            Fade = new SpriteFadePlayer(new SpriteFade("box", Vector2.Zero), Scene) { Serialiable = false };
            Camera = new EditorCamera(Scene);
            Engine.Services.AddService(typeof(Camera), Camera);
            Cursor = new ThreeDimensionalCursor(Scene);
            Actor = new PhysicActor(new BoxObject("sbox", Vector3.One, new Vector3(0, 0, -5)), Scene) { UseRotation = true };
            Actor.PhysicsObject.Body.ApplyGravity = false;
            Actor.Input = new PI_AnalogMovement(Actor, Scene);
            // The box at the origin, in the middle of the view: the one to pick; the bone box lands on it.
            new PhysicActor(new BoxObject("sbox", Vector3.One, Vector3.Zero), Scene).PhysicsObject.Immovable = true;
            new TwoDimensionalCursor(null, Scene);
            List<MenuEntry> Entries = new List<MenuEntry> { new MenuEntry("Start"), new MenuEntry("Options"), new MenuEntry("Exit") };
            foreach (MenuEntry Entry in Entries)
                Entry.Selection += (s, e) => Chosen = ((MenuEntry)s).Sprite.Text;
            Menu = new MenuScreen("Example menu", Entries) { Name = "Menu" };
            Menu.Load();
            Logo = Engine.Content.Load<Texture2D>("logo");
            Back = Engine.Content.Load<Texture2D>("back");
        }

        protected override void Update(GameTime gameTime)
        {
            Engine.Update(gameTime);
            PlayerIndex p;
            Keys[] ModeKeys = { Keys.D1, Keys.D2, Keys.D3 };
            for (int i = 0; i < 3; i++)
                if (Engine.Input.IsNewKeyPress(ModeKeys[i], PlayerIndex.One, out p))
                    Cursor.Mode = (TransformationMode)i;
            if (Engine.Input.IsNewKeyPress(Keys.F2, PlayerIndex.One, out p))
            {
                Texture2D Old = Logo;
                Engine.Content.Unload("logo");
                Logo = Engine.Content.Load<Texture2D>("logo");
                Unloaded = "unload: logo disposed " + Old.IsDisposed + ", read again " + (Logo != Old && !Logo.IsDisposed) + ", back disposed " + Back.IsDisposed;
            }
            if (Engine.Input.IsNewKeyPress(Keys.F5, PlayerIndex.One, out p))
            {
                Serializer.Save(File);
                Saved = "saved, backup " + System.IO.File.Exists(Path.ChangeExtension(File, ".old"));
            }
            if (Engine.Input.IsNewKeyPress(Keys.F9, PlayerIndex.One, out p))
            {
                Script.RunLine("load " + File, Errors);
                Loaded = true;
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            Engine.Draw();
            List<string> Lines = new List<string> { "script errors: " + string.Join(", ", Errors.Select(e => e.GetType().Name)), "background: " + Engine.BackgroundColor };
            if (Loaded)
                foreach (GameScreen S in Engine.GameScreens)
                    Lines.Add(S.Name + ": " + string.Join(", ", S.Components.Select(Describe)));
            else
                Lines.AddRange(new[] {
                    Chosen == null ? "menu: " + Menu.MenuEntries.First(e => e.Checked).Sprite.Text : "chosen: " + Chosen,
                    "camera: " + V(Camera.Position),
                    "picked: " + (Cursor.SelectedObject == null ? "none" : Cursor.Mode + " " + Describe(Cursor.SelectedObject)),
                    "actor: " + V(Actor.PhysicsObject.Position) + ", shots " + Scene.Components.OfType<ShotActor>().Count(),
                    "bone actor y: " + N(Bones.BoneActor.Position.Y, 0) + ", fades " + Fade.Sprite.FadedTimes, Unloaded, Saved });
            foreach (string Line in Lines.Where(l => l != ""))
                Engine.DrawString(Line, new Vector2(400, 20 * Lines.IndexOf(Line)));
            base.Draw(gameTime);
        }

        /// <summary>A loaded component: its type, and for a box the position and turn it was saved with.</summary>
        static string Describe(Component C)
        {
            if (!(C is PhysicActor))
                return C.GetType().Name;
            return "box " + V(C.Data.GetData<Vector3>("PhysicActor.BoxObject.Position")) + " yaw " + Yaw(C.Data.GetData<Matrix>("PhysicActor.BoxObject.Rotation"));
        }

        static string Describe(PhysicsObject O)
        {
            return V(O.Position) + " yaw " + Yaw(O.Rotation) + " scale " + V(O.Scale);
        }

        static string Yaw(Matrix M)
        {
            return N(MathHelper.ToDegrees((float)Math.Atan2(M.M31, M.M33)), 0);
        }

        static string V(Vector3 v)
        {
            return N(v.X, 1) + " " + N(v.Y, 1) + " " + N(v.Z, 1);
        }

        static string N(float f, int Digits)
        {
            return (MathF.Round(f, Digits) + 0f).ToString(CultureInfo.InvariantCulture);
        }
    }

    public static class Program
    {
        static void Main(string[] args)
        {
            using (ExampleGame game = new ExampleGame())
                game.Run();
        }
    }
}
