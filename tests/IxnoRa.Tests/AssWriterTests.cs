/*
 * Tests the ASS writer on one track of timed syllables, checking the dialogue it writes with a
 * negative time offset and an early show timing. Also checks that AssWriteOptions written to an
 * XML element and read back give the same values.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using IxnoRa.SmfLibraries;
using IxnoRa.SmfLibraries.Events.MetaEvents;
using IxnoRa.SmfToAssLibrary;
using IxnoRa.SmfToAssLibrary.TimedLyrics;
using IxnoRa.SmfToAssLibrary.XmledTimings;
using IxnoRa.Utilities;
using Xunit;

namespace IxnoRa.Tests
{
    public class AssWriterTests
    {
        /// <summary>
        /// Builds one unit whose single timed lyric spans from start to end with the unit's own
        /// text.
        /// </summary>
        private static Pair<string, List<TimedLyric>> Unit(string text, long start, long end)
        {
            return new Pair<string, List<TimedLyric>>(text, new List<TimedLyric> { new TimedLyric(start, end, text) });
        }

        [Fact]
        public void StartTimesPushedBelowZeroAreClampedAndOverlapsAreNotCountedTwice()
        {
            // No tempo event: 600000 us a quarter, so 480 ticks are 60 centiseconds.
            TickRanges ranges = new TickRanges(new List<SetTempoMetaEvent>(), 480);
            AssWriteOptions options = new AssWriteOptions();
            options.ShowTimingByTick = 480;
            options.OffsetByTime = -40;
            StringWriter writer = new StringWriter();
            using (AssWriter assWriter = new AssWriter(ranges, writer, options, new[] { 1 }))
            {
                // Units b and c overlap between ticks 1080 and 1200.
                assWriter.WriteTrack(new Track(1, new List<Pair<string, List<TimedLyric>>> { Unit("a", 240, 480), Unit("b", 720, 1200), Unit("c", 1080, 1440) }));
            }

            // At 60 centiseconds per 480 ticks, with 40 subtracted: a ends at 60-40=20, b spans
            // 90-40=50 to 150-40=110, and c would start at 135-40=95. The line start would fall
            // below zero and is held at 0, giving {\K20}a. The gap from 20 to 50 gives {\K30}. c
            // counts only from b's end at 110 to 180-40=140, giving {\K30} and the line end at
            // 1.40.
            Assert.EndsWith("Dialogue: 0,0:00:00.00,0:00:01.40,Track01,,0000,0000,0000,,{\\K20}a{\\K30}{\\K60}b{\\K30}c" + System.Environment.NewLine, writer.ToString());
        }

        [Fact]
        public void OptionsElementIsReadBackAndABadColourChannelFallsBack()
        {
            AssWriteOptions options = new AssWriteOptions();
            options.OffsetByTick = 1;
            options.OffsetByTime = -2;
            options.ShowTimingByTick = 3;
            options.ShowTimingByTime = 4;
            options.HideTimingByTick = 5;
            options.HideTimingByTime = 6;
            options.WipeTimingByTick = 7;
            options.WipeTimingByTime = 8;
            options.FontName = "Font";
            options.FontSize = 9;
            options.PrimaryColor = 0x010203;
            options.SecondaryColor = 0x040506;
            options.OutlineColor = 0x070809;
            options.BackColor = 0x0A0B0C;
            options.Bold = false;
            options.Italic = true;
            options.Underline = true;
            options.StrikeOut = true;
            options.Encoding = 1;
            // Every option gets a non-default value, so a value that is not read back shows up as
            // a mismatch.
            XmlElement element = options.GetElement(new XmlDocument());

            AssWriteOptions read = new AssWriteOptions(element);

            Assert.Equal(
                new object[] { 1, -2, 3, 4, 5, 6, 7, 8, "Font", 9, 0x010203, 0x040506, 0x070809, 0x0A0B0C, false, true, true, true, 1 },
                new object[] { read.OffsetByTick, read.OffsetByTime, read.ShowTimingByTick, read.ShowTimingByTime, read.HideTimingByTick, read.HideTimingByTime, read.WipeTimingByTick, read.WipeTimingByTime, read.FontName, read.FontSize, read.PrimaryColor, read.SecondaryColor, read.OutlineColor, read.BackColor, read.Bold, read.Italic, read.Underline, read.StrikeOut, read.Encoding });
            ((XmlElement)element["PrimaryColor"]).SetAttribute("Green", "256");
            // A channel of 256 is beyond a byte, and the colour read back is 0x00FFFF rather than
            // 0x010203 with one channel changed.
            Assert.Equal(0x00FFFF, new AssWriteOptions(element).PrimaryColor);
        }
    }
}
