/*
 * Holds a named value and converts it between its typed form and a tagged, colon-separated string.
 * TestData replaces a Vector2, Vector3, Color, Matrix, float or string list with text led by a
 * type tag such as "Vector3:". GetData reads that text back into the typed value. Numbers are
 * written and parsed with en-US culture, so the decimal mark is always '.' whatever the machine's
 * locale. Vector2 parts are scaled by the shared Serializer.Editor flag, which must have the same
 * value on save and on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Globalization;

namespace SyvaTo
{
    public class Data
    {
        /// <summary>
        /// Key under which the value is stored; Object is either the live value or its tagged
        /// string, depending on which conversion ran last.
        /// </summary>
        public string Name;
        public object Object;

        public Data(string Name, object Object)
        {
            this.Name = Name;
            this.Object = Object;
        }

        /// <summary>
        /// Leaves Name and Object null; TestData and GetData then change nothing.
        /// </summary>
        public Data()
        {
        }



        /// <summary>
        /// Converts Object in place. Each later check sees the string already stored, so at most
        /// one branch runs. Values of any other type, strings included, are left as they are.
        /// </summary>
        public void TestData()
        {
            if (Object is Vector3)
            {
                Vector3 vec3 = (Vector3)Object;

                // Example: Vector3(1.5, 0, -2) becomes "Vector3:1.5:0:-2".
                string str = "Vector3:" + vec3.X.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + vec3.Y.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + vec3.Z.ToString(CultureInfo.GetCultureInfo("en-US"));

                Object = str;
            }

            if (Object is Vector2)
            {
                Vector2 vec2 = (Vector2)Object;
                // Outside the editor both parts are halved, as GetData doubles them there.
                if (Serializer.Editor == false)
                    vec2 = new Vector2(vec2.X / 2f, vec2.Y / 2f);

                string str = "Vector2:" + vec2.X.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + vec2.Y.ToString(CultureInfo.GetCultureInfo("en-US"));

                Object = str;
            }

            if (Object is Color)
            {
                Color col = (Color)Object;

                // Color channels are bytes written as whole numbers, e.g. "Color:255:127:80:255".
                string str = "Color:" + col.R + ":" + col.G + ":" + col.B + ":" + col.A;

                Object = str;
            }


            if (Object is Matrix)
            {
                Matrix mat = (Matrix)Object;

                // All sixteen elements in row order M11 to M44. The text ends with a ':', which
                // GetData ignores because it reads only parts 1 to 16.
                string str = "Matrix:" + mat.M11.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + mat.M12.ToString(CultureInfo.GetCultureInfo("en-US")) +
                    ":" + mat.M13.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + mat.M14.ToString(CultureInfo.GetCultureInfo("en-US")) +
                    ":" + mat.M21.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + mat.M22.ToString(CultureInfo.GetCultureInfo("en-US")) +
                    ":" + mat.M23.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + mat.M24.ToString(CultureInfo.GetCultureInfo("en-US")) +
                    ":" + mat.M31.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + mat.M32.ToString(CultureInfo.GetCultureInfo("en-US")) +
                    ":" + mat.M33.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + mat.M34.ToString(CultureInfo.GetCultureInfo("en-US")) +
                    ":" + mat.M41.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + mat.M42.ToString(CultureInfo.GetCultureInfo("en-US")) +
                    ":" + mat.M43.ToString(CultureInfo.GetCultureInfo("en-US")) + ":" + mat.M44.ToString(CultureInfo.GetCultureInfo("en-US")) + ":";


                Object = str;
            }

            if (Object is float)
            {
                float flt = (float)Object;

                string str = "Float:" + flt.ToString(CultureInfo.GetCultureInfo("en-US"));
                Object = str;
            }

            if (Object is List<string>)
            {
                List<string> list = (List<string>)Object;
                // Items are joined with ':', so each item should be free of ':' or GetData returns
                // it as several items. Example: ["a", "b"] becomes "List.string:a:b".
                string data = "List.string:";
                for (int i = 0; i < list.Count; i++)
                {
                    data += list[i];

                    if (i != list.Count - 1)
                    {
                        data += ":";
                    }

                }
                Object = data;
            }
        }

        /// <summary>
        /// Only a string value is examined, and its tag prefix picks the target type. A string
        /// without a known tag, or a non-string value, is left unchanged. Returns this so the call
        /// can be chained after construction.
        /// </summary>
        public Data GetData()
        {
            if (Object is string)
            {
                string str = (string)Object;

                if (str.StartsWith("Vector2:"))
                {
                    // Example: outside the editor "Vector2:5:2" loads as (10, 4), undoing the
                    // halving in TestData. In the editor the stored numbers are used as they are.
                    string[] data = str.Split(":".ToCharArray());
                    Vector2 vec2;
                    if(Serializer.Editor == false)
                    vec2 = new Vector2(float.Parse(data[1], CultureInfo.GetCultureInfo("en-US")) * 2f, float.Parse(data[2], CultureInfo.GetCultureInfo("en-US")) * 2f);
                    else
                        vec2 = new Vector2(float.Parse(data[1], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[2], CultureInfo.GetCultureInfo("en-US")));

                    Object = vec2;
                }

                if (str.StartsWith("Vector3:"))
                {
                    string[] data = str.Split(":".ToCharArray());
                    Vector3 vec3 = new Vector3(float.Parse(data[1], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[2], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[3], CultureInfo.GetCultureInfo("en-US")));

                    Object = vec3;
                }

                if (str.StartsWith("Color:"))
                {
                    string[] data = str.Split(":".ToCharArray());
                    // Each part is parsed as a float and then cast to byte, so the stored whole
                    // numbers 0 to 255 come back unchanged.
                    Color col = new Color((byte)float.Parse(data[1], CultureInfo.GetCultureInfo("en-US")), (byte)float.Parse(data[2], CultureInfo.GetCultureInfo("en-US")), (byte)float.Parse(data[3], CultureInfo.GetCultureInfo("en-US")), (byte)float.Parse(data[4], CultureInfo.GetCultureInfo("en-US")));

                    Object = col;
                }

                if (str.StartsWith("Matrix:"))
                {
                    string[] data = str.Split(":".ToCharArray());
                    // Part 0 is the tag and part 17 is the empty text after the final ':'.
                    Matrix mat = new Matrix(float.Parse(data[1], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[2], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[3], CultureInfo.GetCultureInfo("en-US"))
                    , float.Parse(data[4], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[5], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[6], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[7], CultureInfo.GetCultureInfo("en-US"))
                    , float.Parse(data[8], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[9], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[10], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[11], CultureInfo.GetCultureInfo("en-US"))
                    , float.Parse(data[12], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[13], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[14], CultureInfo.GetCultureInfo("en-US")), float.Parse(data[15], CultureInfo.GetCultureInfo("en-US"))
                    , float.Parse(data[16], CultureInfo.GetCultureInfo("en-US")));
                    Object = mat;
                }

                if (str.StartsWith("Float:"))
                {
                    string[] data = str.Split(":".ToCharArray());
                    // Only part 1 is read.
                    float flt = float.Parse(data[1], CultureInfo.GetCultureInfo("en-US"));
                    Object = flt;
                }

                if (str.StartsWith("List.string:"))
                {
                    string[] data = str.Split(":".ToCharArray());
                    List<string> list = new List<string>();
                    // Part 0 is the tag, so it is skipped. "List.string:" with nothing after it
                    // loads as an empty list.
                    for (int i = 0; i < data.Count(); i++)
                    {
                        if (i != 0 && str != "List.string:")
                        {
                            list.Add(data[i]);
                        }
                    }
                    Object = list;
                }
            }
            return this;
        }
    }
}
