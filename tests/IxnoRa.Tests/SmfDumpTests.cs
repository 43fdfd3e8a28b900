/*
 * Runs the SmfDump program on a generated two-track file and compares its whole output, line by
 * line, covering system exclusive, program change, lyric, note and tempo events.
 */
using System;
using System.IO;
using Xunit;

namespace IxnoRa.Tests
{
    [Collection("Console")]
    public class SmfDumpTests
    {
        [Fact]
        public void DumpListsEveryEventAtItsTickAndTimeAcrossTempoChangeAndSysEx()
        {
            string file = Path.Combine(Programs.TempFolder(), "dump.mid");
            // The tempo halves to 250000 at tick 960. The sysex event has status 0xF0, a length
            // byte of 5, then five bytes.
            File.WriteAllBytes(file, Smf.File(1, 480,
                Smf.Track(Smf.Tempo(0, 500000), Smf.Tempo(960, 250000)),
                Smf.Track(
                    Smf.Event(0, 0xF0, 0x05, 0x7E, 0x7F, 0x09, 0x01, 0xF7),
                    Smf.Event(0, 0xC0, 0x00),
                    Smf.Lyric(480, "La"),
                    Smf.NoteOn(0, 60, 100),
                    Smf.NoteOff(960, 60))));

            // Splitting on the newline string shows every line, including empty ones at the end.
            string[] lines = Programs.Run("SmfDump", file).Split(Environment.NewLine);

            // Tick 480 at 500000 us per quarter is 500 ms, and tick 960 is 1000 ms. Tick 1440 adds
            // 480 ticks at 250000, giving 1250 ms. The two empty strings mean the output ends with
            // a blank line followed by a newline.
            Assert.Equal(new[]
            {
                Path.GetFullPath(file),
                "  :  Format1, 2 track(s), division 480",
                "  Track No.0",
                "    0 (0ms) : セット・テンポ 500000μ秒/4分音符",
                "    960 (1000ms) : セット・テンポ 250000μ秒/4分音符",
                "    960 (1000ms) : トラック終端",
                "  Track No.1",
                "    0 (0ms) : システム・エクスルーシブ・メッセージ",
                "    0 (0ms) : プログラム・チェンジ (チャネル0, プログラム番号0)",
                "    480 (500ms) : 歌詞 \"La\"",
                "    480 (500ms) : ノートオン (チャネル0, キー60, ベロシティ100)",
                "    1440 (1250ms) : ノートオフ (チャネル0, キー60, ベロシティ64)",
                "    1440 (1250ms) : トラック終端",
                "",
                "",
            }, lines);
        }
    }
}
