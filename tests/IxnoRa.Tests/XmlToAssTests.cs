/*
 * Runs the IxnoRaXmlToAss program on a hand-written XML file that carries only a few options, one
 * track and serialized tick ranges, and checks the ASS file it writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxnoRa.SmfLibraries;
using IxnoRa.SmfLibraries.Events.MetaEvents;
using Xunit;

namespace IxnoRa.Tests
{
    [Collection("Console")]
    public class XmlToAssTests
    {
        [Fact]
        public void WritesAssFromEditedXml()
        {
            // No tempo event: 600000 us a quarter, so 480 ticks are 60 centiseconds.
            MemoryStream ranges = new MemoryStream();
            // The serialized ranges go Base64-encoded into the TickToTime element.
            new TickRanges(new List<SetTempoMetaEvent>(), 480).SerializeTo(ranges);
            // The middle unit has no timings, and it appears as the {\K0} space in the expected
            // line.
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><SmfToAss>"
                + "<Options><OffsetByTime>10</OffsetByTime><Font Bold=\"False\"><Name>Test Gothic</Name><Size>30</Size></Font></Options>"
                + "<Track Number=\"3\"><Line>"
                + "<Unit><Lyric>Ka</Lyric><Timings><Timing Start=\"0\" End=\"480\">ka</Timing></Timings></Unit>"
                + "<Unit><Lyric>%0020</Lyric><Timings /></Unit>"
                + "<Unit><Lyric>ra</Lyric><Timings><Timing Start=\"960\" End=\"1200\">ra</Timing></Timings></Unit>"
                + "</Line></Track>"
                + "<TickToTime>" + Convert.ToBase64String(ranges.ToArray()) + "</TickToTime></SmfToAss>";
            string folder = Programs.TempFolder();
            File.WriteAllText(Path.Combine(folder, "song.xml"), xml);

            string error;
            Programs.Run("IxnoRaXmlToAss", out error, Path.Combine(folder, "song.xml"));

            // The run is expected to print nothing to the error output.
            Assert.Equal(string.Empty, error);
            byte[] bytes = File.ReadAllBytes(Path.Combine(folder, "song.ass"));
            // FF FE is the UTF-16 little-endian byte order mark.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { bytes[0], bytes[1] });
            string[] lines = File.ReadAllLines(Path.Combine(folder, "song.ass"));
            // Bold False gives 0 in the style. The colours left out of the XML match those other
            // tests show.
            Assert.Contains("Style: Track03,Test Gothic,30,&H0000FFFF,&H00FFFFFF,&H00FF0000,&H00000000,0,0,0,0,100,100,0,0.00,1,2.00,3.00,2,20,20,20,128", lines);
            // The offset of 10 moves the start to 0.10. Ka spans ticks 0 to 480, 60 cs. The gap
            // from 480 to 960 gives {\K60}, and ra from 960 to 1200 gives {\K30}. The end is
            // 150+10, written as 1.60. The text comes from Lyric, not from the Timing text.
            Assert.Equal("Dialogue: 0,0:00:00.10,0:00:01.60,Track03,,0000,0000,0000,,{\\K60}Ka{\\K0} {\\K60}{\\K30}ra", lines[lines.Length - 1]);
        }
    }
}
