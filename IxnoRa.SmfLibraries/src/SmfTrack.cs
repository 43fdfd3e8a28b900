/*
 * Parses one MTrk chunk. It checks the four-byte chunk tag, reads the big-endian length and loads
 * exactly that many bytes. Events are then decoded in order from an in-memory copy, each as a
 * delta time followed by an event built by SmfEventBase.LoadFrom with the previous event supplied.
 * The result is a fixed array, and Accept hands the whole track to a visitor, which iterates the
 * events itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxnoRa.SmfLibraries.Events;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries
{
    /// <summary>
    /// SMFのトラックを表します。
    /// </summary>
    public class SmfTrack
    {
        /// <summary>
        /// 指定したストリームからトラックを読み込み、<see cref="SmfTrack"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="reader">読み込み対象のストリームを持つ<see cref="BinaryReaderEx"/>を指定します。</param>
        /// <param name="trackNumber">トラック番号を指定します。</param>
        /// <exception cref="NotSupportedException">トラックのヘッダ情報が不正です。</exception>
        internal SmfTrack(BinaryReaderEx reader, int trackNumber)
        {
            _trackNumber = trackNumber;

            // The tag is compared as Latin-1 text. A mismatch is reported as NotSupportedException
            // and names the track number.
            if (reader.ReadStringAsLatin1(4) != "MTrk")
                throw new NotSupportedException(String.Format("トラック{0}のヘッダ情報が不正です。", trackNumber));

            var trackLength = reader.ReadBigEndianInt32();
            // Reading the whole chunk first confines event parsing to this track's bytes, so the
            // outer reader ends up just past the chunk.
            var data = reader.ReadBytes(trackLength);

            using (var stream = new MemoryStream(data))
            using (var trackReader = new BinaryReaderEx(stream, BinaryReaderEx.Latin1))
            {
                var events = new List<SmfEventBase>();
                SmfEventBase prev = null;
                // PeekChar returns -1 only when the memory stream is exhausted, so the loop runs
                // until every byte of the chunk is consumed.
                while (trackReader.PeekChar() != -1)
                {
                    var delta = trackReader.Read7BitEncodedBigEndianInt();
                    // The previous event, null for the first one, gives LoadFrom access to what
                    // came before.
                    SmfEventBase ev = SmfEventBase.LoadFrom(prev, trackReader, delta);
                    events.Add(ev);
                    prev = ev;
                }
                _events = events.ToArray();
            }
        }

        /// <summary>
        /// このトラック上にある<see cref="SmfEventBase"/>のコレクションを取得します。
        /// </summary>
        public SmfEventBase[] Events { get { return _events; } }

        /// <summary>
        /// 対象となるトラック番号を取得します。
        /// </summary>
        public int TrackNumber { get { return _trackNumber; } }

        /// <summary>
        /// 指定した訪問者を受け入れます。
        /// </summary>
        /// <param name="visitor">訪問者を表す<see cref="ISmfEventVisitor"/>を指定します。</param>
        public void Accept(ISmfEventVisitor visitor)
        {
            // A null visitor is silently ignored instead of raising an exception.
            if (visitor != null)
                visitor.Visit(this);
        }

        #region 実装

        private readonly SmfEventBase[] _events;

        private readonly int _trackNumber;

        #endregion
    }
}
