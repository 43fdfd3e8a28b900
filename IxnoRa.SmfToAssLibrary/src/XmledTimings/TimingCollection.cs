/*
 * Keeps the ordered timings of one unit and moves them between TimedLyric lists, a Timings XML
 * element and new TimedLyric arrays. Construction from TimedLyrics makes one Timing per entry in
 * list order; construction from XML takes each child named Timing in document order. Start and End
 * read the first and last timings, so the span matches the times only while timings are in time
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using IxnoRa.SmfToAssLibrary.TimedLyrics;

namespace IxnoRa.SmfToAssLibrary.XmledTimings
{
    public class TimingCollection : IEnumerable<Timing>
    {
        public const string ElementName = "Timings";

        readonly List<Timing> _timings;


        /// <summary>
        /// An empty list gives an empty collection whose Start and End are 0.
        /// </summary>
        public TimingCollection( List<TimedLyric> timedLyrics )
        {
            if ( timedLyrics == null )
                throw new ArgumentNullException( "timedLyrics" );

            // ConvertAll keeps order and count, and a null entry throws ArgumentNullException from
            // Timing.
            _timings = timedLyrics.ConvertAll( delegate( TimedLyric lyric )
            {
                return new Timing( lyric );
            } );
        }

        public TimingCollection( XmlElement element )
        {
            if ( element == null ) throw new ArgumentNullException( "element" );
            if ( element.Name != ElementName ) throw new ArgumentException( string.Empty, "element" );

            _timings = new List<Timing>();
            foreach ( XmlElement childElement in element.ChildNodes )
                if ( childElement.Name == Timing.ElementName )
                    _timings.Add( new Timing( childElement ) );
        }

        public int Count
        {
            get
            {
                return _timings.Count;
            }
        }

        public Timing this[ int index ]
        {
            get
            {
                return _timings[index];
            }
        }

        #region IEnumerable<Timing> Members

        public IEnumerator<Timing> GetEnumerator()
        {
            return _timings.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public XmlElement GetElement( XmlDocument document )
        {
            XmlElement result = document.CreateElement( ElementName );

            foreach ( Timing timing in _timings )
                result.AppendChild( timing.GetElement( document ) );

            return result;
        }

        /// <summary>
        /// Builds fresh TimedLyric objects on every read, so edits to the returned array or its
        /// items do not change this collection.
        /// </summary>
        public TimedLyric[] TimedLyrics
        {
            get
            {
                List<TimedLyric> result = new List<TimedLyric>();
                foreach ( Timing timing in _timings )
                    result.Add( timing.GetTimedLyric() );
                return result.ToArray();
            }
        }

        public long Start
        {
            get
            {
                // Takes the first timing rather than the least start: starts 10 and 5 in that
                // order give 10.
                return _timings.Count > 0 ? _timings[0].Start : 0;
            }
        }

        public long End
        {
            get
            {
                return _timings.Count > 0 ? _timings[_timings.Count - 1].End : 0;
            }
        }
    }
}
