/*
 * Holds one timed syllable: a start tick, an end tick and its text. The internal constructors
 * leave the end open at long.MaxValue until a visitor closes it through EndTime, and they, like
 * the Lyric setter, trim the text; the public constructors store values as given.
 */
using System;

using IxnoRa.SmfLibraries.Events;
using IxnoRa.SmfLibraries.Events.MetaEvents;

namespace IxnoRa.SmfToAssLibrary.TimedLyrics
{
    public class TimedLyric
    {
        readonly long _startTime;
        /// <summary>
        /// Not readonly: an open syllable is closed later by assigning EndTime.
        /// </summary>
        long _endTime;
        string _lyric;


        public TimedLyric( long startTime, long endTime, string lyric )
        {
            _startTime = startTime;
            _endTime = endTime;
            _lyric = lyric;
        }

        public TimedLyric( LyricMetaEvent lyric, long endTime )
        {
            _startTime = lyric.Tick;
            _lyric = lyric.Text;
            _endTime = endTime;
        }


        /// <summary>
        /// Opens an empty syllable at a note-on tick; its text arrives later through the Lyric
        /// setter.
        /// </summary>
        internal TimedLyric( long startTime )
        {
            _startTime = startTime;
            _endTime = long.MaxValue;
            _lyric = string.Empty;
        }

        internal TimedLyric( LyricMetaEvent lyric )
        {
            _startTime = lyric.Tick;
            _lyric = lyric.Text.Trim();
            _endTime = long.MaxValue;
        }

        public long StartTime
        {
            get
            {
                return _startTime;
            }
        }

        public long EndTime
        {
            get
            {
                return _endTime;
            }
            internal set
            {
                _endTime = value;
            }
        }

        public string Lyric
        {
            get
            {
                return _lyric;
            }
            internal set
            {
                _lyric = value.Trim();
            }
        }
    }
}
