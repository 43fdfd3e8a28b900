/*
 * Tests SmfFile parsing of single events in a format 0 file: running status, telling control
 * changes from channel mode messages, and refusing meta events of the wrong length and faulty
 * headers.
 */
using System;
using IxnoRa.SmfLibraries;
using IxnoRa.SmfLibraries.Events;
using IxnoRa.SmfLibraries.Events.MidiEvents;
using Xunit;

namespace IxnoRa.Tests
{
    public class SmfParserTests
    {
        private static SmfEventBase[] Events(params byte[][] events)
        {
            // Wraps the events in one track of a format 0 file at division 480 and returns that
            // track's parsed events.
            return Smf.Parse(Smf.File(0, 480, Smf.Track(events))).Tracks[0].Events;
        }

        [Fact]
        public void NoteWithoutStatusByteTakesThePreviousStatus()
        {
            // The second event's bytes 60, 0 have no status byte, so the previous status 0x90
            // applies.
            SmfEventBase[] events = Events(Smf.NoteOn(0, 60, 100), Smf.Event(120, 60, 0));

            NoteOnEvent second = Assert.IsType<NoteOnEvent>(events[1]);
            // Tick is absolute: 0 plus the delta of 120.
            Assert.Equal(120, second.Tick);
            Assert.Equal(60, second.Key);
            Assert.Equal(0, second.Velocity);
        }

        [Fact]
        public void ControlChangeFromFirstDataByte0x78IsAChannelModeMessage()
        {
            // Both events are status 0xB1, channel 1. Only the first data byte differs, 0x77
            // against 0x78.
            SmfEventBase[] events = Events(Smf.Event(0, 0xB1, 0x77, 1), Smf.Event(0, 0xB1, 0x78, 0));

            Assert.Equal(0x77, Assert.IsType<ControlChangeEvent>(events[0]).ControlNumber);
            Assert.Equal(0x78, Assert.IsType<ChannelModeMessageEvent>(events[1]).ControlNumber);
        }

        [Fact]
        public void MetaEventsOfAWrongLengthAreRefused()
        {
            // A tempo needs three data bytes, and two are given.
            Assert.Throws<NotSupportedException>(() => Events(Smf.Meta(0, 0x51, new byte[] { 7, 0xA1 })));
            // A time signature needs four data bytes, and three are given.
            Assert.Throws<NotSupportedException>(() => Events(Smf.Meta(0, 0x58, new byte[] { 4, 2, 24 })));
        }

        [Fact]
        public void HeaderFaultsAreRefused()
        {
            byte[] notMThd = Smf.File(0, 480, Smf.Track());
            // Index 3 is the last letter of "MThd".
            notMThd[3] = (byte)'X';
            byte[] sizeNotSix = Smf.File(0, 480, Smf.Track());
            // Index 7 is the low byte of the header length, 6 in a valid file.
            sizeNotSix[7] = 7;

            Assert.Throws<NotSupportedException>(() => Smf.Parse(notMThd));
            Assert.Throws<NotSupportedException>(() => Smf.Parse(sizeNotSix));
            // A format 2 file is refused even though its header is otherwise well formed.
            Assert.Throws<NotSupportedException>(() => Smf.Parse(Smf.File(2, 480, Smf.Track())));
        }
    }
}
