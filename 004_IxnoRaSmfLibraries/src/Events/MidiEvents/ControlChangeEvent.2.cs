namespace IxnoRa.SmfLibraries.Events.MidiEvents
{
    /// <summary>
    /// MIDIメッセージの"コントロール・チェンジ"に対応するイベント情報を表します。
    /// </summary>
    /// <remarks>
    /// これはチャネルメッセージです。
    /// </remarks>
    public sealed class ControlChangeEvent : ControlChangeEventBase
    {
        private ControlChangeEvent(byte status, long tick, int controlNumber, int controlValue)
            : base(status, tick, controlNumber, controlValue, "コントロール・チェンジ")
        {
            if (0x79 <= Channel)
                throw new System.ArgumentOutOfRangeException("controlNumber", controlNumber, "値は0x78以下である必要があります。");
        }

        #region SmfEventBaseの実装

        /// <summary>
        /// 指定した訪問者を受け入れます。
        /// </summary>
        /// <param name="visitor">訪問者を表す<see cref="ISmfEventVisitor"/>を指定します。</param>
        public override void Accept(ISmfEventVisitor visitor)
        {
            ((IMidiEventVisitor)visitor).Visit(this);
        }

        #endregion

        #region 内部メソッド

        internal static ControlChangeEvent LoadFrom(byte status, long tick, IO.BinaryReaderEx reader)
        {
            var data = reader.ReadBytes(2);
            if (data.Length != 2)
                throw new System.IO.EndOfStreamException();

            return new ControlChangeEvent(status, tick, data[0], data[1]);
        }

        #endregion
    }
}
