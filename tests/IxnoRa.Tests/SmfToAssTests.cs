/*
 * Runs the IxnoRaSmfToAss program on a generated seven-syllable song. It checks the timing text
 * file, the ASS dialogue aligned with a lyric file, and the XML it writes. It also checks that a
 * second run picks up options edited in that XML, that a track with no lyric file gets no
 * dialogue, and that a non-MIDI file stops the run.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace IxnoRa.Tests
{
    [Collection("Console")]
    public class SmfToAssTests
    {
        private static string MakeSong(bool withLyricFile)
        {
            string folder = Programs.TempFolder();
            // The null makes a 480-tick rest between "tle" and "Star".
            File.WriteAllBytes(Path.Combine(folder, "song.mid"), Smf.Song("Twin", "kle", "lit", "tle", null, "Star", "light"));
            if (withLyricFile)
            {
                // The name ends in .02, the number shown for the vocal track in the outputs, which
                // is the file's second track.
                File.WriteAllText(Path.Combine(folder, "song.02.txt"), "TWINKLE little\nstar light!\n");
            }
            return folder;
        }

        private static string[] Dialogues(string folder)
        {
            // Keeps only the Dialogue lines of song.ass.
            return System.Array.FindAll(File.ReadAllLines(Path.Combine(folder, "song.ass")), line => line.StartsWith("Dialogue:"));
        }

        [Fact]
        public void AlignsSyllablesWithTheLyricFileAndWritesTimingAssAndXml()
        {
            string folder = MakeSong(true);

            Programs.Run("IxnoRaSmfToAss", Path.Combine(folder, "song.mid"));

            // Each syllable is 420 ticks, 43.75 cs, shown as 44, and the syllables start 0.5 s
            // apart. The rest moves Star from 2.00 to 2.50.
            Assert.Equal(new[]
            {
                "0:00:00.00 - 0:00:00.44 ( 44) : Twin",
                "0:00:00.50 - 0:00:00.94 ( 44) : kle",
                "0:00:01.00 - 0:00:01.44 ( 44) : lit",
                "0:00:01.50 - 0:00:01.94 ( 44) : tle",
                "0:00:02.50 - 0:00:02.94 ( 44) : Star",
                "0:00:03.00 - 0:00:03.44 ( 44) : light",
            }, File.ReadAllLines(Path.Combine(folder, "song.02.Timing.txt")));
            string[] ass = File.ReadAllLines(Path.Combine(folder, "song.ass"));
            Assert.Contains("Style: Track02,MS Mincho,24,&H0000FFFF,&H00FFFFFF,&H00FF0000,&H00000000,1,0,0,0,100,100,0,0.00,1,2.00,3.00,2,20,20,20,128", ass);
            // Text comes from the lyric file and timing from the syllables. TWIN and KLE take the
            // file's capitals, each line of the file makes one dialogue line, and the space and
            // "!" have no syllable of their own, so they get {\K0}.
            Assert.Equal(new[]
            {
                "Dialogue: 0,0:00:00.00,0:00:01.94,Track02,,0000,0000,0000,,{\\K44}TWIN{\\K6}{\\K44}KLE{\\K0} {\\K6}{\\K44}lit{\\K6}{\\K44}tle",
                "Dialogue: 0,0:00:02.50,0:00:03.44,Track02,,0000,0000,0000,,{\\K44}star{\\K0} {\\K6}{\\K44}light{\\K0}!",
            }, Dialogues(folder));
            XmlDocument xml = new XmlDocument();
            xml.Load(Path.Combine(folder, "song.xml"));
            Assert.NotNull(xml.SelectSingleNode("/SmfToAss/Options/Font[Name='MS Mincho']"));
            // One Line element for each line of the lyric file.
            Assert.Equal(2, xml.SelectNodes("/SmfToAss/Track[@Number='2']/Line").Count);
            Assert.NotEmpty(xml.SelectSingleNode("/SmfToAss/TickToTime").InnerText);
        }

        [Fact]
        public void SecondRunUsesTheOptionsEditedInTheXml()
        {
            string folder = MakeSong(true);
            string song = Path.Combine(folder, "song.mid");
            Programs.Run("IxnoRaSmfToAss", song);
            XmlDocument xml = new XmlDocument();
            xml.Load(Path.Combine(folder, "song.xml"));
            // Only the font name changes between the runs.
            xml.SelectSingleNode("/SmfToAss/Options/Font/Name").InnerText = "Edited Font";
            xml.Save(Path.Combine(folder, "song.xml"));

            Programs.Run("IxnoRaSmfToAss", song);

            Assert.Contains(File.ReadAllLines(Path.Combine(folder, "song.ass")), line => line.StartsWith("Style: Track02,Edited Font,24,"));
        }

        [Fact]
        public void TrackWithoutLyricFileIsReportedAndGetsNoDialogue()
        {
            string folder = MakeSong(false);

            string output = Programs.Run("IxnoRaSmfToAss", Path.Combine(folder, "song.mid"));

            // The message is printed to standard output.
            Assert.Contains("対応する歌詞ファイルがみつかりません。", output);
            // The timing file is written even though the track has no lyric file.
            Assert.True(File.Exists(Path.Combine(folder, "song.02.Timing.txt")));
            Assert.Empty(Dialogues(folder));
        }

        [Fact]
        public void FileThatIsNotMidiPrintsTheErrorAndStops()
        {
            string folder = MakeSong(true);
            File.WriteAllText(Path.Combine(folder, "bad.mid"), "not a midi file");

            string error;
            // bad.mid comes first, and the error ends the run before song.mid is processed.
            Programs.Run("IxnoRaSmfToAss", out error, Path.Combine(folder, "bad.mid"), Path.Combine(folder, "song.mid"));

            // The error output names the exception type.
            Assert.Contains("NotSupportedException", error);
            // Fails if song.mid was converted after the error.
            Assert.False(File.Exists(Path.Combine(folder, "song.ass")));
        }
    }
}
