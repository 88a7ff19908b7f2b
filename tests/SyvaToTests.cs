// Tests of the engine library SyvaTo, one per job, each through its example program
// (SyvaTo/example): Main runs with an input and the printed screen is checked. Some set the
// scene up between input lines, or look at the engine's screens after the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using SyvaTo;
using SyvaToExample;
using Xunit;

namespace Tests
{
    public class SyvaToTests
    {
        const string Top = "script errors: ArgumentNullException | background: {R:255 G:127 B:80 A:255} | ";
        // The boxes are drawn once before the mouse picks one.
        const string PickBox = "wait 1\nmouse 480 370 left\nwait 1\nmouse 480 370\nhold 5 L\npress D2\nhold 3 L\nwait 1\n";

        static string Run(string input)
        {
            return ProgramRunner.Run(typeof(ExampleGame).Assembly, input);
        }

        /// <summary>Runs the example; before each input line is read, step gets that line's number.</summary>
        static string Run(string input, Action<int> step)
        {
            return ProgramRunner.Run(typeof(ExampleGame).Assembly, new Steps(input, step));
        }

        class Steps : StringReader
        {
            Action<int> step;
            int line;

            public Steps(string input, Action<int> step) : base(input) { this.step = step; }

            public override string ReadLine()
            {
                step(line++);
                return base.ReadLine();
            }
        }

        /// <summary>The values shown after label, in order, each change once.</summary>
        static List<string> Values(string output, string label)
        {
            List<string> values = new List<string>();
            foreach (Match m in Regex.Matches(output, Regex.Escape(label) + "([^|\n]*)"))
                if (values.Count == 0 || values[values.Count - 1] != m.Groups[1].Value.Trim())
                    values.Add(m.Groups[1].Value.Trim());
            return values;
        }

        [Fact]
        public void ScriptAddsSavesAndLoadsAndKeepsTheFailingLine()
        {
            // The start script adds a screen and three components, saves, then fails on an unknown type.
            string output = Run("wait 1\npress F9\nwait 1\n");
            Assert.StartsWith("4\nframe 1: Start | Options | Exit | Example menu | " + Top + "menu: Start", output);
            // The script line "load" resets the engine and rebuilds the saved screen.
            Assert.EndsWith(": " + Top + "Scene: Physics, SideCamera, ChangeColor\n", output);
        }

        [Fact]
        public void SerializerSavesAndLoadsScreensAndComponentsKeepingABackup()
        {
            File.Delete(ExampleGame.File);
            File.Delete(Path.ChangeExtension(ExampleGame.File, ".old"));
            string output = Run(PickBox + "press F5\nwait 1\npress Enter\nwait 1\npress F9\nwait 1\n");
            Assert.Contains("saved, backup True", output);
            Assert.Contains("chosen: Start", output);
            // The backup is the start script's scene; the new file holds the tagged values.
            string old = File.ReadAllText(Path.ChangeExtension(ExampleGame.File, ".old"));
            Assert.Contains("SyvaTo.SideCamera", old);
            Assert.DoesNotContain("SyvaTo.MenuScreen", old);
            string saved = File.ReadAllText(ExampleGame.File);
            foreach (string tag in new[] { "Vector2:25:50", "Float:0.25", "Color:255:255:0:255", "Vector3:1:0:0", "Matrix:" })
                Assert.Contains(tag, saved);
            // Loaded back: the menu with its entries, and the moved and turned box.
            Assert.EndsWith(": Start | Options | Exit | Example menu | " + Top + "Scene: Physics, SideCamera, ChangeColor, EditorCamera, "
                + "ThreeDimensionalCursor, box 0 0 -5 yaw 0, box 1 0 0 yaw 15, TwoDimensionalCursor | Menu: MenuEntry, MenuEntry, MenuEntry\n", output);
        }

        [Fact]
        public void SpritesSavedAndLoadedInTheGameKeepTheirPlaceAndSize()
        {
            Run("wait 1\npress F5\nwait 1\npress F9\nwait 1\n");
            Sprite Start = ((MenuScreen)Engine.GameScreens["Menu"]).MenuEntries[0].Sprite;
            Assert.Equal(new Vector2(50, 100), Start.Position);
            Assert.Equal(0.5f, Start.Scale);
        }

        [Fact]
        public void MenuLoadsWhileA2DCursorIsThere()
        {
            // The example's own cursor is kept out of the file, so the load meets a cursor made before it.
            Run("wait 1\npress F5\nwait 1\n", line =>
            {
                if (line == 1)
                    Engine.Services.GetService<TwoDimensionalCursor>().Serialiable = false;
                if (line == 3)
                {
                    Engine.Reset();
                    new TwoDimensionalCursor();
                    Serializer.Load(ExampleGame.File);
                }
            });
            Assert.Equal(3, ((MenuScreen)Engine.GameScreens["Menu"]).MenuEntries.Count);
        }

        [Fact]
        public void MenuMovesWithinItsEntriesAndSelects()
        {
            string output = Run("press Up\nwait 1\npress Down\nwait 1\npress LeftThumbstickDown\nwait 1\npress Down\nwait 1\n"
                + "press DPadUp\nwait 1\npress DPadDown\nwait 1\npress A\nwait 1\n");
            Assert.Equal(new[] { "Start", "Options", "Exit", "Options", "Exit" }, Values(output, "menu: "));
            // A selects the entry and the menu is gone.
            string last = output.TrimEnd('\n').Split('\n').Last();
            Assert.Contains("chosen: Exit", last);
            Assert.DoesNotContain("Start", last);
        }

        [Fact]
        public void EditorToolsMoveASpriteABoxAndTheCamera()
        {
            string output = Run("wait 1\nmouse 140 175 left\nwait 1\nmouse 140 260 left\nwait 1\nmouse 140 260\nwait 1\n"
                + PickBox + "press D3\nhold 5 I\nhold 3 W\nhold 2 R\nhold 2 D\nwait 1\n");
            // The 2D cursor drags the "Start" text.
            Assert.Contains("Position: {X:44 Y:174} | ", output);
            // The 3D cursor picks the middle box by ray, then moves, turns and stretches it.
            foreach (string state in new[] { "none", "Move 1 0 0 yaw 0 scale 1 1 1", "Rotate 1 0 0 yaw 15 scale 1 1 1", "Scale 1 0 0 yaw 15 scale 1 2 1" })
                Assert.Contains("picked: " + state + " | ", output);
            // The editor camera: W forward, R up, D right.
            foreach (string position in new[] { "0 0.7 3", "0 0.7 0", "0 1.5 0", "2 1.5 0" })
                Assert.Contains("camera: " + position + " | ", output);
        }

        [Fact]
        public void TwoDimensionalCursorTurnsAndScalesTheSpriteItHolds()
        {
            // Click "Start", drag 10 px right within it, on to 100 px, then down over "Options", and let go.
            string Drag = "wait 1\nmouse 140 175 left\nwait 1\nmouse 150 175 left\nwait 1\nmouse 240 175 left\nwait 1\nmouse 140 225 left\nwait 1\nmouse 140 225\nwait 1\n";
            TwoDimensionalCursor Cursor = null;
            string output = Run(Drag, line => { if (line == 0) (Cursor = Engine.Services.GetService<TwoDimensionalCursor>()).Mode = TransformationMode.Rotate; });
            Assert.Equal(new[] { "0", "5.7295775", "57.295776", "0" }, Values(output, "Rotation: "));
            Assert.Equal("Start", Cursor.SelectedSprite.Text);
            output = Run(Drag, line => { if (line == 0) Engine.Services.GetService<TwoDimensionalCursor>().Mode = TransformationMode.Scale; });
            Assert.Equal(new[] { "0.5", "0.6", "1.5", "0.5" }, Values(output, "Scale: "));
        }

        [Fact]
        public void ThreeDimensionalCursorTurnsATurnedBoxOn()
        {
            // The middle box is turned 30 degrees before it is picked in rotate mode; L turns it on.
            string output = Run("wait 1\npress D2\nmouse 480 370 left\nwait 1\nmouse 480 370\nhold 3 L\nwait 1\n", line =>
            {
                if (line == 0)
                    Engine.Services.GetService<ThreeDimensionalCursor>().List.Last().Rotation = Matrix.CreateRotationY(MathHelper.ToRadians(30));
            });
            Assert.Contains("picked: Rotate 0 0 0 yaw 30 scale 1 1 1 | ", output);
            Assert.Contains("picked: Rotate 0 0 0 yaw 45 scale 1 1 1 | ", output);
        }

        [Fact]
        public void ComponentsMoveTheActorShootAndPlayBonesAndFade()
        {
            string output = Run("hold 30 LeftThumbstickUp\nwait 1\npress RightTrigger\nwait 250\n");
            // PI_AnalogMovement: half a second forward at 10 units a second, then one ShotActor.
            Assert.Contains("actor: 0 0 -10, shots 0 | ", output);
            Assert.Contains(", shots 1 | ", output);
            // BonePhysicPlayer: the bone actor follows its box from 10 down onto the middle box.
            List<string> bones = Values(output, "bone actor y: ");
            Assert.StartsWith("10, fades 0", bones[0]);
            Assert.Matches(@"^1, fades [2-9]$", bones.Last());
            // ChangeColor made the background coral.
            Assert.Contains(Top, output);
        }

        [Fact]
        public void StickMovesTheActorWhileItFalls()
        {
            // With gravity on, the actor falls about 1.2 in the half second the stick drives it.
            string output = Run("hold 30 LeftThumbstickUp\nwait 1\n", line =>
            {
                if (line == 0)
                    Engine.GameScreens["Scene"].Components.OfType<PhysicActor>().First(a => a.Input is PI_AnalogMovement).PhysicsObject.Body.ApplyGravity = true;
            });
            Assert.Contains("actor: 0 -1.2 -10, ", output);
        }

        [Fact]
        public void AvatarRunsWhileMovedAndIdlesStandingInBothGames()
        {
            foreach (bool Multiplayer in new[] { false, true })
            {
                AvatarPlayer Player = null;
                List<string> Played = new List<string>();
                Run("wait 1\nhold 5 LeftThumbstickLeft\nwait 5\n", line =>
                {
                    if (line == 0)
                    {
                        Player = new AvatarPlayer(Engine.GameScreens["Scene"], PlayerIndex.One);
                        if (Multiplayer) new Input_MultiplayerGame(Player); else new Input_NormalGame(Player);
                    }
                    if (line >= 2)
                        Played.Add(Player.Avatar.Animation.AnimationName);
                });
                Assert.Equal(new[] { "Running", "Idle" }, Played);
            }
        }

        /// <summary>A program's component that fails in Update, or only in Draw.</summary>
        class Failing : Component
        {
            bool InDraw;

            public Failing(bool InDraw) : base(GenerateRandomName(), Engine.GameScreens["Scene"]) { this.InDraw = InDraw; }

            public override void Update() { if (!InDraw) throw new TimeoutException(); }

            public override void Draw() { if (InDraw) throw new TimeoutException(); }
        }

        [Fact]
        public void AComponentsErrorInUpdateOrDrawReachesTheProgram()
        {
            foreach (bool InDraw in new[] { false, true })
            {
                Exception e = Assert.ThrowsAny<Exception>(() => Run("wait 1\nwait 1\n", line => { if (line == 1) new Failing(InDraw); }));
                Assert.IsType<TimeoutException>(e.InnerException);
            }
        }

        [Fact]
        public void ContentManagerUnloadsOneAsset()
        {
            string output = Run("press F2\nwait 1\n");
            Assert.Contains("unload: logo disposed True, read again True, back disposed False", output);
        }
    }
}
