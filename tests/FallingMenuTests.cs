/*
 * Runs the Falling program end to end through ProgramRunner with scripted pad input, then checks
 * the printed frame lines and the XML high-score file it leaves in storage. Each test instance has
 * its own temporary folder, passed as XNA_STORAGE, so tables from other tests never mix in. Run
 * clears the in-memory high-score list before each run, so the game reads or creates the table in
 * that folder. Tests that change the static Guide.SimulateTrialMode or
 * LocalMultiLobby.numberPlayers set them back in finally, because later tests share that state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Falling;
using Microsoft.Xna.Framework.GamerServices;
using SyvaTo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Falling's start, main menu, high-score table, credits and lobby, each run from Program.Main
    /// with an input; and the high-score rules they rest on.
    /// </summary>
    public class FallingMenuTests
    {
        // Splash, title, Start: the main menu, its avatar floating at (1, 1).
        const string ToMenu = "wait 175\npress Start\nwait 5\n";
        /// <summary>
        /// A frame's strings are joined with " | ", so this is the whole text of the main menu
        /// frame.
        /// </summary>
        const string Menu = "[A] | Enter | [LTHUMB] | Move";

        /// <summary>
        /// The folder itself is not created here; opening the storage container creates it with its
        /// title subfolder.
        /// </summary>
        string storage = Path.Combine(Path.GetTempPath(), "FallingMenu" + Guid.NewGuid().ToString("N"));

        string SaveFile { get { return Path.Combine(storage, "Falling Down", "savegame.sav"); } }

        /// <summary>
        /// Runs the program on a new storage folder, with no table left in memory by an earlier run.
        /// </summary>
        string Run(string input)
        {
            // When Engine.Content is null, a one-frame run comes first in a separate folder
            // (storage + "0"), so whatever it saves stays out of the folder under test.
            if (Engine.Content == null)
                ProgramRunner.Run(typeof(Game1).Assembly, "wait 1\n", ("XNA_STORAGE", storage + "0"));
            GameSystem.HighScores.Clear();
            return ProgramRunner.Run(typeof(Game1).Assembly, input, ("XNA_STORAGE", storage));
        }

        /// <summary>
        /// Regex.Escape makes characters such as "|" and "[" match literally; the result is the
        /// count of non-overlapping occurrences.
        /// </summary>
        static int Count(string output, string text)
        {
            return Regex.Matches(output, Regex.Escape(text)).Count;
        }

        [Fact]
        public void StartShowsTheTitleAfterTheSplashAndStartOpensTheMenu()
        {
            string output = Run("wait 200\npress Start\nwait 5\n");

            // The splash draws its logo, no text, for about three seconds.
            Assert.StartsWith("frame 173: Press the Start Button\n", output);
            // The first printed line is frame 173 because a frame prints only when its text
            // differs from the previous frame's, and the splash frames draw no strings.
            Assert.Contains(": Loading... | Press the Start Button\n", output);
            // Frames whose text repeats print nothing, so the last line shows the screen the run
            // ended on.
            Assert.EndsWith(": " + Menu + "\n", output);
        }

        [Fact]
        public void MenuRefusesMultiplayerInTrialThenOpensSinglePlayer()
        {
            // Trial mode is on here, so A on the multiplayer choice prints the refusal under the
            // menu; DPadUp then A opens the single-player screen.
            string output = Run(ToMenu + "hold 12 LeftThumbstickRight\npress A\nwait 3\n"
                + "hold 44 DPadUp\npress A\nwait 3\n");

            Assert.Contains(Menu + " | No Multiplayer in Trial Mode\n", output);
            Assert.EndsWith(": [START] | Start Game | [BACK] | Instructions\n", output);
        }

        [Fact]
        public void MenuBuyPlaysTheSelectionAndExitEndsTheProgram()
        {
            // Down and left onto Buy, A; then down and right onto Exit, A, and A again, unheard.
            string output = Run(ToMenu + "hold 40 LeftThumbstickDown\nhold 48 LeftThumbstickLeft\npress A\nwait 3\n"
                + "hold 50 LeftThumbstickDown\nhold 62 LeftThumbstickRight\npress A\nwait 3\npress A\nwait 3\n");

            // Start, Buy and Exit are heard; the last A is not, as the program has ended.
            Assert.Equal(3, Count(output, "sound select"));
        }

        [Fact]
        public async Task HighScoresShowTheTableCreatedInStorageAndTheExitSignLeaves()
        {
            // Down 24 frames and A opens the high scores; up 66 and right 12 reach the exit sign,
            // and A leaves.
            string output = Run(ToMenu + "hold 24 LeftThumbstickDown\npress A\nwait 3\n"
                + "hold 66 LeftThumbstickUp\nhold 12 LeftThumbstickRight\npress A\nwait 3\n");

            Assert.Contains(": [B] | Back | HighScores | Jamie The Best | 40 | Brow | 20 | Brow", output);
            // With no file in the new folder, the default table is Jamie The Best 40 followed by
            // ten Brow 20 rows, and it is printed once.
            Assert.Equal(10, Count(output, "Brow | 20"));
            Assert.EndsWith(": " + Menu + "\n", output);
            Assert.Equal("Jamie The Best", Read()[0].Name);

            // A stored table of twelve shows all twelve rows and still leaves.
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
            // Rows are Row1 with 99 down to Row12 with 88, since points are 100 - i for i from 1
            // to 12.
            using (FileStream stream = File.Create(SaveFile))
                new XmlSerializer(typeof(List<HighScore>)).Serialize(stream,
                    Enumerable.Range(1, 12).Select(i => new HighScore("Row" + i, 100 - i)).ToList());
            // The run is on another task so that a table that never leaves fails after one minute
            // instead of blocking the test.
            Task<string> run = Task.Run(() => Run(ToMenu + "hold 24 LeftThumbstickDown\npress A\nwait 3\n"
                + "hold 66 LeftThumbstickUp\nhold 12 LeftThumbstickRight\npress A\nwait 3\n"));
            Assert.True(await Task.WhenAny(run, Task.Delay(TimeSpan.FromMinutes(1))) == run, "the table hangs");
            Assert.Contains("| Row11 | 89 | Row12 | 88\n", await run);
            Assert.EndsWith(": " + Menu + "\n", await run);
        }

        [Fact]
        public void CreditsShowTheLoadedSceneAndBGoesBack()
        {
            // This walk ends on Credits; B returns to the menu, which is the last frame printed.
            string output = Run(ToMenu + "hold 80 LeftThumbstickDown\nhold 48 LeftThumbstickLeft\npress A\nwait 3\npress B\nwait 3\n");

            Assert.Contains(": [B] | Back | Credits | Falling | a game on the SyvaTo engine", output);
            Assert.EndsWith(": " + Menu + "\n", output);
        }

        [Fact]
        public void LobbyJoinsPadsInOrderAndXStartsARound()
        {
            // Trial mode is switched off so the lobby opens, and the static player count starts
            // from zero.
            Guide.SimulateTrialMode = false;
            LocalMultiLobby.numberPlayers = 0;
            try
            {
                string toLobby = "hold 12 LeftThumbstickRight\npress A\nwait 3\n";
                string output = Run(ToMenu + toLobby + "press 2:Start\nwait 2\npress Start\nwait 2\npress X\nwait 2\n"
                    + "press 2:Start\nwait 2\npress B\nwait 3\n" + toLobby + "press X\nwait 3\n");

                // Strips the "frame N: " prefix; IndexOf(':') + 2 skips the colon and the space,
                // so "frame 12: sound select" becomes "sound select".
                string[] lines = output.Trim().Split('\n').Select(l => l.Substring(l.IndexOf(':') + 2)).ToArray();
                int lobby = Array.IndexOf(lines, "[B] | Back | Join: Press | [START] | in the First GamePad");
                Assert.True(lobby > 0, output);
                Assert.Equal("sound select", lines[lobby + 1]);
                Assert.Equal("[B] | Back | Join: Press | [START] | in the Second GamePad | Need 1 More Player", lines[lobby + 2]);
                Assert.Equal("sound select", lines[lobby + 3]);
                Assert.Equal("[B] | Back | Join: Press | [START] | in the Third GamePad | Press | [X] | to start", lines[lobby + 4]);
                Assert.Equal(Menu, lines[lobby + 6]);
                // The lobby, opened again from the menu, shows the same text as before, with the
                // same pads still joined.
                Assert.Equal(lines[lobby + 4], lines[lobby + 8]);
                Assert.StartsWith("[START] | Start Game", lines[lobby + 10]);
            }
            finally
            {
                Guide.SimulateTrialMode = true;
                LocalMultiLobby.numberPlayers = 0;
            }
        }

        [Fact]
        public void SaveHighScorePlacesABetterScoreAndRefusesATie()
        {
            // A one-frame run loads or creates the default table in this folder: Jamie The Best 40
            // and ten Brow 20 rows.
            Run("wait 1\n");
            // SaveHighScore opens the storage container, which reads XNA_STORAGE, so the variable
            // points at this folder until the calls are done.
            Environment.SetEnvironmentVariable("XNA_STORAGE", storage);
            try
            {
                Assert.True(GameSystem.SaveHighScore(new HighScore("Ann", 30)));
                // A score equal to the lowest entry is not placed, so the result is false.
                Assert.False(GameSystem.SaveHighScore(new HighScore("Tie", 20)));
                Assert.True(GameSystem.SaveHighScore(new HighScore("Top", 90)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XNA_STORAGE", null);
            }

            List<HighScore> table = Read();
            Assert.Equal(new[] { "Top 90", "Jamie The Best 40", "Ann 30", "Brow 20" },
                table.Select(s => s.Name + " " + s.Points).Distinct());
            // The table stays at 11 rows: Ann 30 and Top 90 each push out one Brow 20, leaving 10
            // - 2 = 8 Brow rows.
            Assert.Equal(11, table.Count);
            Assert.Equal(8, table.Count(s => s.Name == "Brow"));
        }

        /// <summary>
        /// Deserializes the high-score table from the save file as a List&lt;HighScore&gt;.
        /// </summary>
        List<HighScore> Read()
        {
            using (FileStream stream = File.OpenRead(SaveFile))
                return (List<HighScore>)new XmlSerializer(typeof(List<HighScore>)).Deserialize(stream);
        }
    }
}
