/*
 * Holds a note-on message. LoadFrom validates the upper four bits of the status, reads the key and
 * velocity bytes, then builds the event through the private constructor. Velocity is passed to
 * NoteEventBase together with its label and is also kept here for the Velocity property.
 */
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents
{
    /// <summary>
    /// MIDIメッセージの"ノートオン"に対応するイベント情報を表します。
    /// </summary>
    /// <remarks>
    /// これはチャネルメッセージです。
    /// </remarks>
    public sealed class NoteOnEvent : NoteEventBase
    {
        /// <summary>
        /// ステータスの値を取得する定数値を取得します。
        /// </summary>
        public const byte StatusBase = 0x90;

        #region コンストラクタ

        /// <summary>
        /// Velocity goes to the base along with the label ベロシティ and is also stored locally in
        /// _velocity.
        /// </summary>
        private NoteOnEvent(byte status, long tick, int key, int velocity)
            : base(status, tick, key, velocity, "ノートオン", "ベロシティ")
        {
            _velocity = velocity;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// ベロシティを取得します。
        /// </summary>
        public int Velocity { get { return _velocity; } }

        #endregion

        #region 実装

        private readonly int _velocity;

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

        internal static NoteOnEvent LoadFrom(byte status, long tick, BinaryReaderEx reader)
        {
            // Only the upper nibble is compared, so 0x93 (channel nibble 3) passes while 0x80 is
            // rejected. The ArgumentOutOfRangeException is thrown before any data byte is
            // consumed.
            if ((status & 0xF0) != StatusBase)
                throw new System.ArgumentOutOfRangeException("status", status, "ノートオンメッセージのステータス値は0x90から0x9Fまでです。");

            // The two data bytes are read together. A short array means the stream ended
            // mid-message.
            var data = reader.ReadBytes(2);
            if (data.Length != 2)
                throw new System.IO.EndOfStreamException();

            // data[0] is the key and data[1] the velocity, both widened from byte to int without
            // masking.
            return new NoteOnEvent(status, tick, data[0], data[1]);
        }

        #endregion
    }
}
