/*
 * Checks the version helpers and record lookup in Common. Formatting drops leading zeros in each
 * part and gives "" when a part is not numeric, and the driver form reads the part after the
 * comma. Comparison works number by number, so 1.10 beats 1.9, and a trailing .0 changes nothing.
 */
using System.Collections;
using SolneRen;
using Xunit;

namespace ALU.Tests
{
    public class CommonTests
    {
        [Fact]
        public void VersionsAreFormattedPartByPart()
        {
            Assert.Equal("1.0.0.1", Common.FormatVersion("1.0.0.0001"));
            Assert.Equal("", Common.FormatVersion("1.x"));
            Assert.Equal("8.15.10.2400", Common.FormatVersion_Driver("06/21/2012,8.15.10.02400"));
        }

        [Fact]
        public void NewerComparesNumbersNotText()
        {
            Assert.True(Common.IsVersionNewer("1.10", "1.9"));
            Assert.True(Common.IsVersionNewer("2", "1.9.9"));
            Assert.False(Common.IsVersionNewer("1.9", "1.9.0"));
            Assert.False(Common.IsVersionNewer("1.2", "1.10"));
        }

        [Fact]
        public void RecordsAreEqualOnlyWhenEveryFieldIs()
        {
            string[] a = { "D", "1.0", "x.zip" };
            string[] same = { "D", "1.0", "x.zip" };
            string[] other = { "D", "1.1", "x.zip" };
            string[] shorter = { "D", "1.0" };
            var list = new ArrayList { other, shorter };
            // A record with one field changed does not match, and neither does a shorter prefix; a
            // separate array with equal fields does.
            Assert.False(Common.SAAL_Contains_SA(ref list, ref a));
            list.Add(same);
            Assert.True(Common.SAAL_Contains_SA(ref list, ref a));
        }
    }
}
