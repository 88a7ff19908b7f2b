// Stand-in for the XNA Framework 3.1: ContentManager. No compiled content is read and nothing it
// makes can be drawn or played: Load<T> returns a blank placeholder of T, kept by name until Unload.
// Asset names are relative to RootDirectory (itself relative to the program's folder unless
// absolute); backslashes are taken as folders. A missing asset or folder is no error.
//   Model: one root bone (identity transform) and one mesh on it without parts, bounding sphere
//     center 0 radius 1, Tag null; unless "<root>/<name>.xml" exists, which gives the bounding
//     sphere and the Tag in this format (numbers whitespace-separated, invariant culture):
//       <Model>
//         <BoundingSphere Center="0 0 0" Radius="1" />                    (optional)
//         <Tag>                                           (optional; Tag becomes a Dictionary<string, object>)
//           <Vector3Array Key="Vertices">x y z x y z ...</Vector3Array>   (Vector3[])
//           <IntArray Key="Indices">0 1 2 ...</IntArray>                   (int[])
//           <BoundingBox Key="BoundingBox" Min="x y z" Max="x y z" />      (BoundingBox)
//           <StringDictionary Key="TextureData"><Entry Key="k" Value="v" /></StringDictionary>
//                                                                          (Dictionary<string, string>)
//           <Vector3 Key="..." Value="x y z" />                            (Vector3)
//           <Float Key="..." Value="..." />                                (float)
//           <String Key="..." Value="..." />                               (string)
//         </Tag>
//       </Model>
//   Texture2D or Texture: 1x1 texture; TextureCube: a blank cube; SpriteFont: a font that measures text;
//   Effect: parameters and techniques made on first use.
//   Any other T: made by its parameterless constructor (public or not); a string property Name,
//     when T has one, is set to the last part of the asset name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly Dictionary<string, object> loadedAssets = new Dictionary<string, object>();
        readonly List<IDisposable> disposableAssets = new List<IDisposable>();

        public ContentManager(IServiceProvider serviceProvider)
            : this(serviceProvider, "")
        {
        }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            RootDirectory = rootDirectory;
        }

        public string RootDirectory { get; set; }

        /// <summary>Reads the asset the first time; later calls with the same name return the same object until Unload.</summary>
        public virtual T Load<T>(string assetName)
        {
            object asset;
            if (!loadedAssets.TryGetValue(assetName, out asset))
            {
                asset = ReadAsset<T>(assetName, disposableAssets.Add);
                loadedAssets.Add(assetName, asset);
            }
            return (T)asset;
        }

        /// <summary>Makes a new placeholder of T and hands it to recordDisposableObject when it is disposable.</summary>
        protected virtual T ReadAsset<T>(string assetName, Action<IDisposable> recordDisposableObject)
        {
            string name = assetName.Substring(assetName.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory ?? "",
                assetName.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar));
            Type type = typeof(T);
            object asset;
            if (type == typeof(Model))
                asset = ReadModel(path + ".xml", name);
            else if (type == typeof(Texture2D) || type == typeof(Texture))
                asset = new Texture2D(null, 1, 1);
            else if (type == typeof(TextureCube))
                asset = new TextureCube(null);
            else if (type == typeof(SpriteFont))
                asset = new SpriteFont();
            else if (type == typeof(Effect))
                asset = new Effect(null);
            else
            {
                asset = Activator.CreateInstance(type, true);
                PropertyInfo nameProperty = type.GetProperty("Name", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (nameProperty != null && nameProperty.PropertyType == typeof(string) && nameProperty.CanWrite)
                    nameProperty.SetValue(asset, name);
            }
            if (asset is IDisposable)
                recordDisposableObject((IDisposable)asset);
            return (T)asset;
        }

        static Model ReadModel(string file, string name)
        {
            Model model = new Model(name, new BoundingSphere(Vector3.Zero, 1f));
            if (!File.Exists(file))
                return model;
            XElement root = XDocument.Load(file).Root;
            XElement sphere = root.Element("BoundingSphere");
            if (sphere != null)
                model.Meshes[0].BoundingSphere = new BoundingSphere(ParseVector3((string)sphere.Attribute("Center")), ParseFloats((string)sphere.Attribute("Radius"))[0]);
            XElement tag = root.Element("Tag");
            if (tag != null)
            {
                Dictionary<string, object> entries = new Dictionary<string, object>();
                foreach (XElement entry in tag.Elements())
                    entries.Add((string)entry.Attribute("Key"), ReadTagEntry(entry, file));
                model.Tag = entries;
            }
            return model;
        }

        static object ReadTagEntry(XElement entry, string file)
        {
            string value = (string)entry.Attribute("Value");
            switch (entry.Name.LocalName)
            {
                case "Vector3Array":
                    float[] f = ParseFloats(entry.Value);
                    Vector3[] vectors = new Vector3[f.Length / 3];
                    for (int i = 0; i < vectors.Length; i++)
                        vectors[i] = new Vector3(f[3 * i], f[3 * i + 1], f[3 * i + 2]);
                    return vectors;
                case "IntArray":
                    return Split(entry.Value).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                case "BoundingBox":
                    return new BoundingBox(ParseVector3((string)entry.Attribute("Min")), ParseVector3((string)entry.Attribute("Max")));
                case "StringDictionary":
                    return entry.Elements("Entry").ToDictionary(e => (string)e.Attribute("Key"), e => (string)e.Attribute("Value"));
                case "Vector3":
                    return ParseVector3(value);
                case "Float":
                    return ParseFloats(value)[0];
                case "String":
                    return value;
                default:
                    throw new InvalidDataException("Unknown model Tag entry <" + entry.Name + "> in " + file);
            }
        }

        static string[] Split(string text)
        {
            return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        }

        static float[] ParseFloats(string text)
        {
            return Split(text).Select(s => float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
        }

        static Vector3 ParseVector3(string text)
        {
            float[] f = ParseFloats(text);
            return new Vector3(f[0], f[1], f[2]);
        }

        /// <summary>Disposes every disposable asset read so far and forgets all names.</summary>
        public virtual void Unload()
        {
            foreach (IDisposable asset in disposableAssets)
                asset.Dispose();
            disposableAssets.Clear();
            loadedAssets.Clear();
        }
    }
}
