/*
 * Holds a unit's text and stores it in a Lyric XML element, with "%" written as "%0025" and a
 * space as "%0020".
 */
using System;
using System.Xml;

namespace IxnoRa.SmfToAssLibrary.XmledTimings
{
    public class Lyric
    {
        public const string ElementName = "Lyric";

        readonly string _text;

        public Lyric( string text )
        {
            _text = text;
        }

        public Lyric( XmlElement element )
        {
            if ( element == null )
                throw new ArgumentNullException( "element" );
            if ( element.Name != ElementName )
                throw new ArgumentException( string.Empty, "element" );

            // Undoes the escapes in reverse order: "a%0020b%0025" becomes "a b%0025", then "a b%";
            // decoding "%0025" first would turn literal text "%0020", stored as "%00250020", into
            // a space.
            _text = element.InnerText
                .Replace( "%0020", " " )
                .Replace( "%0025", "%" )
                ;
        }

        public string Text
        {
            get
            {
                return _text;
            }
        }

        public XmlElement GetElement( XmlDocument document )
        {
            XmlElement element = document.CreateElement( ElementName );

            element.InnerText = _text.Replace( "%", "%0025" ).Replace( " ", "%0020" );

            return element;
        }
    }
}
