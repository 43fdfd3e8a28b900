/*
 * Builds Standard MIDI File bytes from small pieces. Event and its wrappers produce one event with
 * a variable-length delta time. Track concatenates events, adds End of Track and frames them in an
 * MTrk chunk, and File puts an MThd header in front of the tracks. Song composes these into a
 * two-track file of evenly spaced syllables, and Parse hands bytes to SmfFile.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using IxnoRa.SmfLibraries;

namespace IxnoRa.Tests
{
    /// <summary>
    /// Builds Standard MIDI Files byte by byte for the tests.
    /// </summary>
    static class Smf
    {
        public static byte[] File(int format, int division, params byte[][] tracks)
        {
            List<byte> bytes = new List<byte>(Encoding.ASCII.GetBytes("MThd"));
            // The header length is the big-endian 6. Format and track count each go in a zero high
            // byte and one low byte, and division is split into two big-endian bytes.
            bytes.AddRange(new byte[] { 0, 0, 0, 6, 0, (byte)format, 0, (byte)tracks.Length, (byte)(division >> 8), (byte)division });
            foreach (byte[] track in tracks)
            {
                bytes.AddRange(track);
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Each event starts with its delta time; the end of track is appended.
        /// </summary>
        public static byte[] Track(params byte[][] events)
        {
            List<byte> data = new List<byte>();
            foreach (byte[] e in events)
            {
                data.AddRange(e);
            }
            // End of Track with delta 0, so it falls at the tick of the last event.
            data.AddRange(new byte[] { 0, 0xFF, 0x2F, 0 });
            List<byte> bytes = new List<byte>(Encoding.ASCII.GetBytes("MTrk"));
            // The chunk length is the data size, End of Track included, as four big-endian bytes.
            bytes.AddRange(new byte[] { (byte)(data.Count >> 24), (byte)(data.Count >> 16), (byte)(data.Count >> 8), (byte)data.Count });
            bytes.AddRange(data);
            return bytes.ToArray();
        }

        public static byte[] Event(int delta, params byte[] data)
        {
            List<byte> bytes = new List<byte>();
            // The delta is written as a variable-length quantity: 7-bit groups from high to low,
            // every group but the last flagged with 0x80, and leading zero groups left out. For
            // example, 480 gives 480>>7=3, written as 0x83, then 480&0x7F, written as 0x60.
            for (int shift = 21; shift > 0; shift -= 7)
            {
                if (delta >> shift != 0)
                {
                    bytes.Add((byte)(0x80 | ((delta >> shift) & 0x7F)));
                }
            }
            // The lowest group is always written without the flag, so a delta of 0 is the single
            // byte 0.
            bytes.Add((byte)(delta & 0x7F));
            bytes.AddRange(data);
            return bytes.ToArray();
        }

        public static byte[] Meta(int delta, int type, byte[] data)
        {
            // The meta length goes in a single byte.
            List<byte> bytes = new List<byte> { 0xFF, (byte)type, (byte)data.Length };
            bytes.AddRange(data);
            return Event(delta, bytes.ToArray());
        }

        public static byte[] Tempo(int delta, int microSecondsPerQuarter)
        {
            // A tempo is a 3-byte big-endian count of microseconds per quarter note.
            return Meta(delta, 0x51, new byte[] { (byte)(microSecondsPerQuarter >> 16), (byte)(microSecondsPerQuarter >> 8), (byte)microSecondsPerQuarter });
        }

        public static byte[] Lyric(int delta, string text)
        {
            return Meta(delta, 0x05, Encoding.UTF8.GetBytes(text));
        }

        public static byte[] NoteOn(int delta, int key, int velocity)
        {
            // Status 0x90 is Note On on channel 0.
            return Event(delta, 0x90, (byte)key, (byte)velocity);
        }

        public static byte[] NoteOff(int delta, int key)
        {
            // Status 0x80 is Note Off on channel 0, with a release velocity of 64.
            return Event(delta, 0x80, (byte)key, 64);
        }

        /// <summary>
        /// A format 1 file at division 480: a tempo track at 500000 us a quarter, and a vocal track
        /// whose syllables each last 420 ticks, 480 apart; a null syllable is a rest of 480 ticks.
        /// </summary>
        public static byte[] Song(params string[] syllables)
        {
            // Meta type 0x03 names the track.
            List<byte[]> events = new List<byte[]> { Meta(0, 0x03, Encoding.ASCII.GetBytes("Vocal")) };
            int delta = 0;
            foreach (string syllable in syllables)
            {
                if (syllable == null)
                {
                    // A rest only lengthens the delta before the next lyric.
                    delta += 480;
                    continue;
                }
                events.Add(Lyric(delta, syllable));
                events.Add(NoteOn(0, 60, 100));
                events.Add(NoteOff(420, 60));
                // The previous note-off came 420 ticks after its lyric, so a further 60 puts the
                // next lyric 480 after it. For "Ka", "ra", ra lands at tick 480, and after a null
                // at 960.
                delta = 60;
            }
            // The syllables go in the second track, after a track holding only the tempo.
            return File(1, 480, Track(Tempo(0, 500000)), Track(events.ToArray()));
        }

        public static SmfFile Parse(byte[] bytes)
        {
            // The parser reads from a stream, so the bytes are wrapped in a MemoryStream.
            return new SmfFile(new MemoryStream(bytes));
        }
    }
}
