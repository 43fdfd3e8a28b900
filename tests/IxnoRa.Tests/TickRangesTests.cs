/*
 * Checks that a tempo change at tick 960 leaves the default tempo in force before it, and that the
 * ranges give the same times after being serialized to a stream and read back.
 */
using System.IO;
using IxnoRa.SmfLibraries;
using Xunit;

namespace IxnoRa.Tests
{
    public class TickRangesTests
    {
        [Fact]
        public void DefaultTempoRunsUntilTheFirstTempoEventAndSurvivesSerialization()
        {
            TickRanges ranges = Smf.Parse(Smf.File(0, 480, Smf.Track(Smf.Tempo(960, 250000)))).Ranges;
            MemoryStream stream = new MemoryStream();
            ranges.SerializeTo(stream);
            stream.Position = 0;
            TickRanges copy = TickRanges.DeserializeFrom(stream);

            foreach (TickRanges r in new[] { ranges, copy })
            {
                // Tick 480 at the default gives 600000. Tick 1440 is 960 ticks at the default,
                // 1200000, plus 480 ticks at 250000, which gives 1450000.
                Assert.Equal(600000, r.GetTime(480));
                Assert.Equal(1200000, r.GetTime(960));
                Assert.Equal(1450000, r.GetTime(1440));
            }
        }
    }
}
