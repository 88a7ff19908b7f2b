/*
 * Interprets text commands, one per string, whose words are split on spaces: "load" and "save"
 * pass the second word to Serializer, and "add" creates an object from a full type name, then
 * applies "-Name:" and "-Screen:" options when it is a GameScreen or Component. Run first calls
 * Engine.Reset and ignores any failure there, then handles lines in order. Any exception ends the
 * whole run and is appended to the caller's list. Save and Load store a command list as XML,
 * keeping the previous file under a ".old" extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using System.Xml.Serialization;
using System.IO;

namespace SyvaTo
{
    public static class Script
    {
        /// <summary>
        /// A single space; doubled spaces give empty words, which match no command or option.
        /// </summary>
        static char SEPARADOR = " ".ToCharArray()[0];

        /// <summary>
        /// Wraps the single line in a list so it goes through Run, including the Engine.Reset that
        /// Run does first.
        /// </summary>
        public static void RunLine(string Line, List<Exception> Exceptions)
        {
            List<string> Scrip = new List<string>();
            Scrip.Add(Line);
            Run(Scrip,Exceptions);
        }

        public static void Run(List<string> Scrip, List<Exception> Exceptions)
        {
            try
            {
                // A failed reset is swallowed so the script still runs.
                Engine.Reset();
            }
            catch
            {
                
            }
            // The try covers the whole loop, so an error on one line skips every later line, and
            // at most one exception is added per call.
            try
            {
                foreach (string Orden in Scrip)
                {
                    bool Add = false;
                    bool LoadS = false;
                    bool SaveS = false;

                    // Word zero is the command; a "load", "save" or "add" line with no second word
                    // throws IndexOutOfRangeException on Parametros[1], which the catch below
                    // records.
                    string[] Parametros = Orden.Split(SEPARADOR);

                    if (Parametros[0] == "add")
                        Add = true;
                    if (Parametros[0] == "load")
                        LoadS = true;
                    if (Parametros[0] == "save")
                        SaveS = true;

                    if(LoadS)
                    {
                        Serializer.Load(Parametros[1]);
                    }
                    if(SaveS)
                    {
                        Serializer.Save(Parametros[1]);
                    }

                    if (Add)
                    {
                        // The assembly name is the text before the first dot. For example,
                        // "SyvaTo.Camera" loads assembly "SyvaTo", and the full name is then looked up
                        // there.
                        string[] Resolutor = Parametros[1].Split(".".ToCharArray()[0]);
                        Assembly Ensamblador = Assembly.Load(Resolutor[0]);
                        // If the name is not found here, GetType returns null and
                        // Activator.CreateInstance then throws ArgumentNullException.
                        Type T = Ensamblador.GetType(Parametros[1]);


                        //Inicializo la nueva instancia
                        object Activador = Activator.CreateInstance(T);


                        if (Activador is GameScreen)
                        {
                            GameScreen Screen = (GameScreen)Activador;

                            // Every word is scanned, including the command and type name, so if
                            // "-Name:" appears twice the later one wins.
                            for (int i = 0; i < Parametros.Count(); i++)
                            {
                                //Establezco el nombre
                                if (Parametros[i].StartsWith("-Name:"))
                                {
                                    // Strips the six-character "-Name:" prefix: "-Name:Menu"
                                    // becomes "Menu".
                                    string Nombre = Parametros[i].Remove(0, 6);
                                    Screen.Name = Nombre;
                                    
                                }
                            }
                        }

                        if (Activador is Component)
                        {
                            Component Component = (Component)Activador;

                            for (int i = 0; i < Parametros.Count(); i++)
                            {
                                //Cojo de dónde pertenece
                                if (Parametros[i].StartsWith("-Screen:"))
                                {
                                    // Strips the eight-character "-Screen:" prefix: "-Screen:Main"
                                    // becomes "Main", which picks the screen the component is
                                    // attached to.
                                    string Nombre = Parametros[i].Remove(0, 8);
                                    Component.AddComponent(Engine.GameScreens[Nombre]);
                                }
                                else if (Parametros[i].StartsWith("-Name:"))
                                {
                                    string Nombre = Parametros[i].Remove(0, 6);

                                    //Establezco el nombre
                                    Component.Name = Nombre;
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Exceptions.Add(E);
            }
        }

        public static void Save(List<string> List, string FileName)
        {
            // For example "level.xml" becomes "level.old", the backup name.
            string File = System.IO.Path.ChangeExtension(FileName, ".old");
            if(System.IO.File.Exists(FileName))
            {
                // An older backup is deleted first because File.Move throws when the target
                // already exists.
                if(System.IO.File.Exists(File)) 
                    System.IO.File.Delete(File);
                System.IO.File.Move(FileName, File);
            }
            // FileMode.Create makes a new file or truncates an existing one.
            using (FileStream F = new FileStream(FileName,FileMode.Create))
            {
                XmlSerializer Format = new XmlSerializer(typeof(List<string>));
                Format.Serialize(F, List);
                F.Flush();
                F.Close();
            }
        }

        public static List<string> Load(string FileName)
        {
            List<string> list;
            // FileMode.Open throws FileNotFoundException when the file is missing.
            using (FileStream F = new FileStream(FileName, FileMode.Open))
            {
                XmlSerializer Format = new XmlSerializer(typeof(List<string>));
                list = (List<string>)Format.Deserialize(F);
            }
            return list;
        }
    }
}
