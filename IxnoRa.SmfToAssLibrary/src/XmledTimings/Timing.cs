/*
 * Holds one timed syllable's start tick, end tick and text, converting between a TimedLyric and a
 * Timing XML element. The ticks go to Start and End attributes written and parsed with the
 * invariant culture, so a file reads back the same under any locale; the text uses the same "%"
 * and space escapes as Lyric.
 */
using System;
using System.Globalization;
using System.Xml;

using IxnoRa.SmfToAssLibrary.TimedLyrics;

namespace IxnoRa.SmfToAssLibrary.XmledTimings
{
    public class Timing
    {
        public const string ElementName = "Timing";

        readonly long _startTick;
        readonly long _endTick;
        readonly string _lyric;


        /// <summary>
        /// Copies the values, so later changes to the TimedLyric's EndTime or Lyric do not reach
        /// this timing.
        /// </summary>
        public Timing( TimedLyric timedLyric )
        {
            if ( timedLyric == null ) throw new ArgumentNullException( "timedLyric" );

            _startTick = timedLyric.StartTime;
            _endTick = timedLyric.EndTime;
            _lyric = timedLyric.Lyric;
        }

        public Timing( XmlElement element )
        {
            if ( element == null ) throw new ArgumentNullException( "element" );
            if ( element.Name != ElementName ) throw new ArgumentException( string.Empty, "element" );

            // A value that is not a whole number throws FormatException from long.Parse.
            _startTick = long.Parse(
                element.Attributes["Start"].InnerText,
                CultureInfo.InvariantCulture
                );
            _endTick = long.Parse(
                element.Attributes["End"].InnerText,
                CultureInfo.InvariantCulture
                );
            _lyric = element.InnerText
                .Replace( "%0020", " " )
                .Replace( "%0025", "%" )
                ;
        }


        public long Start
        {
            get
            {
                return _startTick;
            }
        }

        public long End
        {
            get
            {
                return _endTick;
            }
        }

        public string Lyric
        {
            get
            {
                return _lyric;
            }
        }

        public XmlElement GetElement( XmlDocument document )
        {
            XmlElement result = document.CreateElement( ElementName );
            // "%" is escaped before spaces so the "%" in each "%0020" is not escaped again.
            result.InnerText = _lyric.Replace( "%", "%0025" ).Replace( " ", "%0020" );
            result.SetAttribute( "Start", _startTick.ToString( CultureInfo.InvariantCulture ) );
            result.SetAttribute( "End", _endTick.ToString( CultureInfo.InvariantCulture ) );
            return result;
        }

        /// <summary>
        /// Builds a new TimedLyric on each call through its public constructor, which keeps the
        /// text untrimmed.
        /// </summary>
        public TimedLyric GetTimedLyric()
        {
            return new TimedLyric( _startTick, _endTick, _lyric );
        }
    }
}
