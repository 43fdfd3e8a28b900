/*
 * Holds a program change message, which carries a single program number byte. The private
 * constructor is reached only through LoadFrom, which reads that one byte after the caller has
 * read the status. ToString reports the Channel derived by the base class together with the
 * program number.
 */
using System;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents
{
    /// <summary>
    /// MIDIメッセージの"プログラム・チェンジ"に対応するイベント情報を表します。
    /// </summary>
    /// <remarks>
    /// これはチャネルメッセージです。
    /// </remarks>
    public sealed class ProgramChangeEvent : MidiEventBase
    {
        /// <summary>
        /// ステータスの値を取得する定数値を取得します。
        /// </summary>
        public const byte StatusBase = 0xC0;

        #region コンストラクタ

        /// <summary>
        /// The status goes to MidiEventBase, which supplies Channel. The program number is kept
        /// here.
        /// </summary>
        private ProgramChangeEvent(byte status, long tick, int programNumber)
            : base(status, tick, "プログラム・チェンジ")
        {
            _programNumber = programNumber;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// プログラム番号を取得します。
        /// </summary>
        public int ProgramNumber { get { return _programNumber; } }

        #endregion

        #region 実装

        private readonly int _programNumber;

        #endregion

        #region Objectのオーバーライド

        /// <summary>
        /// イベントを文字列にして返します。
        /// </summary>
        /// <returns>イベントの内容を表す文字列。</returns>
        public override string ToString()
        {
            // Shows the channel and the program number as stored, e.g. a data byte of 0 prints as
            // プログラム番号0.
            return String.Format("プログラム・チェンジ (チャネル{0}, プログラム番号{1})", Channel, _programNumber);
        }

        #endregion

        #region SmfEventBaseの実装

        /// <summary>
        /// 指定した訪問者を受け入れます。
        /// </summary>
        /// <param name="visitor">訪問者を表す<see cref="ISmfEventVisitor"/>を指定します。</param>
        public override void Accept(ISmfEventVisitor visitor)
        {
            // The static type ProgramChangeEvent makes the compiler choose
            // Visit(ProgramChangeEvent). A null visitor throws NullReferenceException.
            visitor.Visit(this);
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// Unlike NoteOnEvent, this method does not check the status against StatusBase. The caller
        /// decides which status values arrive here.
        /// </summary>
        internal static ProgramChangeEvent LoadFrom(byte status, long tick, BinaryReaderEx reader)
        {
            // ReadByte throws EndOfStreamException if the track data is exhausted. Any value from
            // 0 to 255 is accepted as the program number.
            return new ProgramChangeEvent(status, tick, reader.ReadByte());
        }

        #endregion
    }
}
