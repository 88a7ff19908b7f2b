using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Falling;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using SyvaTo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Falling's single-player run and multiplayer round, each run from Program.Main with an input.
    /// </summary>
    public class FallingRunTests
    {
        // Title, main menu, the avatar floats up onto the single-player box and A opens the run.
        const string ToRun = "wait 180\npress Start\nwait 5\nhold 50 LeftThumbstickUp\nhold 30 LeftThumbstickRight\npress A\nwait 30\n";

        /// <summary>
        /// A storage folder whose high-score table holds 11 entries of the given points.
        /// </summary>
        static string NewStorage(int points = 50)
        {
            string dir = Path.Combine(Path.GetTempPath(), "FallingRun" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Falling Down"));
            using (FileStream stream = File.Create(Path.Combine(dir, "Falling Down", "savegame.sav")))
                new XmlSerializer(typeof(List<HighScore>)).Serialize(stream,
                    Enumerable.Range(0, 11).Select(i => new HighScore("Brow", points)).ToList());
            return dir;
        }

        static string Run(string input, string storage)
        {
            return ProgramRunner.Run(typeof(Game1).Assembly, input, ("XNA_STORAGE", storage), ("XNA_GAMERTAG", "Tester"));
        }

        static int Index(string output, string text)
        {
            int i = output.IndexOf(text);
            Assert.True(i >= 0, "missing \"" + text + "\" in:\n" + output);
            return i;
        }

        [Theory]
        [InlineData(0, "You Got a HighScore")]
        [InlineData(50, "You didn't got")]
        public void RunEndsOnTheSpikesAndSavesTheTable(int tablePoints, string result)
        {
            string storage = NewStorage(tablePoints), file = Path.Combine(storage, "Falling Down", "savegame.sav");

            // Standing still, the avatar meets the spikes a few meters down.
            string output = Run(ToRun + "press Start\nwait 300\npress A\nwait 10\n", storage);

            int end = Index(output, "sound floor");
            Assert.True(Index(output, "0 Meters") < end && Index(output, result) > end);
            Assert.True(output.LastIndexOf("[LTHUMB] | Move") > end, "A goes back to the menu");
            int meters = int.Parse(Regex.Matches(output.Substring(0, end), @"(\d+) Meters").Last().Groups[1].Value);
            List<HighScore> table;
            using (FileStream stream = File.OpenRead(file))
                table = (List<HighScore>)new XmlSerializer(typeof(List<HighScore>)).Deserialize(stream);
            Assert.Equal(tablePoints == 0, table.Any(s => s.Name == "Tester" && s.Points == meters));
            Assert.Equal(11, table.Count);
        }

        [Fact]
        public void TrialRunStopsAt100Meters()
        {
            // The blocks are random, so no fixed input lives long: before each frame of the run the
            // avatar is put midway between the spikes and the floor, as a good player would keep it.
            string text = ProgramRunner.Run(typeof(Game1).Assembly, new Keeper(ToRun + "press Start\n"), ("XNA_STORAGE", NewStorage()));
            Assert.True(Index(text, "99 Meters") < Index(text, "Just 100 Meters"));
            Assert.DoesNotContain("sound floor", text);
        }

        class Keeper : StringReader
        {
            int frames;

            public Keeper(string start) : base(start) { }

            public override string ReadLine()
            {
                string line = base.ReadLine();
                if (line != null || frames++ > 2200)
                    return line;
                GameScreen run = Engine.GameScreens.Find(s => s is NormalGameScreen);
                AvatarPlayer player = run == null ? null : run.Components.OfType<AvatarPlayer>().First();
                if (player != null)
                {
                    player.PhysicsObject.Position = new Vector3(0, Engine.Services.GetService<Camera>().Position.Y, 0);
                    player.PhysicsObject.Body.Velocity = Vector3.Zero;
                }
                return "wait 1";
            }
        }

        [Fact]
        public void BackShowsInstructionsAndBStartsANewRun()
        {
            string output = Run(ToRun + "press Back\nwait 30\npress B\nwait 30\npress Start\nwait 30\n", NewStorage());

            int instructions = Index(output, "[X] | Energy(Turbo)");
            Assert.True(output.IndexOf("Start Game", instructions) > instructions);
            Assert.True(Index(output, "0 Meters") > instructions);
        }

        [Fact]
        public void PausedRunLeavesWithBothShoulderButtons()
        {
            string output = Run(ToRun + "press Start\nwait 60\npress Start\nwait 30\npress LeftShoulder RightShoulder\nwait 30\n", NewStorage());

            int pause = Index(output, "Press the LB and RB | to go to the menu");
            Assert.True(output.IndexOf("[A] | Enter | [LTHUMB] | Move", pause) > pause);
        }

        // Menu to the lobby; the given pads join and X starts the round.
        static string ToRound(params string[] pads)
        {
            return "wait 180\npress Start\nwait 5\nhold 20 LeftThumbstickRight\npress A\nwait 10\n" +
                string.Join("", pads.Select(p => "press " + p + "Start\n")) + "press X\nwait 10\npress Start\n";
        }

        [Fact]
        public void MultiplayerRoundEndsWithTheLastPlayerStanding()
        {
            Guide.SimulateTrialMode = false;
            LocalMultiLobby.numberPlayers = 0;
            try
            {
                // Menu to the lobby, both pads join, X starts; player one walks off and falls.
                string output = Run(ToRound("", "2:") + "hold 150 LeftThumbstickLeft\nwait 300\npress Start\nwait 10\n", NewStorage());

                int round = Index(output, "[START] | Start Game");
                // Player one may land on a block; then the spikes take player two and player one wins.
                Match result = Regex.Match(output, @"No one got a highscore! \| But, (Player 2|Tester) \| won the game!");
                Assert.True(result.Success, output);
                Assert.True(round < Index(output, "sound floor") && round < result.Index);
                Assert.True(output.IndexOf("Press | [X] | to start", result.Index) > 0, "Start goes back to the lobby");
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        [Fact]
        public void FourPlayerRoundTakesEachPlayerOutOnceAndPausedRoundLeaves()
        {
            Guide.SimulateTrialMode = false;
            LocalMultiLobby.numberPlayers = 0;
            try
            {
                // All four stand still and the spikes reach them together: three are out, one wins.
                string output = Run(ToRound("", "2:", "3:", "4:") + "wait 450\n", NewStorage());
                int result = Index(output, "won the game!");
                Assert.Equal(3, Regex.Matches(output.Substring(0, result), "sound floor").Count);

                // Start pauses the round; one shoulder button stays, both go to the menu.
                output = Run(ToRound("", "2:") + "wait 30\npress Start\nwait 5\npress RightShoulder\nwait 5\n" +
                    "press LeftShoulder RightShoulder\nwait 5\n", NewStorage());
                Match pause = Regex.Match(output, @"frame (\d+): .*Press the LB and RB \| to go to the menu\nframe (\d+): \[A\] \| Enter \| \[LTHUMB\] \| Move\n$");
                Assert.True(pause.Success, output);
                Assert.True(int.Parse(pause.Groups[2].Value) - int.Parse(pause.Groups[1].Value) > 10, "RB alone left");
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
