/*
 * Represents the lyric meta event, type 0x05. Decoding of the text payload happens in
 * TextMetaEventBase. This class only fixes the type code and name, formats the decoded Text in
 * quotes, and dispatches visitors to the LyricMetaEvent overload.
 */
using System;

namespace IxnoRa.SmfLibraries.Events.MetaEvents
{
    /// <summary>
    /// メタイベントの"歌詞"に対応するイベント情報を表します。
    /// </summary>
    public sealed class LyricMetaEvent : TextMetaEventBase
    {

        /// <summary>
        /// イベントタイプを取得する定数値(0x05)を取得します。
        /// </summary>
        public const byte EventType = 0x05;
        /// <summary>
        /// イベントの名称を取得する定数値(歌詞)を取得します。
        /// </summary>
        public const string EventName = "歌詞";

        #region コンストラクタ

        /// <summary>
        /// The bytes are forwarded to the base constructor as received, and the base produces Text.
        /// </summary>
        internal LyricMetaEvent(long tick, byte[] data)
            : base(tick, EventName, EventType, data)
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
            // An empty lyric still prints the name followed by two quote marks.
            return String.Format("{0} \"{1}\"", EventName, Text);
        }

        #endregion

        #region SmfEventBaseの実装

        /// <summary>
        /// 指定した訪問者を受け入れます。
        /// </summary>
        /// <param name="visitor">訪問者を表す<see cref="ISmfEventVisitor"/>を指定します。</param>
        public override void Accept(ISmfEventVisitor visitor)
        {
            // The static type LyricMetaEvent selects Visit(LyricMetaEvent). A null visitor throws
            // NullReferenceException.
            visitor.Visit(this);
        }

        #endregion
    }
}
