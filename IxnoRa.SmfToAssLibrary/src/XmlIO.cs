/*
 * Holds a set of lyric tracks together with their AssWriteOptions and the TickRanges used to turn
 * ticks into times. It converts all of it to and from one XML document whose root is SmfToAss.
 * Loading takes Options, Track and TickToTime children by name and ignores any others. GetDocument
 * writes the options first, then each track in list order, then the ranges as base64 of
 * TickRanges.SerializeTo. Options is never left null, while Ranges may be null and is then left
 * out of the output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using IxnoRa.SmfLibraries;
using IxnoRa.SmfToAssLibrary.XmledTimings;

namespace IxnoRa.SmfToAssLibrary
{
    /// <summary>
    /// .xmlファイルの入出力を行うクラスです。
    /// </summary>
    public class XmlIO : IEnumerable<Track>
    {
        /// <summary>
        /// XML文書のルート要素の名前です。
        /// </summary>
        public const string ElementName = "SmfToAss";
        private AssWriteOptions _options;
        private List<Track> _tracks;
        private TickRanges _ranges;

        /// <summary>
        /// Starts with no tracks and default options; the given ranges are stored as they are and
        /// may be null.
        /// </summary>
        public XmlIO(TickRanges ranges)
        {
            this._options = new AssWriteOptions();
            this._tracks = new List<Track>();
            this._ranges = ranges;
        }

        /// <summary>
        /// XMLの入出力を行うオブジェクトを初期化します。
        /// </summary>
        /// <param name="document">入力するXML文書を指定します。</param>
        public XmlIO(XmlDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            XmlElement root = document.DocumentElement;
            if (root == null || root.Name != XmlIO.ElementName)
            {
                throw new ArgumentException(String.Empty, "document");
            }
            this._tracks = new List<Track>();
            // Children are handled in document order: each Track is appended, while a repeated
            // Options or TickToTime element replaces the one read before it.
            foreach (XmlElement node in root.ChildNodes)
            {
                switch (node.Name)
                {
                    case AssWriteOptions.ElementName:
                        this._options = new AssWriteOptions(node);
                        break;

                    case Track.ElementName:
                        this._tracks.Add(new Track(node));
                        break;

                    case "TickToTime":

                        // The text is base64 of the bytes TickRanges.SerializeTo produced in
                        // GetDocument; Convert.FromBase64String throws FormatException if it is
                        // not valid base64.
                        MemoryStream stream = new MemoryStream(Convert.FromBase64String(node.InnerText));
                        this._ranges = TickRanges.DeserializeFrom(stream);
                        break;
                    default:
                        break;
                }
            }
            // Without an Options child the defaults are used; when there is no TickToTime child,
            // _ranges stays null.
            if (this._options == null)
            {
                this._options = new AssWriteOptions();
            }
        }

        /// <summary>
        /// Options要素が保持するAssWriteOptionsを取得/設定します。
        /// </summary>
        public AssWriteOptions Options
        {
            get
            {
                return this._options;
            }
            set
            {
                // Null is replaced by fresh defaults so GetDocument can always call
                // _options.GetElement.
                if (value == null)
                {
                    this._options = new AssWriteOptions();
                }
                else
                {
                    this._options = value;
                }
            }
        }

        public TickRanges Ranges
        {
            get
            {
                return this._ranges;
            }
            set
            {
                this._ranges = value;
            }
        }

        public void AddTrack(Track track)
        {
            this._tracks.Add(track);
        }

        public int TrackCount { get { return this._tracks.Count; } }

        /// <summary>
        /// The index must be from 0 to TrackCount - 1, here and in RemoveTrackAt; List throws
        /// ArgumentOutOfRangeException otherwise.
        /// </summary>
        public Track this[int index] { get { return this._tracks[index]; } }

        public void RemoveTrackAt(int index)
        {
            this._tracks.RemoveAt(index);
        }

        public IEnumerator<Track> GetEnumerator()
        {
            return this._tracks.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// このオブジェクトの表現するXML文書を返します。
        /// </summary>
        public XmlDocument GetDocument()
        {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration declare = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(declare);
            XmlElement root = doc.CreateElement(XmlIO.ElementName);
            doc.AppendChild(root);
            root.AppendChild(this._options.GetElement(doc));
            foreach (Track track in this._tracks)
            {
                root.AppendChild(track.GetElement(doc));
            }
            if (this._ranges != null)
            {
                XmlElement timesElement = doc.CreateElement("TickToTime");
                root.AppendChild(timesElement);
                // ToArray copies the whole buffer regardless of the stream's position after
                // SerializeTo, so no rewind is needed.
                MemoryStream stream = new MemoryStream();
                this._ranges.SerializeTo(stream);
                timesElement.InnerText = Convert.ToBase64String(stream.ToArray());
            }

            return doc;
        }
    }
}
