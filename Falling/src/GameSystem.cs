/*
 * Holds the game-wide high-score table and the shared audio and storage handles, and reads and
 * writes the table as XML in a file named savegame.sav inside the "Falling Down" storage
 * container. Load fills the table with placeholder entries when it is empty, then replaces it with
 * the saved list if the file can be read; if the file cannot be opened or parsed, it writes a new
 * file through SaveHighScore. SaveHighScore ranks a score against the in-memory list, shifts lower
 * entries down, and rewrites the whole file. Both methods share the static HighScores list and
 * Device, so Device must be set before either can reach the file.
 */
using System;
using SyvaTo;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace Falling
{
    public static class GameSystem
    {
        /// <summary>
        /// Ranked from highest to lowest points. SaveHighScore copies values between existing slots
        /// and never adds or removes entries, so the length stays at whatever Load seeded or
        /// deserialized.
        /// </summary>
        public static List<HighScore> HighScores = new List<HighScore>();
        public static string GamerTag;
        public static Game Game;
        /// <summary>
        /// These assets are loaded in the static initializer, so the content must be loadable the
        /// first time any GameSystem member is used.
        /// </summary>
        public static Song BackgroundSong = Engine.Content.Load<Song>("Falling\\Sounds\\Falling");
        public static Song GameSong = Engine.Content.Load<Song>("Falling\\Sounds\\Falling");
        public static SoundEffect Selected = Engine.Content.Load<SoundEffect>("Falling\\Sounds\\select");
        /// <summary>
        /// Load and SaveHighScore both open the "Falling Down" container through this device.
        /// </summary>
        public static StorageDevice Device;

        /// <summary>
        /// Pauses the engine first. The device selector only starts when the Guide is visible;
        /// otherwise the method calls Load and returns null without choosing a device.
        /// </summary>
        private static StorageDevice StartDevice()
        {

            Engine.Pause(true);
            StorageDevice device;
            IAsyncResult result;
            if (Guide.IsVisible == true)
            {
                result =
                    Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null);
                Engine.Play(true);
            }
            else
            {
                Engine.Pause(true);
                Load();
                return null;
            }
            // Blocks on the asynchronous selector started above until it finishes, then returns
            // the chosen device.
            device = Guide.EndShowStorageDeviceSelector(result);
            return device;

        }

        public static void Load()
        {
                try
                {
                    // Placeholders are added only when the list is empty, so calling Load more
                    // than once does not add 11 more entries each time.
                    if (HighScores.Count == 0)
                    {
                        HighScores.Clear();
                        for (int count = 0; count < 11; count++)
                        {
                            HighScores.Add(new HighScore("Brow", 20));
                        }
                    }
                    // If Device is unset or the container cannot be opened, the exception reaches
                    // the outer empty catch and the seeded list stays in memory unchanged.
                    StorageContainer container = Device.OpenContainer("Falling Down");
                    string filename = Path.Combine(container.Path, "savegame.sav");
                    try
                    {
                        using (FileStream stream = new FileStream(filename, FileMode.Open))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(List<HighScore>));
                            // The deserialized list replaces the list object, so the file's entry
                            // count and order take over from the placeholders.
                            HighScores = (List<HighScore>)serializer.Deserialize(stream);
                            container.Dispose();
                        }
                    }
                    catch
                    {
                        // The container is released before SaveHighScore opens it again. With the
                        // 20-point placeholders, the 40-point entry beats slot 0, so a new file is
                        // written with that entry at the top.
                        container.Dispose();
                        SaveHighScore(new HighScore("Jamie The Best", 40));
                    }

            } catch { }
        }

        public static bool SaveHighScore(HighScore Score)
        {
            try
            {

                // This finds the first slot whose points the new score strictly beats. A tie does
                // not beat an entry, so a score equal to every entry is rejected.
                int onePlace = -1;
                for (int count = 0; count < (HighScores.Count); count++)
                {

                    if (Score.Points > HighScores[count].Points)
                    {
                        onePlace = count;
                        break;
                    }

                }
                if (onePlace > -1)
                {
                    // Entries are shifted down from the end and the last one is dropped. Example:
                    // with points [50,30,20] and a score of 35, onePlace is 1, slot 2 becomes 30
                    // and slot 1 becomes 35, giving [50,35,30].
                    for (int count = HighScores.Count - 1; count > onePlace; count--)
                    {
                        HighScores[count].Name = HighScores[count - 1].Name;
                        HighScores[count].Points = HighScores[count - 1].Points;
                    }
                    HighScores[onePlace].Name = Score.Name;
                    HighScores[onePlace].Points = Score.Points;

                    //Opens A FIle
                    StorageContainer container = Device.OpenContainer("Falling Down");
                    try
                    {
                        string filename = Path.Combine(container.Path, "savegame.sav");

                        // FileMode.Create truncates any existing save, so the file always holds
                        // exactly the current list.
                        using (FileStream stream = new FileStream(filename, FileMode.Create))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(List<HighScore>));
                            serializer.Serialize(stream, HighScores);
                            stream.Flush();
                            stream.Close();
                        }
                    }
                    finally
                    {
                        // The container is disposed even if serialization throws. That exception
                        // then reaches the outer catch and the method returns false, but the
                        // in-memory list already holds the new ranking.
                        container.Dispose();
                    }
                    return true;
                }
                else
                {
                    //Score isnt greater than any high scores
                    return false;
                }

            }
            catch
            {
                // The method also returns false when any step throws, for example when Device is
                // null.
                return false;

            }
        }


    }
}
