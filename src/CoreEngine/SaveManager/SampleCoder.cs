/*
 * Turns lists of strings into one length-prefixed text and back, and turns numbers, vectors,
 * colors, flags and id lists into strings that read the same in every culture. PreservableObject
 * nests these codes: each record is a pair of codes, one holding its own strings and one holding
 * its children's id lists.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace CoreEngine.SaveManager
{
    /// <summary>
    /// Packs the strings that preservable objects save into one text, and their values into strings.
    /// </summary>
    public static class SampleCoder
    {
        /// <summary>
        /// A list of strings, each written as its length, a colon and the string itself, so any string
        /// comes back as it was and an empty string stays apart from no string.
        /// </summary>
        public class Code
        {
            public readonly string text;

            /// <summary>
            /// Wraps text that is already encoded, such as a record read back from PlayerPrefs,
            /// without encoding it again.
            /// </summary>
            internal Code(string text)
            {
                this.text = text;
            }

            public Code(string[] strings)
            {
                // For example, { "abc", "" } becomes "3:abc0:", which keeps the empty string as
                // its own entry.
                text = string.Concat(strings.Select(s => s.Length + ":" + s));
            }

            /// <summary>
            /// A pair of codes, taken apart again by SplitTypes.
            /// </summary>
            public Code(Code first, Code second) : this(new[] { first.text, second.text })
            {
            }

            public static Code Empty()
            {
                return new Code(string.Empty);
            }

            /// <summary>
            /// Each part is wrapped as it stands and not re-encoded, so a nested code made by the
            /// pair constructor reads back unchanged.
            /// </summary>
            public Code[] SplitTypes()
            {
                return Split().Select(s => new Code(s)).ToArray();
            }

            public string[] Split()
            {
                var strings = new List<string>();
                // Reading "3:abc0:" gives "abc" and moves i to 5, then gives "" and moves i to 7,
                // where the loop stops. A colon inside a string is skipped because the stated
                // length covers it, and empty text gives an empty array.
                for (int i = 0; i < text.Length;)
                {
                    int colon = text.IndexOf(':', i);
                    int length = int.Parse(text.Substring(i, colon - i), CultureInfo.InvariantCulture);
                    strings.Add(text.Substring(colon + 1, length));
                    i = colon + 1 + length;
                }
                return strings.ToArray();
            }
        }

        /// <summary>
        /// Values to and from strings, the same in every culture.
        /// </summary>
        public static class Convert
        {
            public static string FloatToString(float value)
            {
                // The "R" format writes a float that parses back to the same value.
                return value.ToString("R", CultureInfo.InvariantCulture);
            }

            public static float StringToFloat(string value)
            {
                return float.Parse(value, CultureInfo.InvariantCulture);
            }

            public static string VecToString(Vector3 value)
            {
                return Join(value.x, value.y, value.z);
            }

            public static Vector3 StringToVec(string value)
            {
                float[] v = Floats(value);
                return new Vector3(v[0], v[1], v[2]);
            }

            public static string ColorToString(Color value)
            {
                return Join(value.r, value.g, value.b, value.a);
            }

            public static Color StringToColor(string value)
            {
                float[] v = Floats(value);
                return new Color(v[0], v[1], v[2], v[3]);
            }

            public static string BoolToString(bool value)
            {
                return value ? "1" : "0";
            }

            public static bool StringToBool(string value)
            {
                // Any text other than "1" reads as false.
                return value == "1";
            }

            public static string ListIntToString(List<int> value)
            {
                // For example, [3, 7] gives "3;7" and an empty list gives "".
                return string.Join(";", value.Select(i => i.ToString(CultureInfo.InvariantCulture)));
            }

            public static List<int> StringToListInt(string value)
            {
                // An empty string needs its own case, since int.Parse would reject the single
                // empty part that Split returns.
                return value.Length == 0
                    ? new List<int>()
                    : value.Split(';').Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToList();
            }

            private static string Join(params float[] values)
            {
                return string.Join(";", values.Select(FloatToString));
            }

            /// <summary>
            /// The invariant culture writes '.' as the decimal mark, so splitting on ';' never cuts
            /// a number apart.
            /// </summary>
            private static float[] Floats(string value)
            {
                return value.Split(';').Select(StringToFloat).ToArray();
            }
        }
    }
}
