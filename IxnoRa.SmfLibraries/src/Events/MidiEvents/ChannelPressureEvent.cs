/*
 * Holds a channel pressure message, which has one data byte after its status. LoadFrom reads that
 * byte and the private constructor stores it, so LoadFrom is the only way to create one. ToString
 * combines the Channel from the base class with the stored pressure value.
 */
using System;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents
{
    /// <summary>
    /// MIDIメッセージの"チャネル・プレッシャー"に対応するイベント情報を表します。
    /// </summary>
    /// <remarks>
    /// これはチャネルメッセージです。
    /// </remarks>
    public sealed class ChannelPressureEvent : MidiEventBase
    {
        /// <summary>
        /// ステータスの値を取得する定数値を取得します。
        /// </summary>
        public const byte StatusBase = 0xD0;

        #region コンストラクタ

        /// <summary>
        /// The status byte goes to the base class, which derives Channel from it.
        /// </summary>
        private ChannelPressureEvent(byte status, long tick, int pressure)
            : base(status, tick, "チャネル・プレッシャー")
        {
            _pressure = pressure;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// プレッシャーを取得します。
        /// </summary>
        public int Pressure { get { return _pressure; } }

        #endregion

        #region 実装

        private readonly int _pressure;

        #endregion

        #region Objectのオーバーライド

        /// <summary>
        /// イベントを文字列にして返します。
        /// </summary>
        /// <returns>イベントの内容を表す文字列。</returns>
        public override string ToString()
        {
            return String.Format("チャネル・プレッシャー (チャネル{0}, プレッシャー値{1})", Channel, _pressure);
        }

        #endregion

        #region SmfEventBaseの実装

        /// <summary>
        /// 指定した訪問者を受け入れます。
        /// </summary>
        /// <param name="visitor">訪問者を表す<see cref="ISmfEventVisitor"/>を指定します。</param>
        public override void Accept(ISmfEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// The status is not compared with StatusBase here, so the caller must route only suitable
        /// status bytes to this method.
        /// </summary>
        internal static ChannelPressureEvent LoadFrom(byte status, long tick, BinaryReaderEx reader)
        {
            // BinaryReader.ReadByte throws EndOfStreamException when no byte remains, so no length
            // check is needed as in the two-byte readers. The value is stored as read, 0 to 255,
            // without masking to seven bits.
            return new ChannelPressureEvent(status, tick, reader.ReadByte());
        }

        #endregion
    }
}
