/*
 * Checks that ConvertFrom yields a different batch-number form for each category branch, with the
 * number 3 and the date 30 April 2007 fixed in every row.
 */
using System;
using Torderel.Bridalio.Kernel;
using Xunit;

namespace Tests.Logik
{
    /// <summary>
    /// Job 6: StapelNummerConverter.ConvertFrom, one case per category branch.
    /// </summary>
    public class StapelNummerConverterTests
    {
        /// <summary>
        /// The rows 10/1/1/0 and 99/0/0/0 expect the same string, so both inputs must land in one
        /// shared case.
        /// </summary>
        [Theory]
        [InlineData(31, 0, 0, 0, "04-2007/UD03")]
        [InlineData(32, 0, 0, 0, "04-2007/SV03")]
        [InlineData(33, 0, 0, 0, "04-2007/RZ003")]
        [InlineData(10, 2, 1, 0, "04-2007/EB03")]
        [InlineData(10, 1, 2, 5, "04-2007/JA03-5")]
        [InlineData(10, 1, 1, 0, "04-2007/0003")]
        [InlineData(99, 0, 0, 0, "04-2007/0003")]
        public void Job6_ConvertFrom(short kategorie, short unterkategorie, int stapelart, short bereich, string expected)
        {
            Assert.Equal(expected, StapelNummerConverter.ConvertFrom(kategorie, unterkategorie, stapelart, 3, new DateTime(2007, 4, 30), bereich));
        }
    }
}
