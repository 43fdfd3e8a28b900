/*
 * Holds a channel mode message, read as a control number and value pair through
 * ControlChangeEventBase. The constructor is private, so LoadFrom is the only way to create one.
 * LoadFrom reads exactly two data bytes after the status byte, which the caller has already read.
 */
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents
{
    /// <summary>
    /// MIDIメッセージの"チャネル・モード・メッセージ"に対応するイベント情報を表します。
    /// </summary>
    /// <remarks>
    /// これはチャネルメッセージです。
    /// </remarks>
    public sealed class ChannelModeMessageEvent : ControlChangeEventBase
    {
        #region コンストラクタ

        private ChannelModeMessageEvent(byte status, long tick, int controlNumber, int controlValue)
            : base(status, tick, controlNumber, controlValue, "チャネル・モード・メッセージ")
        {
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
        /// The status byte is not checked here, unlike in NoteOnEvent.LoadFrom. Which status values
        /// reach this method is decided by the caller.
        /// </summary>
        internal static ChannelModeMessageEvent LoadFrom(byte status, long tick, BinaryReaderEx reader)
        {
            var data = reader.ReadBytes(2);
            // ReadBytes returns a shorter array at end of stream instead of throwing. This check
            // turns a truncated message into EndOfStreamException.
            if (data.Length != 2)
                throw new System.IO.EndOfStreamException();

            // The first byte becomes the control number and the second the control value.
            return new ChannelModeMessageEvent(status, tick, data[0], data[1]);
        }

        #endregion
    }
}
