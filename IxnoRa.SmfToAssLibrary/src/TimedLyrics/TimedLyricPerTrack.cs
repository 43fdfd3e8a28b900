using System.Collections;
using System.Collections.Generic;

using IxnoRa.SmfLibraries;
using IxnoRa.SmfLibraries.Events;
using IxnoRa.SmfLibraries.Events.MetaEvents;
using IxnoRa.SmfLibraries.Events.MidiEvents;

namespace IxnoRa.SmfToAssLibrary.TimedLyrics
{
    /// <summary>
    /// Read-only collection of one track's timed syllables, in the order the visitor closed them;
    /// Add, Clear and Remove throw NotSupportedException.
    /// </summary>
    public class TimedLyricPerTrack : ICollection<TimedLyric>
    {
        readonly TimedLyric[] _lyrics;

        protected TimedLyricPerTrack( TimedLyric[] lyrics )
        {
            _lyrics = lyrics;
        }

        #region ICollection<TimedLyric> Members

        void ICollection<TimedLyric>.Add( TimedLyric item )
        {
            throw new System.NotSupportedException();
        }

        void ICollection<TimedLyric>.Clear()
        {
            throw new System.NotSupportedException();
        }

        public bool Contains( TimedLyric item )
        {
            return System.Array.IndexOf( _lyrics, item ) >= 0;
        }

        public void CopyTo( TimedLyric[] array, int arrayIndex )
        {
            _lyrics.CopyTo( array, arrayIndex );
        }

        public int Count
        {
            get
            {
                return _lyrics.Length;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        bool ICollection<TimedLyric>.Remove( TimedLyric item )
        {
            throw new System.NotSupportedException();
        }

        #endregion

        #region IEnumerable<TimedLyric> Members

        public IEnumerator<TimedLyric> GetEnumerator()
        {
            foreach ( TimedLyric timedLyric in _lyrics )
                yield return timedLyric;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _lyrics.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Runs a fresh visitor over the track, so the result holds only syllables with non-empty
        /// text.
        /// </summary>
        public static TimedLyricPerTrack Create( SmfTrack track )
        {
            TimedLyricPerTrackVisitor visitor = new TimedLyricPerTrackVisitor();

            visitor.Visit( track );

            return new TimedLyricPerTrack( visitor.Lyrics );
        }
    }

    /// <summary>
    /// Pairs each lyric meta event with the note that times it; a syllable closes at the matching
    /// note-off, at the next note-on at a different tick, or at the next lyric once it has text.
    /// </summary>
    sealed class TimedLyricPerTrackVisitor : SmfEventVisitor
    {
        List<TimedLyric> _lyrics;
        TimedLyric _currentLyric;
        NoteOnEvent _lastNoteOn;

        public TimedLyricPerTrackVisitor()
        {
            _lyrics = new List<TimedLyric>();
        }

        public TimedLyric[] Lyrics
        {
            get
            {
                return _lyrics.ToArray();
            }
        }

        /// <summary>
        /// State is reset before and after, so one visitor can walk several tracks without carrying
        /// a syllable across.
        /// </summary>
        public override void Visit( SmfTrack smfTrack )
        {
            _currentLyric = null;
            _lastNoteOn = null;

            base.Visit( smfTrack );

            // A syllable that no note closed ends with the track, at its last event (End of Track).
            if ( _currentLyric != null )
                AddLyric( smfTrack.Events[smfTrack.Events.Length - 1].Tick );

            _currentLyric = null;
            _lastNoteOn = null;
        }

        public override void Visit( LyricMetaEvent lyricMetaEvent )
        {
            base.Visit( lyricMetaEvent );

            // A lyric before any note-on opens its own syllable at the lyric's tick; otherwise the
            // text goes to the syllable opened by the note-on. A syllable that has text already (the
            // next lyric comes before its note is released) ends at this lyric's tick.
            if ( _currentLyric != null && _currentLyric.Lyric.Length != 0 )
                AddLyric( lyricMetaEvent.Tick );
            if ( _currentLyric == null )
                _currentLyric = new TimedLyric( lyricMetaEvent );
            else
                _currentLyric.Lyric = lyricMetaEvent.Text;
        }

        /// <summary>
        /// Closes the open syllable at tick and drops it if its text is empty, so notes without
        /// lyrics leave nothing behind.
        /// </summary>
        private void AddLyric( long tick )
        {
            if ( _currentLyric != null )
            {
                _currentLyric.EndTime = tick;

                if ( !string.IsNullOrEmpty( _currentLyric.Lyric ) )
                    _lyrics.Add( _currentLyric );
            }

            _currentLyric = null;
            _lastNoteOn = null;
        }

        /// <summary>
        /// Only a release of the key most recently pressed ends the syllable; releases of other
        /// keys in a chord are ignored.
        /// </summary>
        private void NoteOff( NoteEventBase noteEvent )
        {
            if ( _lastNoteOn == null )
                return;
            if ( _lastNoteOn.Key != noteEvent.Key )
                return;

            AddLyric( noteEvent.Tick );
        }

        public override void Visit( NoteOffEvent noteOffEvent )
        {
            base.Visit( noteOffEvent );

            NoteOff( noteOffEvent );
        }

        public override void Visit( NoteOnEvent noteOnEvent )
        {
            base.Visit( noteOnEvent );

            // A note-on with velocity 0 is a note-off under the MIDI running-status convention.
            if ( 0 == noteOnEvent.Velocity )
            {
                NoteOff( noteOnEvent );
                return;
            }

            // A note-on at the same tick as the open syllable (for example a lyric at tick 480
            // followed by its note at 480) belongs to that syllable instead of closing it.
            if ( _currentLyric != null && _currentLyric.StartTime == noteOnEvent.Tick )
            {
                _lastNoteOn = noteOnEvent;
                return;
            }

            AddLyric( noteOnEvent.Tick );

            _currentLyric = new TimedLyric( noteOnEvent.Tick );
            _lastNoteOn = noteOnEvent;
        }
    }
}
