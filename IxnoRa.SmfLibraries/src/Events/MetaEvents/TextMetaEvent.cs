/*
 * Represents the general text meta event, type 0x01. Its payload is decoded into Text by
 * TextMetaEventBase. This class supplies only the type code and display name, a quoted string
 * form, and dispatch to the TextMetaEvent visitor overload.
 */
using System;

namespace IxnoRa.SmfLibraries.Events.MetaEvents
{
    /// <summary>
    /// メタイベントの"テキスト"に対応するイベント情報を表します。
    /// </summary>
    public sealed class TextMetaEvent : TextMetaEventBase
    {

        /// <summary>
        /// イベントタイプを取得する定数値(0x01)を取得します。
        /// </summary>
        public const byte EventType = 0x01;
        /// <summary>
        /// イベントの名称を取得する定数値(テキスト)を取得します。
        /// </summary>
        public const string EventName = "テキスト";

        #region コンストラクタ

        /// <summary>
        /// The payload is handed unchanged to the base constructor, and Text is derived there.
        /// </summary>
        internal TextMetaEvent(long tick, byte[] data)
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
            // The decoded Text appears between double quotes after the event name.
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
            // Because this is typed TextMetaEvent, the compiler binds Visit(TextMetaEvent). A null
            // visitor throws NullReferenceException.
            visitor.Visit(this);
        }

        #endregion
    }
}
