/*
 * Represents the end-of-track meta event, type 0x2F. Its payload length is zero, so the event
 * carries only its tick and fixed name. It overrides IsEndOfTrack to return true, which lets code
 * holding an SmfEventBase detect a track's final event without type tests. Accept sends visitors
 * to the EndOfTrackMetaEvent overload.
 */
namespace IxnoRa.SmfLibraries.Events.MetaEvents
{
    /// <summary>
    /// メタイベントの"トラック終端"に対応するイベント情報を表します。
    /// </summary>
    public sealed class EndOfTrackMetaEvent : MetaEventBase
    {
        /// <summary>
        /// イベントタイプを取得する定数値(0x2F)を取得します。
        /// </summary>
        public const byte EventType = 0x2F;
        /// <summary>
        /// イベントの長さを取得する定数値(0)を取得します。
        /// </summary>
        public const int EventLength = 0;
        /// <summary>
        /// イベントの名称を取得する定数値(トラック終端)を取得します。
        /// </summary>
        public const string EventName = "トラック終端";

        #region コンストラクタ

        /// <summary>
        /// No data parameter is taken because EventLength is 0 and there is nothing to decode.
        /// </summary>
        internal EndOfTrackMetaEvent(long tick)
            : base(tick, EventName, EventType)
        {
        }

        #endregion

        #region Objectのオーバーライド

        /// <summary>
        /// イベントを文字列にして返します。
        /// </summary>
        /// <returns>イベントの内容を表す文字列。</returns>
        public override string ToString()
        {
            // With no payload values to show, the string is just the event name.
            return EventName;
        }

        #endregion

        #region SmfEventBaseの実装

        /// <summary>
        /// トラックの終端を表すイベントかどうかを取得します。
        /// </summary>
        public override bool IsEndOfTrack { get { return true; } }

        /// <summary>
        /// 指定した訪問者を受け入れます。
        /// </summary>
        /// <param name="visitor">訪問者を表す<see cref="ISmfEventVisitor"/>を指定します。</param>
        public override void Accept(ISmfEventVisitor visitor)
        {
            // Overload resolution on the static type EndOfTrackMetaEvent picks the matching Visit.
            // A null visitor throws NullReferenceException.
            visitor.Visit(this);
        }

        #endregion
    }
}
