/*
 * Writes an ASS subtitle script from lyric tracks. The constructor writes the whole header at
 * once, including one style per requested track number, so everything written afterwards lands in
 * the Events section. Each WriteTrack call then appends one Dialogue line per line of the track.
 * It converts tick positions to times through the shared TickRanges and applies the adjustments
 * from AssWriteOptions. A track's lines name the style Track plus its number, which exists only if
 * that number was passed to the constructor. Dispose closes the underlying writer.
 */
using System;
using System.IO;
using System.Text;
using IxnoRa.SmfLibraries;
using IxnoRa.SmfLibraries.Events;
using IxnoRa.SmfToAssLibrary.XmledTimings;

namespace IxnoRa.SmfToAssLibrary
{
    public class AssWriter : IDisposable
    {
        private TickRanges _ranges;
        private TextWriter _writer;
        private AssWriteOptions _options;

        public AssWriter(TickRanges ranges, string fileName, int[] trackNumbers)
            : this(ranges, fileName, new AssWriteOptions(), trackNumbers) { }

        /// <summary>
        /// The file is created or overwritten, and Encoding.Unicode makes it UTF-16 with a byte
        /// order mark.
        /// </summary>
        public AssWriter(TickRanges ranges, string fileName, AssWriteOptions options, int[] trackNumbers)
            : this(ranges, new StreamWriter(fileName, false, Encoding.Unicode), options, trackNumbers) { }

        public AssWriter(TickRanges ranges, Stream stream, int[] trackNumbers)
            : this(ranges, stream, new AssWriteOptions(), trackNumbers) { }

        public AssWriter(TickRanges ranges, Stream stream, AssWriteOptions options, int[] trackNumbers)
            : this(ranges, new StreamWriter(stream, Encoding.Unicode), options, trackNumbers) { }

        public AssWriter(TickRanges ranges, TextWriter writer, int[] trackNumbers)
            : this(ranges, writer, new AssWriteOptions(), trackNumbers) { }

        public AssWriter(TickRanges ranges, TextWriter writer, AssWriteOptions options, int[] trackNumbers)
        {
            this._ranges = ranges;
            this._writer = writer;
            this._options = options;
            this.WriteHeader(trackNumbers);
        }

        /// <summary>
        /// Disposing the writer flushes buffered output and also closes what lies behind it,
        /// including a Stream or TextWriter supplied by the caller.
        /// </summary>
        public void Dispose()
        {
            this._writer.Dispose();
        }

        private void WriteHeader(int[] trackNumbers)
        {
            this._writer.WriteLine("[Script Info]");
            this._writer.WriteLine( "ScriptType: v4.00+" );
            this._writer.WriteLine( "SabbuVersion: 0.2.0" );
            this._writer.WriteLine();
            this._writer.WriteLine("[V4+ Styles]");
            this._writer.WriteLine( "Format:  Name, Fontname, Fontsize, PrimaryColour, SecondaryColour, OutlineColour, BackColour, Bold, Italic, Underline, StrikeOut, ScaleX, ScaleY, Spacing, Angle, BorderStyle, Outline, Shadow, Alignment, MarginL, MarginR, MarginV, Encoding" );
            this._writer.WriteLine( "Style: Default,Arial,18,&H00FFFFFF,&H0000FFFF,&H00000000,&H00000000,0,0,0,0,100,100,0,0.00,1,2.00,3.00,8,20,20,20,0" );
            foreach ( int num in trackNumbers )
            {
                // Colors print as eight hex digits, so 0x00FFFF becomes &H0000FFFF, and the number
                // is zero-padded to two digits: track 3 gives style Track03, while 123 stays
                // Track123. Alignment 2 places these styles at the bottom, unlike the Default
                // style's 8.
                this._writer.WriteLine(
                    "Style: Track{11:D2},{0},{1},&H{2:X8},&H{3:X8},&H{4:X8},&H{5:X8},{6},{7},{8},{9},100,100,0,0.00,1,2.00,3.00,2,20,20,20,{10}",
                    this._options.FontName,
                    this._options.FontSize,
                    this._options.PrimaryColor,
                    this._options.SecondaryColor,
                    this._options.OutlineColor,
                    this._options.BackColor,
                    this._options.Bold ? 1 : 0,
                    this._options.Italic ? 1 : 0,
                    this._options.Underline ? 1 : 0,
                    this._options.StrikeOut ? 1 : 0,
                    this._options.Encoding,
                    num );
            }
            this._writer.WriteLine();
            this._writer.WriteLine( "[Events]" );
            this._writer.WriteLine( "Format:  Layer, Start, End, Style, Name, MarginL, MarginR, MarginV, Effect, Text" );
        }

        public void WriteTrack(Track track)
        {
            foreach (Line line in track)
            {
                this._writer.Write("Dialogue: 0,");
                // The start is moved earlier by ShowTimingByTick and shifted by OffsetByTick, then
                // clamped at 0 so GetTime never receives a negative tick; the centisecond time
                // below is clamped the same way.
                long startTick = Math.Max(line.Start - this._options.ShowTimingByTick + this._options.OffsetByTick, 0);
                // GetTime returns microseconds, and dividing by 10000 gives ASS
                // centiseconds, truncated. For example, 12345678 becomes 1234, which is 12.34 s.
                long startTime = Math.Max(this._ranges.GetTime(startTick) / 10000 - this._options.ShowTimingByTime + this._options.OffsetByTime, 0);
                // The end is moved later by HideTimingByTick and, unlike the start, is not
                // clamped.
                long endTick = line.End + this._options.HideTimingByTick + this._options.OffsetByTick;
                // microsec to 10msecに変換、小数点切り上げ
                long endTime = (this._ranges.GetTime(endTick) + 9999) / 10000 + this._options.HideTimingByTime + this._options.OffsetByTime;
                // Prints centiseconds as h:mm:ss.cc; for example 366123 gives 1 hour, 1 minute, 1
                // second and 23 hundredths, written 1:01:01.23.
                this._writer.Write(
                    "{0}:{1:D2}:{2:D2}.{3:D2},",
                    startTime / (100 * 60 * 60),
                    startTime / 100 / 60 % 60,
                    startTime / 100 % 60,
                    startTime % 100);
                this._writer.Write(
                    "{0}:{1:D2}:{2:D2}.{3:D2},",
                    endTime / (100 * 60 * 60),
                    endTime / 100 / 60 % 60,
                    endTime / 100 % 60,
                    endTime % 100);
                // Writes the Style, an empty Name, three zero margins and an empty Effect; the
                // Text field follows with the \K karaoke tags.
                this._writer.Write("Track{0:D2},,0000,0000,0000,,", track.Number);
                long timeProgress = startTime; // AssでのKタグによって何秒まで進行しているか
                foreach (Unit u in line)
                {
                    // A syllable without timings gets a zero-length \K, so it is highlighted
                    // instantly at the current progress.
                    if ( u.Timings.Count == 0 )
                    {
                        this._writer.Write("{{\\K0}}{0}", u.Lyric.Text);
                        continue;
                    }
                    // Both the start and the end of a syllable are moved earlier by the same Wipe
                    // values, so the highlight shifts while keeping its length.
                    long unitStartTick = Math.Max(u.Timings.Start - this._options.WipeTimingByTick + this._options.OffsetByTick, 0);
                    long unitStartTime = Math.Max(this._ranges.GetTime(unitStartTick) / 10000 - this._options.WipeTimingByTime + this._options.OffsetByTime, 0);
                    // If a syllable starts at or before the current progress (an overlap), no gap
                    // is written. The progress then stays where it is and the syllable's \K runs
                    // from there and is never negative, so overlapping time is not counted twice.
                    if (unitStartTime > timeProgress)
                    {
                        this._writer.Write("{{\\K{0}}}", unitStartTime - timeProgress);
                    }
                    timeProgress = Math.Max(timeProgress, unitStartTime);
                    long unitEndTick = Math.Max(u.Timings.End - this._options.WipeTimingByTick + this._options.OffsetByTick, 0);
                    // microsec to 10msecに変換、小数点切り上げ
                    long unitEndTime = Math.Max((this._ranges.GetTime(unitEndTick) + 9999) / 10000 - this._options.WipeTimingByTime + this._options.OffsetByTime, timeProgress);
                    this._writer.Write("{{\\K{0}}}{1}", unitEndTime - timeProgress, u.Lyric.Text);
                    timeProgress = unitEndTime;
                }
                this._writer.WriteLine();
            }
        }
    }
}
