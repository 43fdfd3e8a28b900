/*
 * Models one line of lyrics as an ordered list of units, each a text with its timings. A line is
 * built from a slice of a list of text/timing pairs or from a Line XML element, written back with
 * GetElement, and turned back into pairs with Pairs. Start and End take the line's time span from
 * its outer timed units.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using IxnoRa.SmfLibraries.Events.MetaEvents;
using IxnoRa.SmfToAssLibrary.TimedLyrics;
using IxnoRa.Utilities;

namespace IxnoRa.SmfToAssLibrary.XmledTimings
{
    public class Line : IEnumerable<Unit>
    {
        public const string ElementName = "Line";

        readonly List<Unit> _units;


        /// <summary>
        /// Takes mainList[start] up to but not including mainList[end]; start &gt;= end gives an
        /// empty line, and an index past the list throws from the list indexer.
        /// </summary>
        public Line(
              List<Pair<string, List<TimedLyric>>> mainList
            , int start
            , int end
            )
        {
            _units = new List<Unit>();

            for ( int i = start; i < end; i++ )
                _units.Add( new Unit( mainList[i] ) );
        }

        public Line( XmlElement element )
        {
            if ( element == null )
                throw new ArgumentNullException( "element" );
            if ( element.Name != ElementName )
                throw new ArgumentException( string.Empty, "element" );

            _units = new List<Unit>();
            // Only children named Unit become units, in document order.
            foreach ( XmlElement childElement in element.ChildNodes )
                if ( childElement.Name == Unit.ElementName )
                    _units.Add( new Unit( childElement ) );
        }

        public int Count
        {
            get
            {
                return _units.Count;
            }
        }

        public Unit this[int index]
        {
            get
            {
                return _units[index];
            }
        }

        public XmlElement GetElement( XmlDocument document )
        {
            XmlElement result = document.CreateElement( ElementName );

            foreach ( Unit unit in _units )
                result.AppendChild( unit.GetElement( document ) );

            return result;
        }

        public Pair<string, List<TimedLyric>>[] Pairs
        {
            get
            {
                return _units.ConvertAll( delegate( Unit unit ) { return unit.GetPair(); } ).ToArray();
            }
        }

        #region IEnumerable<Unit> Members

        public IEnumerator<Unit> GetEnumerator()
        {
            return _units.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Units with no timings are passed over: with timing counts 0, 2, 1 the line starts at the
        /// second unit's first timing; with no timings at all it is 0.
        /// </summary>
        public long Start
        {
            get
            {
                foreach ( Unit unit in _units )
                    if ( unit.Timings.Count > 0 )
                        return unit.Timings.Start;
                return 0;
            }
        }

        /// <summary>
        /// Mirrors Start from the back, so the span runs from the first to the last timed unit.
        /// </summary>
        public long End
        {
            get
            {
                for ( int i = _units.Count - 1; i >= 0; i-- )
                    if ( _units[i].Timings.Count > 0 )
                        return _units[i].Timings.End;
                return 0;
            }
        }
    }
}
