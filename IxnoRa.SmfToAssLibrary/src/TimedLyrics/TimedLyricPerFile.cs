/*
 * Collects a standard MIDI file's lyrics as one read-only entry per track. Create runs a
 * TimedLyricPerFileVisitor over the file; each Visit(SmfTrack) call it receives builds that
 * track's lyrics with TimedLyricPerTrack.Create and appends them in visit order, and the resulting
 * array becomes the collection. Index i is the track at position i, which Main reports as track i
 * + 1. The mutating ICollection members throw NotSupportedException.
 */
using System.Collections;
using System.Collections.Generic;

using IxnoRa.SmfLibraries;

namespace IxnoRa.SmfToAssLibrary.TimedLyrics
{
    public class TimedLyricPerFile : ICollection<TimedLyricPerTrack>
    {
        readonly TimedLyricPerTrack[] _tracks;

        /// <summary>
        /// Keeps the array without copying; Create passes an array made by ToArray, so this
        /// instance is its only holder.
        /// </summary>
        protected TimedLyricPerFile( TimedLyricPerTrack[] tracks )
        {
            _tracks = tracks;
        }

        #region ICollection<TimedLyricPerTrack> Members

        void ICollection<TimedLyricPerTrack>.Add( TimedLyricPerTrack item )
        {
            throw new System.NotSupportedException();
        }

        void ICollection<TimedLyricPerTrack>.Clear()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// An index outside 0 to Count - 1 throws IndexOutOfRangeException from the array.
        /// </summary>
        public TimedLyricPerTrack this[ int index ]
        {
            get
            {
                return _tracks[index];
            }
        }

        public bool Contains( TimedLyricPerTrack item )
        {
            return System.Array.IndexOf( _tracks, item ) >= 0;
        }

        public void CopyTo( TimedLyricPerTrack[] array, int arrayIndex )
        {
            _tracks.CopyTo( array, arrayIndex );
        }

        public int Count
        {
            get
            {
                return _tracks.Length;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        bool ICollection<TimedLyricPerTrack>.Remove( TimedLyricPerTrack item )
        {
            throw new System.NotSupportedException();
        }

        #endregion

        #region IEnumerable<TimedLyricPerTrack> Members

        public IEnumerator<TimedLyricPerTrack> GetEnumerator()
        {
            foreach ( TimedLyricPerTrack track in _tracks )
                yield return track;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _tracks.GetEnumerator();
        }

        #endregion

        public static TimedLyricPerFile Create( SmfFile smfFile )
        {
            TimedLyricPerFileVisitor visitor = new TimedLyricPerFileVisitor();

            visitor.Visit( smfFile );

            return new TimedLyricPerFile( visitor.Tracks );
        }
    }

    /// <summary>
    /// Gathers per-track lyrics while the base visitor walks a file; Visit(SmfFile) clears the list
    /// first, so a reused visitor does not carry tracks over from an earlier file.
    /// </summary>
    class TimedLyricPerFileVisitor : IxnoRa.SmfLibraries.Events.SmfEventVisitor
    {
        List<TimedLyricPerTrack> _tracks;

        public TimedLyricPerFileVisitor()
        {
            _tracks = new List<TimedLyricPerTrack>();
        }

        public override void Visit( SmfFile smfFile )
        {
            _tracks.Clear();

            base.Visit( smfFile );
        }

        public override void Visit( SmfTrack smfTrack )
        {
            _tracks.Add( TimedLyricPerTrack.Create( smfTrack ) );
        }

        public TimedLyricPerTrack[] Tracks
        {
            get
            {
                // Returns a copy, so later visits do not change an array already handed out.
                return _tracks.ToArray();
            }
        }
    }
}
