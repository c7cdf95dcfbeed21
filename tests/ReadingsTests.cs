/*
 * Checks the unit conversions, version comparison and RAM reading of the CPU_Meter_2 project
 * through its static members, with no state shared between tests.
 */
using System.Linq;
using CPU_Meter_2;
using Xunit;

public class ReadingsTests
{
    [Theory]
    [InlineData(1023L, 0, 1023.0, "b")]
    [InlineData(1024L, 0, 1.0, "kb")]
    [InlineData(1600000L, 2, 1.53, "mb")]
    public void FormatSize_takes_the_unit_in_which_the_size_is_at_least_1(long bytes, int decimals, double expectedSize, string expectedUnit)
    {
        double size;
        Assert.Equal(expectedUnit, Conversions.FormatSize(bytes, decimals, out size));
        Assert.Equal(expectedSize, size);
    }

    [Fact]
    public void Units_go_up_by_1024_from_bytes()
    {
        Assert.Equal(new[] { "b", "kb", "mb", "gb", "tb" }, Conversions.sizeAr2.Take(5));
        for (int i = 0; i < Conversions.sizeAr2.Count; i++)
        {
            double size;
            // 1L << (10 * i) is 1024 to the power i, so the unit at index i must come back with a
            // size of exactly 1.
            Assert.Equal(Conversions.sizeAr2[i], Conversions.FormatSize(1L << (10 * i), 0, out size));
            Assert.Equal(1, size);
        }
    }

    [Theory]
    [InlineData("1.2.0.0", "1.3.0.0", "Upper")]
    [InlineData("1.2.0.0", "1.1.9.9", "Lower")]
    [InlineData("1.2.0.0", "1.2.0.0", "Equal")]
    [InlineData("1.2.0.0", "<html>", "ErrorOccured")]
    public void ComapreVersions_rates_the_website_version_against_the_local_one(string local, string remote, string expected)
    {
        Assert.Equal(expected, Versioning.ComapreVersions(local, remote).ToString());
    }

    [Fact]
    public void Ram_use_is_a_percent()
    {
        Assert.InRange(RAMStatistics.Ram_Use_percent(), 0, 100);
    }
}
