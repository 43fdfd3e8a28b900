/*
 * Runs Main.Process on a generated two-syllable song and checks the style line and the last
 * dialogue line of the output.
 */
using System.IO;
using IxnoRa.SmfToAssLibrary;
using Xunit;

namespace IxnoRa.Tests
{
    public class MainProcessTests
    {
        [Fact]
        public void ProcessWritesTheSyllablesOverALongerExistingFile()
        {
            string folder = Programs.TempFolder();
            string input = Path.Combine(folder, "song.mid");
            string output = Path.Combine(folder, "song.ass");
            File.WriteAllBytes(input, Smf.Song("Ka", "ra"));
            // The old output is far longer than what Process writes. The last-line assertion then
            // shows that nothing of the old content is left behind.
            File.WriteAllText(output, new string('x', 100000));

            Main.Process(input, output);

            string[] lines = File.ReadAllLines(output);
            Assert.Contains("Style: Track02,MS Mincho,24,&H0000FFFF,&H00FFFFFF,&H00FF0000,&H00000000,1,0,0,0,100,100,0,0.00,1,2.00,3.00,2,20,20,20,128", lines);
            // At 500000 us per quarter and division 480, the 420-tick syllables last 437.5 ms,
            // written as 44. The 60-tick gap is 6.25 cs, written as 6. ra ends at 900 ticks, 937.5
            // ms, written as 0.94.
            Assert.Equal("Dialogue: 0,0:00:00.00,0:00:00.94,Track02,,0000,0000,0000,,{\\K44}Ka{\\K6}{\\K44}ra", lines[lines.Length - 1]);
        }
    }
}
