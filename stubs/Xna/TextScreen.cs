// Stand-in for the XNA Framework 3.1: the "screen" of this build. Nothing is drawn in pixels;
// the strings that SpriteBatch.DrawString draws in a frame are gathered here, and after each frame
// whose text differs from the frame before one line "frame N: text | text | ..." goes to standard
// output. A sound, cue or song that starts prints "frame N: sound NAME" at once.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework
{
    internal static class TextScreen
    {
        /// <summary>Number of the frame being run (the first frame is 1).</summary>
        internal static int Frame;

        static readonly List<string> current = new List<string>();
        static string last = "";

        /// <summary>Forgets the previous frame's text; called when a game starts running.</summary>
        internal static void Reset()
        {
            Frame = 0;
            current.Clear();
            last = "";
        }

        /// <summary>Records one drawn string.</summary>
        internal static void Text(string text)
        {
            current.Add(text.Replace("\r\n", " ").Replace('\n', ' '));
        }

        /// <summary>Prints that a sound, cue or song started.</summary>
        internal static void Sound(string name)
        {
            Console.Out.WriteLine("frame " + Frame + ": sound " + name);
        }

        /// <summary>Ends the frame: prints its text when it differs from the frame before.</summary>
        internal static void EndFrame()
        {
            string line = string.Join(" | ", current);
            current.Clear();
            if (line != last)
            {
                Console.Out.WriteLine("frame " + Frame + ": " + line);
                last = line;
            }
        }
    }
}
