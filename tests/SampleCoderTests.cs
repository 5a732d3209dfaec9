/*
 * Checks that SampleCoder's conversions survive a round trip. Lists of strings packed into a Code
 * split back unchanged. An empty Code stays distinct from one holding a single empty string. Int
 * lists come back whether empty or holding zero and negatives. Vectors, colours, floats and bools
 * read back equal even when the current culture writes commas as decimal marks.
 */
using System.Collections.Generic;
using System.Globalization;
using CoreEngine.SaveManager;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The save system's coding rules, which every saved tree rests on.
    /// </summary>
    public class SampleCoderTests
    {
        [Fact]
        public void AnyStringComesBackAndAnEmptyStringStaysApartFromNone()
        {
            // The entries hold colons, semicolons, commas and an empty string, so Split must
            // return exactly these four items in order.
            string[] strings = { "3:ab", "", ";;,", "1.5;2" };
            Assert.Equal(strings, new SampleCoder.Code(strings).Split());
            // A Code of two Codes, split again by SplitTypes: the first holds nothing and the
            // second one empty string, and the asserts require them to decode differently.
            var pair = new SampleCoder.Code(SampleCoder.Code.Empty(), new SampleCoder.Code(new[] { "" })).SplitTypes();
            Assert.Empty(pair[0].Split());
            Assert.Equal(new[] { "" }, pair[1].Split());
        }

        [Fact]
        public void IntListsComeBackEmptyOrFull()
        {
            Assert.Empty(SampleCoder.Convert.StringToListInt(SampleCoder.Convert.ListIntToString(new List<int>())));
            var ids = new List<int> { 0, 12, -3 };
            Assert.Equal(ids, SampleCoder.Convert.StringToListInt(SampleCoder.Convert.ListIntToString(ids)));
        }

        [Fact]
        public void ValuesWrittenUnderACommaDecimalCultureReadBackEqual()
        {
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE, 1.5 formats as "1,5", so culture-dependent text would not read back
            // equal; finally restores the culture for later tests.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var v = new Vector3(1.5f, -0.1f, 120.25f);
                var c = new Color(0.1f, 0.2f, 0.3f, 0.4f);
                Assert.Equal(v, SampleCoder.Convert.StringToVec(SampleCoder.Convert.VecToString(v)));
                Assert.Equal(c, SampleCoder.Convert.StringToColor(SampleCoder.Convert.ColorToString(c)));
                // Exact equality means 0.3f must come back as the same float, not a near value.
                Assert.Equal(0.3f, SampleCoder.Convert.StringToFloat(SampleCoder.Convert.FloatToString(0.3f)));
                Assert.True(SampleCoder.Convert.StringToBool(SampleCoder.Convert.BoolToString(true)));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
