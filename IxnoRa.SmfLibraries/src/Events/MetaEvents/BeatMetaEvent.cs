/*
 * Holds a time-signature meta event whose four payload bytes are decoded once, in the constructor,
 * into numerator, denominator, MIDI clock count and thirty-second-note count. The stored
 * denominator is the actual value, not the exponent found in the file. The values never change
 * after construction. Accept sends the visitor to its BeatMetaEvent overload, and ToString formats
 * all four values.
 */
namespace IxnoRa.SmfLibraries.Events.MetaEvents
{

    /// <summary>
    /// メタイベントの"拍子"に対応するイベント情報を表します。
    /// </summary>
    public sealed class BeatMetaEvent : MetaEventBase
    {
        /// <summary>
        /// イベントタイプを取得する定数値(0x58)を取得します。
        /// </summary>
        public const byte EventType = 0x58;
        /// <summary>
        /// イベントの長さを取得する定数値(4)を取得します。
        /// </summary>
        public const int EventLength = 4;
        /// <summary>
        /// イベントの名称を取得する定数値(拍子)を取得します。
        /// </summary>
        public const string EventName = "拍子";

        #region コンストラクタ

        /// <summary>
        /// The data array must hold at least EventLength (4) bytes. Nothing here checks its length,
        /// so a shorter array throws IndexOutOfRangeException.
        /// </summary>
        internal BeatMetaEvent(long tick, byte[] data)
            : base(tick, EventName, EventType)
        {
            _numerator = data[0];
            // The second byte is a power-of-two exponent, so bytes 6 and 3 give 1 << 3 = 8 and a
            // 6/8 signature. C# masks int shift counts to five bits, so a byte of 32 yields 1
            // again.
            _denominator = 1 << data[1];
            _clocksPerMidiCount = data[2];
            _thirtySecondNoteCountPerQuarterNote = data[3];
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 拍子の分子を取得します。
        /// </summary>
        public int Numerator { get { return _numerator; } }

        /// <summary>
        /// 拍子の分母を取得します。
        /// </summary>
        public int Denominator { get { return _denominator; } }

        /// <summary>
        /// メトロノーム1カウントの長さがMIDI平均カウントの何個分になるかを取得します。
        /// </summary>
        public int ClocksPerMidiCount { get { return _clocksPerMidiCount; } }

        /// <summary>
        /// MIDIのクォーター・ノートの32分音符が何個分になるかを取得します。
        /// </summary>
        public int ThirtySecondNoteCountPerQuarterNote { get { return _thirtySecondNoteCountPerQuarterNote; } }

        #endregion

        #region 実装

        private readonly int _numerator;
        private readonly int _denominator;
        private readonly int _clocksPerMidiCount;
        private readonly int _thirtySecondNoteCountPerQuarterNote;

        #endregion

        #region SmfEventBaseの実装

        /// <summary>
        /// 指定した訪問者を受け入れます。
        /// </summary>
        /// <param name="visitor">訪問者を表す<see cref="ISmfEventVisitor"/>を指定します。</param>
        public override void Accept(ISmfEventVisitor visitor)
        {
            // Because the static type of this is BeatMetaEvent, overload resolution picks
            // Visit(BeatMetaEvent). The visitor gets the concrete type without any casts.
            visitor.Visit(this);
        }

        #endregion

        #region Objectのオーバーライド

        /// <summary>
        /// イベントを文字列にして返します。
        /// </summary>
        /// <returns>イベントの内容を表す文字列。</returns>
        public override string ToString()
        {
            // The denominator printed here is the decoded value, e.g. 8, not the exponent 3 read
            // from the file.
            return string.Format("{0} ({1}/{2}拍子, {3}MIDIカウント/メトロノーム1カウント, 32分音符×{4}=4分音符",
                EventName, _numerator, _denominator, _clocksPerMidiCount, _thirtySecondNoteCountPerQuarterNote);
        }

        #endregion
    }
}
