/*
 * Saves and loads the whole game state as an XML list of SerializeData records. Save collects one
 * record per GameScreen and then one per component marked Serialiable, checks every entry with
 * TestData and writes the list. Load reads the list back, creates an object for each record from
 * the type name in its Parent field and hands it the record. Finished is false while either method
 * runs and true once it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using SyvaTo;
using Microsoft.Xna.Framework;

namespace SyvaTo
{
    public static class Serializer
    {

        public static bool Finished = false;
        public static bool Editor = false;

        /// <summary>
        /// Holds the records of the last Save or Load. Screens come before components, which is
        /// also the order in which Load rebuilds them.
        /// </summary>
        public static List<SerializeData> Infos = new List<SerializeData>();

        public static void Save(string FileName)
        {
            Infos.Clear();
            Finished = false;
            for (int i = 0; i < Engine.GameScreens.Count; i++)
            {
                Engine.GameScreens[i].SerializeData();
                Infos.Add(Engine.GameScreens[i].Data);

                // The component pass runs inside the last screen iteration, so with no screens an
                // empty list is written.
                if (i == Engine.GameScreens.Count - 1)
                {
                    foreach (GameScreen item in Engine.GameScreens)
                    {
                        foreach (Component Component in item.Components)
                        {
                            if (Component.Serialiable)
                            {
                                Component.SerializeData();
                                Infos.Add(Component.Data);
                            }
                        }
                    }

                    foreach (SerializeData item in Infos)
                    {
                        foreach (Data item2 in item.Data)
                        {
                            item2.TestData();
                        }
                    }
                }
            }
            System.Console.WriteLine(Infos.Count);
            // The previous file is kept as a backup with its extension changed, so "level.xml"
            // becomes "level.old". An older backup is deleted first so that File.Move can succeed.
            string Backup = Path.ChangeExtension(FileName, ".old");
            if (File.Exists(FileName))
            {
                if (File.Exists(Backup))
                    File.Delete(Backup);
                File.Move(FileName, Backup);
            }

            using (FileStream s = new FileStream(FileName, FileMode.Create))
            {
                XmlSerializer S = new XmlSerializer(typeof(List<SerializeData>));

                S.Serialize(s, Infos);
                s.Flush();
                s.Close();
            }
            Finished = true;
        }

        public static void Load(string FileName)
        {
            Finished = false;
            Infos.Clear();
            List<SerializeData> Ergebnis;
            using (FileStream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer S = new XmlSerializer(typeof(List<SerializeData>));
                Ergebnis = (List<SerializeData>)S.Deserialize(stream);

            }
            Infos = Ergebnis;
            for (int i = 0; i < Infos.Count; i++)
            {
                // Type.GetType needs a resolvable type name, and CreateInstance needs a public
                // parameterless constructor, which is why components such as BoxObject and
                // SimpleComp have one. An unresolved name gives null, and CreateInstance then
                // throws.
                Type t2 = Type.GetType(Infos[i].Parent);
                object Obj = (System.Activator.CreateInstance(t2));
                 if (Obj is SyvaTo.Component)
                {
                    Component Comp = (Component)Obj;
                    if (Comp.Serialiable)
                    {
                        Comp.Data = Infos[i];
                        Comp.DeserializeData();
                    }
                }
                 if (Obj is GameScreen)
                 {
                     GameScreen Comp = (GameScreen)Obj;
                     Comp.Data = Infos[i];
                     Comp.DeserializeData();
                 }
                
                
            }
            Finished = true;
        }

    }
}
