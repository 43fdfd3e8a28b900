using System.Linq;
using IxnoRa.SmfToAssLibrary.TimedLyrics;
using Xunit;

namespace IxnoRa.Tests
{
    public class TimedLyricTests
    {
        [Fact]
        public void SyllablesAreTimedByTheirNotes()
        {
            byte[] track = Smf.Track(
                // A lyric before its note; the next lyric, before that note's release (legato), ends it.
                Smf.Lyric(0, "A"), Smf.NoteOn(0, 60, 100), Smf.Lyric(240, "L"), Smf.NoteOff(0, 60), Smf.NoteOn(0, 62, 100),
                // A note-on with velocity 0 ends a syllable; in a chord only the release of the last key pressed does.
                Smf.NoteOn(240, 62, 0), Smf.Lyric(0, "B"), Smf.NoteOn(0, 64, 100), Smf.NoteOn(0, 67, 100), Smf.NoteOff(120, 64), Smf.NoteOff(120, 67),
                // Whitespace-only text and a note without lyric are dropped.
                Smf.Lyric(240, " "), Smf.NoteOn(0, 60, 100), Smf.NoteOff(240, 60),
                Smf.NoteOn(240, 60, 100), Smf.NoteOff(240, 60),
                // A lyric after the last note ends at the End of Track, which follows a controller.
                Smf.Lyric(240, "C"), Smf.Event(240, 0xB0, 64, 0));

            TimedLyric[] lyrics = TimedLyricPerTrack.Create(Smf.Parse(Smf.File(0, 480, track)).Tracks[0]).ToArray();

            Assert.Equal(new[] { "A 0-240", "L 240-480", "B 480-720", "C 1920-2160" }, lyrics.Select(l => l.Lyric + " " + l.StartTime + "-" + l.EndTime));
        }
    }
}
