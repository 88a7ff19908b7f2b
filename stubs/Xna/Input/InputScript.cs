// Stand-in for the XNA Framework 3.1: where Keyboard, GamePad and Mouse get their state. The input is
// read from standard input (Console.In as it is when Game.Run starts), one command a line, read only
// when the frames of the command before it are used up:
//   wait N            N frames with nothing pressed
//   press NAME...     the names are down for one frame, then released
//   hold N NAME...    the names are down for N frames
//   mouse X Y [left]  the mouse is at X,Y, its left button down when "left" is given; this holds from
//                     the next frame on until the next mouse line. It uses up no frame of its own.
//   blank lines and lines starting with # are skipped.
// NAME is a Keys member (the keyboard) or a Buttons member (pad one); a name that is both (A, B, X, Y,
// Back) presses the key and pad one's button. 1:NAME .. 4:NAME name a button of pad one to four.
// Case does not matter. Thumbstick and trigger buttons also set the analog values (full deflection).
// An unknown name or line is reported on standard error as "input: unknown ..." and skipped.
// At the end of the input the game exits, after the last command's frames ran.
// The environment variable XNA_GAMEPADS gives the number of connected pads (0 to 4, default 4).
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Xna.Framework.Input
{
    internal static class InputScript
    {
        internal static Keys[] KeysDown = new Keys[0];
        internal static Buttons[] PadsDown = new Buttons[4];
        internal static int MouseX, MouseY;
        internal static bool MouseLeft;
        internal static int PadCount = ReadPadCount();

        static TextReader reader;
        static int framesLeft;
        static readonly Dictionary<string, Keys> keyNames = Names<Keys>();
        static readonly Dictionary<string, Buttons> buttonNames = Names<Buttons>();

        /// <summary>Nothing pressed, no input; reads XNA_GAMEPADS again.</summary>
        internal static void Reset()
        {
            reader = null;
            framesLeft = 0;
            KeysDown = new Keys[0];
            PadsDown = new Buttons[4];
            MouseX = MouseY = 0;
            MouseLeft = false;
            PadCount = ReadPadCount();
        }

        internal static void Start(TextReader input)
        {
            Reset();
            reader = input;
        }

        /// <summary>Sets the state of the next frame; false at the end of the input.</summary>
        internal static bool NextFrame()
        {
            while (framesLeft == 0)
            {
                string line = reader == null ? null : reader.ReadLine();
                if (line == null)
                {
                    reader = null;
                    return false;
                }
                Parse(line);
            }
            framesLeft--;
            return true;
        }

        static void Parse(string line)
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#"))
                return;
            int n, x, y;
            switch (w[0].ToLowerInvariant())
            {
                case "wait":
                    if (w.Length == 2 && int.TryParse(w[1], out n) && n >= 0) { Press(w, 2, n); return; }
                    break;
                case "press":
                    Press(w, 1, 1);
                    return;
                case "hold":
                    if (w.Length >= 2 && int.TryParse(w[1], out n) && n >= 0) { Press(w, 2, n); return; }
                    break;
                case "mouse":
                    if ((w.Length == 3 || w.Length == 4 && w[3].ToLowerInvariant() == "left")
                        && int.TryParse(w[1], out x) && int.TryParse(w[2], out y))
                    {
                        MouseX = x;
                        MouseY = y;
                        MouseLeft = w.Length == 4;
                        return;
                    }
                    break;
            }
            Console.Error.WriteLine("input: unknown " + line.Trim());
        }

        /// <summary>The names from w[first] on are down for the next frames.</summary>
        static void Press(string[] w, int first, int frames)
        {
            List<Keys> keys = new List<Keys>();
            Buttons[] pads = new Buttons[4];
            for (int i = first; i < w.Length; i++)
            {
                string name = w[i];
                int pad = 0;
                bool prefixed = name.Length > 2 && name[1] == ':' && name[0] >= '1' && name[0] <= '4';
                if (prefixed)
                {
                    pad = name[0] - '1';
                    name = name.Substring(2);
                }
                Keys key;
                Buttons button;
                bool known = false;
                if (!prefixed && keyNames.TryGetValue(name, out key)) { keys.Add(key); known = true; }
                if (buttonNames.TryGetValue(name, out button)) { pads[pad] |= button; known = true; }
                if (!known)
                    Console.Error.WriteLine("input: unknown " + w[i]);
            }
            KeysDown = keys.ToArray();
            PadsDown = pads;
            framesLeft = frames;
        }

        static int ReadPadCount()
        {
            int count;
            if (!int.TryParse(Environment.GetEnvironmentVariable("XNA_GAMEPADS"), out count))
                return 4;
            return Math.Max(0, Math.Min(4, count));
        }

        static Dictionary<string, T> Names<T>() where T : struct, Enum
        {
            Dictionary<string, T> names = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
            foreach (T value in Enum.GetValues<T>())
                names[value.ToString()] = value;
            return names;
        }
    }
}
