/*
 * Holds one track's number and its ordered lines, and converts between three forms: the flat list
 * of lyric-and-timing pairs that Main builds, a Track XML element, and back to a flat list through
 * Pairs. The pair constructor splits the list into Line objects at newline entries. The XML
 * constructor reads the Number attribute and Line children. GetElement writes the same shape, so
 * its output can be read back by the XML constructor.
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
    /// <summary>
    /// One track of lines, stored as a Track element with a Number attribute.
    /// </summary>
    public class Track : IEnumerable<Line>
    {
        public const string ElementName = "Track";
        public const string TrackNumberAttributeName = "Number";

        readonly int _trackNumber;
        readonly List<Line> _lines;


        /// <summary>
        /// Splits at every entry whose text is exactly "\n"; the newline entries are dropped, and
        /// two in a row yield an empty line.
        /// </summary>
        public Track( int trackNumber, List<Pair<string, List<TimedLyric>>> trackLyrics )
        {
            _trackNumber = trackNumber;

            if ( trackLyrics == null )
                throw new ArgumentNullException( "trackLyrics" );

            _lines = new List<Line>();
            int lastIndex = 0;
            for ( int i = 0; i < trackLyrics.Count; i++ )
            {
                // String == compares by value, so any entry whose text is a lone newline counts as
                // a line break.
                if ( trackLyrics[i].First == "\n" )
                {
                    // The range handed to Line runs from lastIndex up to the newline at i, so the
                    // newline itself joins no line. For example, entries A, "\n", B give Line(0,
                    // 1), then lastIndex 2, and the tail adds Line(2, 3).
                    _lines.Add( new Line( trackLyrics, lastIndex, i ) );
                    lastIndex = i + 1;
                }
            }

            //さいご端数を
            if ( lastIndex != trackLyrics.Count )
                _lines.Add( new Line( trackLyrics, lastIndex, trackLyrics.Count ) );
        }

        public Track( XmlElement element )
        {
            if ( element == null )
                throw new ArgumentNullException( "element" );
            // Any other element name is rejected with an empty message.
            if ( element.Name != ElementName )
                throw new ArgumentException( string.Empty, "element" );

            // A missing or unparsable Number falls back to 0.
            XmlAttribute numberAttribute = element.Attributes[TrackNumberAttributeName];
            if ( numberAttribute != null )
            {
                try
                {
                    // int.Parse throws on text that is not a number or that overflows an int, and
                    // the catch turns every such failure into 0.
                    _trackNumber = int.Parse( numberAttribute.InnerText );
                }
                catch
                {
                    _trackNumber = 0;
                }
            }
            else
            {
                _trackNumber = 0;
            }

            _lines = new List<Line>();
            // The foreach casts each child node to XmlElement, so a text or comment child throws
            // InvalidCastException; element children with other names are skipped.
            foreach ( XmlElement childElement in element.ChildNodes )
                if ( childElement.Name == Line.ElementName )
                    _lines.Add( new Line( childElement ) );            
        }

        public int Number
        {
            get
            {
                return _trackNumber;
            }
        }

        public int Count
        {
            get
            {
                return _lines.Count;
            }
        }

        public Line this[int index]
        {
            get
            {
                return _lines[index];
            }
        }

        public XmlElement GetElement( XmlDocument document )
        {
            XmlElement result = document.CreateElement( ElementName );

            result.SetAttribute( TrackNumberAttributeName, _trackNumber.ToString() );

            foreach ( Line line in _lines )
                result.AppendChild( line.GetElement( document ) );

            return result;
        }

        /// <summary>
        /// Rebuilds the flat list by inserting a "\n" entry between lines, the inverse of the
        /// constructor, except that a trailing newline does not come back.
        /// </summary>
        public List<Pair<string, List<TimedLyric>>> Pairs
        {
            get
            {
                List<Pair<string, List<TimedLyric>>> result = new List<Pair<string, List<TimedLyric>>>();

                foreach ( Line line in _lines )
                {
                    // The separator goes before every line but the first, so N lines get N-1
                    // newline entries. For example, lines [A], [], [B] flatten to A, "\n", "\n",
                    // B.
                    if ( line != _lines[0] )
                        result.Add( new Pair<string, List<TimedLyric>>( "\n", new List<TimedLyric>() ) );

                    result.AddRange( line.Pairs );
                }

                return result;
            }
        }

        #region IEnumerable<Line> Members

        public IEnumerator<Line> GetEnumerator()
        {
            return _lines.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
