// Tests of the racing game IxvoRio: its jobs run through the program (Main with an input, the
// printed screen), and the rules they rest on (lap counting, lap times, items) through its classes.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxvoRio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test runs the game from its entry point: Run goes through ProgramRunner with an input
    /// script, and Play builds the game here so that hooks can reach its objects. Both read the
    /// printed screen lines "frame N: text | text".
    /// </summary>
    public class IxvoRioTests
    {
        /// <summary>
        /// The menu line shows near frame 120 (see MenuAppearsAfterTwoSeconds), so every key after
        /// these 130 frames reaches the menu.
        /// </summary>
        const string ToMenu = "wait 130\n";
        /// <summary>
        /// Only the first lap time must be written as two digits, two digits and three digits; the
        /// other times only need to be digits and colons.
        /// </summary>
        const string Results = @"1\. Runde: \d\d:\d\d:\d{3} \| 2\. Runde: [\d:]+ \| 3\. Runde: [\d:]+ \| Gesamtzeit: [\d:]+ \| Sauerei wird vorbereitet";

        /// <summary>
        /// XNA_GAMEPADS is the number of pads the test drives: "0" for keyboard tests, "1" for pad
        /// tests, "2" when player two uses a pad.
        /// </summary>
        static string Run(string input, string pads = "0")
        {
            // Game exists in both Microsoft.Xna.Framework and IxvoRio, both imported, so the name
            // is spelled out from the global namespace.
            return ProgramRunner.Run(typeof(global::IxvoRio.Game).Assembly, input, ("XNA_GAMEPADS", pads));
        }

        /// <summary>Frame number of the first screen line whose text starts with the pattern, or -1.</summary>
        static int FrameOf(string output, string pattern)
        {
            // Multiline lets ^ match at each line start, so the first match is the earliest frame;
            // "frame 120: IxvoRio | ..." gives 120.
            Match m = Regex.Match(output, @"^frame (\d+): " + pattern, RegexOptions.Multiline);
            // The -1 makes the "> 130" and "> 0" checks fail when the text never appears.
            return m.Success ? int.Parse(m.Groups[1].Value) : -1;
        }

        [Fact]
        public void MenuAppearsAfterTwoSeconds()
        {
            // One frame is 1/60 s, as the lap test's 60 frames read 00:01:000, so two seconds is
            // frame 120 and 150 frames cover it.
            string output = Run("wait 150\n");
            Assert.Contains("sound jericho", output);
            Assert.InRange(FrameOf(output, @"IxvoRio \| "), 118, 122);
            Assert.Contains("Anzahl Spieler | Strecke", output);
        }

        [Fact]
        public void KeyboardMenuPicksPlayersAndTrack()
        {
            // Right picks two players: the race shows a lap counter and a clock per half screen.
            Assert.Contains("0 | 00:00:000 | 0 | 00:00:000", Run(ToMenu + "press Right\npress Enter\nwait 5\n"));
            // Down moves to the tracks; Left from the first wraps to the third, which is not built.
            Assert.Contains("Dieses Level gibts noch nicht", Run(ToMenu + "press Down\npress Left\npress Enter\nwait 2\n"));
        }

        [Fact]
        public void PadMenuHelpCreditsBackAndExit()
        {
            // B shows help and X the credits (pictures only, so the text goes); Back returns.
            string help = Run(ToMenu + "press B\nwait 5\npress Back\nwait 5\n", "1");
            Assert.Contains("Using Gamepad", help);
            // After B the screen at frame 131 is empty, and the menu title is back by frame 137
            // after Back. The \r? accepts either newline form.
            Assert.Matches(@"frame 131: \r?\nframe 137: IxvoRio \|", help);
            // The credits screen also prints an empty line at frame 131.
            Assert.Matches(@"frame 131: \r?\n", Run(ToMenu + "press X\nwait 5\n", "1"));
            // Back in the menu ends the game: the A after it starts no race.
            Assert.DoesNotContain("00:00:000", Run(ToMenu + "press Back\nwait 5\npress A\nwait 5\n", "1"));
        }

        [Fact]
        public void KeyboardRaceOnFirstTrackEndsInResultsAndEscapeReturnsToMenu()
        {
            // The alternating W and S holds drive the buggie through its laps. Escape at the end
            // leaves the results screen.
            string output = Run(ToMenu + "press Enter\nhold 260 W\nhold 260 S\nhold 330 W\nhold 400 S\nwait 30\npress Escape\nwait 5\n");
            // Each lap count from 0 to 3 must show after the menu frames, that is, during the
            // race.
            foreach (string lap in new[] { "0", "1", "2", "3" })
                Assert.True(FrameOf(output, lap + @" \| ") > 130, "lap " + lap);
            Assert.Matches(Results, output);
            // Searched only from the results on, so the menu title found is the one that Escape
            // brought back.
            Assert.True(FrameOf(output.Substring(output.IndexOf("Gesamtzeit")), @"IxvoRio \| ") > 0);
        }

        [Fact]
        public void PadRaceOnSecondTrackEndsInResultsAndBackReturnsToMenu()
        {
            // DPadDown moves to the track row and DPadRight picks the second track. The trigger
            // holds drive the laps.
            string output = Run(ToMenu + "press DPadDown\npress DPadRight\npress A\nhold 220 RightTrigger\nhold 400 LeftTrigger\n"
                + "hold 240 RightTrigger\nhold 500 LeftTrigger\nwait 30\npress Back\nwait 5\n", "1");
            Assert.Matches(Results, output);
            Assert.True(FrameOf(output.Substring(output.IndexOf("Gesamtzeit")), @"IxvoRio \| ") > 0);
        }

        [Fact]
        public void BasketAheadGivesAnItemThatSpaceUses()
        {
            // On the second track a basket lies straight ahead of the start.
            string output = Run(ToMenu + "press Down\npress Right\npress Enter\nhold 330 W\nwait 30\npress Space\nwait 5\n");
            // Any one of these four sounds counts, since the item in the basket varies.
            Assert.Matches(@"sound (CHICKEN2_FREE|CAT2|COW_REAL5_FREE|lila)", output);
        }

        [Fact]
        public void TwoPlayersShareASplitScreenAndEachCountsLaps()
        {
            // Player two's buggie starts turned about; Y puts it on the course.
            string output = Run(ToMenu + "press DPadRight\npress A\npress 2:Y\nhold 250 RightTrigger 2:RightTrigger\n", "2");
            // Player two's counter reads 1 while player one's still reads 0; the next line shows
            // both at 1.
            Assert.Contains("0 | 00:00:000 | 1 | 00:00:000", output);
            Assert.Contains("1 | 00:00:000 | 1 | 00:00:000", output);
        }

        [Fact]
        public void FunctionKeysToggleAndPrintTheirState()
        {
            // The keys are pressed twice, so each toggle prints its state both turned on and
            // turned back off.
            string keys = "press F2\npress F3\npress F4\npress F5\npress F8\n";
            string output = Run(ToMenu + "press Enter\nwait 5\n" + keys + keys);
            foreach (string state in new[] { "Framerate: ", "Wireframe: ", "ShadowMap: ", "Bounding Boxes Physic: ", "viewFrustumCullingActive: " })
                Assert.True(output.IndexOf(state + "True") >= 0 && output.IndexOf(state + "False") >= 0, state);
            // With a toggle on, a value 62.5 follows player one's clock in the race line.
            Assert.Contains("0 | 00:00:000 | 62.5", output);
        }

        /// <summary>The game with a hook run before each race update.</summary>
        class Race : global::IxvoRio.Game
        {
            /// <summary>
            /// This starts at -1 because Play's wrapper adds one before each step, so the first
            /// race update sees 0.
            /// </summary>
            public int RaceFrame = -1;
            /// <summary>
            /// No-op defaults let Update call the hooks without null checks.
            /// </summary>
            public Action<Race, GameTime> Step = delegate { };
            public Action<Race> Starting = delegate { };

            /// <summary>
            /// The hooks run before base.Update, so a position set in Step is used by that same
            /// frame's update.
            /// </summary>
            protected override void Update(GameTime gameTime)
            {
                // This is called on every update while the game is in its start delay; the resize
                // test relies on that.
                if (Gamestate == GameProperties.GAMESTATES.NOTSTARTED)
                    Starting(this);
                if (Gamestate == GameProperties.GAMESTATES.IMHUEHNERSTALL || Gamestate == GameProperties.GAMESTATES.INDERSAUEREI)
                    Step(this, gameTime);
                base.Update(gameTime);
            }
        }

        /// <summary>
        /// The input script is fed as standard input and the screen is taken from standard output.
        /// After runs once Run has returned and before the game is disposed, so it can check the
        /// final state.
        /// </summary>
        static string Play(string input, Action<Race, GameTime> step, Action<Race> after, Action<Race> starting = null)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            // Keyboard only; the finally block clears this so later tests do not inherit it.
            Environment.SetEnvironmentVariable("XNA_GAMEPADS", "0");
            try
            {
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                using (Race game = new Race())
                {
                    game.Step = (g, t) => { g.RaceFrame++; step(g, t); };
                    // If no starting hook is given, the no-op stays.
                    game.Starting = starting ?? game.Starting;
                    game.Run();
                    after(game);
                }
            }
            finally
            {
                // The console and environment are restored even when the game throws, because all
                // tests share them.
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                Environment.SetEnvironmentVariable("XNA_GAMEPADS", null);
            }
            return output.ToString();
        }

        [Fact]
        public void LapsCountOnLeavingTheCounterAndTheClockTimesEachLap()
        {
            // The buggie is set inside the counter's sphere for 5 frames every 60 frames.
            string output = Play(ToMenu + "press Enter\nwait 400\n", (g, t) =>
            {
                // Frames are counted from the 100th race frame. The buggie goes into the sphere at
                // r = 0, 60, 120, 180 and leaves at 5, 65, 125, 185, giving four crossings 60
                // frames apart. That is three laps of one second each.
                int r = g.RaceFrame - 100;
                // Zeroing the velocity every frame keeps the buggie where the step puts it.
                g.Buggies[0].Body.Velocity = Vector3.Zero;
                if (r >= 0 && r < 240 && r % 60 == 0)
                    g.Buggies[0].Body.Position = GameProperties.Instance.LAPCOUNTER_TRACK_HS;
                if (r >= 0 && r < 240 && r % 60 == 5)
                    g.Buggies[0].Body.Position = GameProperties.Instance.BUGGIE_INIT_POSITION;
            }, g =>
            {
                Assert.Equal(GameProperties.GAMESTATES.RESULTS, g.Gamestate);
                Assert.Equal(Clock.CLOCK.STOPPED, g.Clock.Running);
            });
            // 60 frames apart matches the 60-frame spacing of the crossings.
            Assert.Equal(60, FrameOf(output, @"2 \| ") - FrameOf(output, @"1 \| "));
            Assert.Equal(60, FrameOf(output, @"3 \| ") - FrameOf(output, @"2 \| "));
            Assert.Contains("1. Runde: 00:01:000 | 2. Runde: 00:01:000 | 3. Runde: 00:01:000 | Gesamtzeit: 00:03:000", output);
        }

        [Fact]
        public void ASecondRaceCountsItsOwnLapsOnItsOwnTrack()
        {
            // As above, a lap every 60 frames; Escape leaves the first results for a second race.
            string output = Play(ToMenu + "press Enter\nwait 300\npress Escape\nwait 5\npress Enter\nwait 300\n", (g, t) =>
            {
                // Only one track component may exist, so the first race's track must be gone when
                // the second loads.
                Assert.Single(g.Components.OfType<Track>());
                g.Buggies[0].Body.Velocity = Vector3.Zero;
                // RaceFrame is not reset between races, so both races key off the same running
                // count modulo 60.
                if (g.RaceFrame % 60 == 0)
                    g.Buggies[0].Body.Position = GameProperties.Instance.LAPCOUNTER_TRACK_HS;
                if (g.RaceFrame % 60 == 5)
                    g.Buggies[0].Body.Position = GameProperties.Instance.BUGGIE_INIT_POSITION;
            }, g => Assert.Equal(GameProperties.GAMESTATES.RESULTS, g.Gamestate));
            Assert.Equal(2, Regex.Matches(output, "Gesamtzeit").Count);
        }

        [Fact]
        public void KeyboardSteeringWhileReversingKeepsReversing()
        {
            // The buggie reverses for 150 frames, then steers with A while still holding S. A dot
            // with the body's Right axis below -1 is this test's sign that it is still reversing.
            Play(ToMenu + "press Enter\nhold 150 S\nhold 20 S A\n", (g, t) => { }, g =>
                Assert.True(Vector3.Dot(g.Buggies[0].Body.Velocity, g.Buggies[0].Body.Orientation.Right) < -1, "reversing"));
        }

        [Fact]
        public void BasketGivesOneItemThrownItemsFallAndTheTetrapakBoosts()
        {
            int before = -1, picked = -1;
            float thrownY = 0, fallenY = 0, buggieY = 0;
            bool boostOn = false, boostLater = false, boostEnded = false;
            // This is the first basket's position; the buggie is set 6.5 units beside it on X to
            // take it.
            Vector3 korb = GameProperties.Instance.KORBPOSITIONS_IDS[0];
            Play(ToMenu + "press Down\npress Right\npress Enter\nwait 1200\n", (g, t) =>
            {
                int r = g.RaceFrame;
                Buggie buggie = g.Buggies[0];
                // At frame 200 the buggie has picked up nothing, so before must be 0.
                if (r == 200)
                {
                    // beside the first basket, which has landed by now
                    before = g.ActiveItem;
                    buggie.Body.Position = new Vector3(korb.X + 6.5f, 1, korb.Z);
                }
                if (r == 220)
                {
                    picked = g.ActiveItem;
                    // Item 3 is set by hand before throwing, whatever the basket gave; the
                    // assertion calls it the pitchfork.
                    g.setActiveItem(3);
                    buggieY = buggie.Body.Position.Y;
                    g.shotItem(t, PlayerIndex.One);
                }
                if (r == 221)
                    thrownY = g.Components.OfType<PhysicObject>().Last().PhysicsBody.Position.Y;
                if (r == 300)
                {
                    fallenY = g.Components.OfType<PhysicObject>().Last().PhysicsBody.Position.Y;
                    // Item 4 is the tetrapak; the buggie's MilkaShaderActive flag is read as the
                    // boost being on.
                    g.setActiveItem(4);
                    g.shotItem(t, PlayerIndex.One);
                    boostOn = buggie.MilkaShaderActive;
                    // off the basket, which comes back after five seconds
                    buggie.Body.Position = GameProperties.Instance.BUGGIE_INIT_POSITION;
                }
                // The boost is still on 9 seconds after use and off by 13 seconds.
                if (r == 300 + 9 * 60)
                    boostLater = buggie.MilkaShaderActive;
                if (r == 300 + 13 * 60)
                    boostEnded = !buggie.MilkaShaderActive;
            }, g => Assert.Equal(0, g.ActiveItem));
            // With both items used and the buggie moved off the basket, the item slot ends at 0.
            Assert.Equal(0, before);
            Assert.InRange(picked, 1, 4);
            // The thrown item starts 9 to 11 units above the buggie and must drop more than 5 by
            // frame 300.
            Assert.InRange(thrownY - buggieY, 9f, 11f);
            Assert.True(fallenY < thrownY - 5, "the pitchfork falls");
            Assert.True(boostOn && boostLater && boostEnded, "the tetrapak boosts for its seconds");
        }

        [Fact]
        public void BasketHidesWhenTakenAndComesBackFiveSecondsLater()
        {
            // Taken in second 56, so the five seconds run past the full minute.
            bool hidden = false, shown = false;
            Vector3 korb = GameProperties.Instance.KORBPOSITIONS_IDS[0];
            Play(ToMenu + "press Down\npress Right\npress Enter\nwait 3700\n", (g, t) =>
            {
                // Real seconds since the run began, not race frames, time the basket's five-second
                // return.
                double s = t.TotalRealTime.TotalSeconds;
                // The non-buggie, non-track object nearest the basket's position is taken as the
                // basket.
                PhysicObject basket = g.Components.OfType<PhysicObject>().Where(o => !(o is Buggie) && !(o is Track))
                    .OrderBy(o => (o.PhysicsBody.Position - korb).Length()).First();
                // For a tenth of a second the buggie is held beside the basket so it takes it.
                if (s >= 56 && s < 56.1)
                    g.Buggies[0].Body.Position = new Vector3(korb.X + 6.5f, 1, korb.Z);
                // Once the basket goes invisible, the buggie is moved away so it cannot take the
                // basket again when it returns.
                if (s >= 56.1 && s < 60 && !basket.Visible && !hidden)
                {
                    hidden = true;
                    g.Buggies[0].Body.Position = GameProperties.Instance.BUGGIE_INIT_POSITION;
                }
                // 63 s leaves a margin past 56 + 5; the 0.02 s window is about one frame.
                if (s >= 63 && s < 63.02)
                    shown = basket.Visible;
            }, g => { });
            Assert.True(hidden, "taken");
            Assert.True(shown, "back");
        }

        [Fact]
        public void SplitScreenViewsFitTheScreenAndCullOnlyWhatIsOutOfView()
        {
            Play(ToMenu + "press Right\npress Enter\nwait 30\n", (g, t) => { }, g =>
            {
                Camera cam = g.Camera; // player two's, drawn last
                // Player two's half screen must end at the bottom edge of the 720-pixel screen.
                Assert.Equal(720, cam.Viewport.Y + cam.Viewport.Height);
                // A point the projection shows three quarters of the way out to the side.
                Matrix eye = Matrix.Invert(cam.View);
                // M11 scales view-space x. At depth 100, a sideways offset of 75 / M11 gives x =
                // M11 · (75 / M11) / 100 = 0.75, inside the -1..1 range.
                Assert.True(cam.pointInFrustum(cam.Position + eye.Forward * 100 + eye.Right * (75 / cam.Projection.M11)), "side");
                // A large box around the camera has every corner out of view but fills it.
                Assert.True(cam.boundingBoxInFrustum(new BoundingBox(new Vector3(-1000), new Vector3(1000)), cam.Position), "box");
            });
        }

        [Fact]
        public void PlayerTwoLeavesWithOnePlayerAndComesBackWithTwo()
        {
            // In the one-player race player two's buggie is set inside the counter's sphere for 5
            // frames every 60 frames; its laps must not end the race.
            int solo = 0;
            bool shown = false;
            Play(ToMenu + "press Right\npress Enter\nwait 5\npress Escape\npress Right\npress Enter\nwait 300\n"
                + "press Escape\npress Right\npress Enter\nwait 5\n", (g, t) =>
            {
                // Solo counts frames of the one-player race. Player two's unused buggie is put in
                // the sphere on counts 0, 60, 120 and so on, and taken back out five frames later.
                if (g.Players == GameProperties.PLAYERS.PLAYER1 && solo++ % 60 == 0)
                    g.Buggies[1].Body.Position = GameProperties.Instance.LAPCOUNTER_TRACK_HS;
                if (g.Players == GameProperties.PLAYERS.PLAYER1 && solo % 60 == 5)
                    g.Buggies[1].Body.Position = GameProperties.Instance.BUGGIE2_INIT_POSITION;
                // Only the last frame's value stays, which is the two-player race started by the
                // final Enter.
                shown = g.Components.Contains(g.Buggies[1]);
            }, g => { });
            // More than 250 one-player frames means player two's crossings never ended that race.
            Assert.True(solo > 250, "the one-player race went on");
            Assert.True(shown, "player two's buggie is shown again");
        }

        [Fact]
        public void ResizeDuringTheStartDelayKeepsTheGameStarting()
        {
            // Resize is called during the start delay, and the game must still reach the menu the
            // ToMenu wait leads to.
            Play(ToMenu, (g, t) => { }, g => Assert.Equal(GameProperties.GAMESTATES.MENU, g.Gamestate), g => g.Resize(g, EventArgs.Empty));
        }

        [Fact]
        public void DeviceSettingsComeFromTheDisplay()
        {
            // The stand-in's display is 1280 wide: 1280x720 with four samples.
            Play("wait 1\n", (g, t) => { }, g =>
            {
                PresentationParameters p = g.Graphics.PresentationParameters;
                Assert.Equal(1280, p.BackBufferWidth);
                Assert.Equal(720, p.BackBufferHeight);
                Assert.Equal(MultiSampleType.FourSamples, p.MultiSampleType);
                // The stand-in reports one quality level, so 0 is the only valid one.
                Assert.Equal(0, p.MultiSampleQuality);
            });
        }
    }
}
