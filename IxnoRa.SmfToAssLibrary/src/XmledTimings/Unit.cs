/*
 * Ties one piece of lyric text to the timings that sing it, and converts between a text/timings
 * pair, a Unit XML element holding a Lyric and a Timings child, and back to a pair.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using IxnoRa.SmfLibraries.Events.MetaEvents;
using IxnoRa.SmfToAssLibrary.TimedLyrics;
using IxnoRa.Utilities;

namespace IxnoRa.SmfToAssLibrary.XmledTimings
{
    public class Unit
    {
        public const string ElementName = "Unit";

        readonly Lyric _lyric;
        readonly TimingCollection _timings;

        public Unit( Pair<string, List<TimedLyric>> pair )
        {
            if ( pair == null )
                throw new ArgumentNullException( "pair" );

            // A null Second list throws ArgumentNullException from TimingCollection.
            _lyric = new Lyric( pair.First );
            _timings = new TimingCollection( pair.Second );
        }

        public Unit( XmlElement element )
        {
            if ( element == null )
                throw new ArgumentNullException( "element" );
            if ( element.Name != ElementName )
                throw new ArgumentException( string.Empty, "element" );

            // The indexer returns the first child with that name, or null when there is none, and
            // the Lyric and TimingCollection constructors then throw ArgumentNullException.
            _lyric = new Lyric( element[Lyric.ElementName] );
            _timings = new TimingCollection( element[TimingCollection.ElementName] );
        }

        public Lyric Lyric
        {
            get
            {
                return _lyric;
            }
        }

        public TimingCollection Timings
        {
            get
            {
                return _timings;
            }
        }

        public XmlElement GetElement( XmlDocument document )
        {
            XmlElement result = document.CreateElement( ElementName );
            result.AppendChild( _lyric.GetElement( document ) );
            result.AppendChild( _timings.GetElement( document ) );
            return result;
        }


        /// <summary>
        /// The list is new and its TimedLyric objects are new, so the caller may change them
        /// without touching this unit.
        /// </summary>
        public Pair<string, List<TimedLyric>> GetPair()
        {
            return new Pair<string, List<TimedLyric>>( _lyric.Text, new List<TimedLyric>( _timings.TimedLyrics ) );
        }
    }
}
