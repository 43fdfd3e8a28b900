/*
 * Keeps any meta event whose type code has no dedicated class. It preserves the type byte and the
 * raw payload so visitors can still inspect them. ToString reports only the type, in hexadecimal.
 */
using System;

namespace IxnoRa.SmfLibraries.Events.MetaEvents
{
    /// <summary>
    /// 未知のメタイベントを表します。
    /// </summary>
    public sealed class UnknownMetaEvent : MetaEventBase
    {
        private readonly byte[] _data;
        internal UnknownMetaEvent(long tick, byte eventType, byte[] data)
            : base(tick, "不明なメタイベント", eventType)
        {
            // The array reference is stored as given, and Data returns that same reference.
            // Changes made through either side are seen by the other.
            _data = data;
        }

        /// <summary>
        /// データを取得します。
        /// </summary>
        public byte[] Data { get { return _data; } }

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

        #region Objectのオーバーライド

        /// <summary>
        /// イベントを文字列にして返します。
        /// </summary>
        /// <returns>イベントの内容を表す文字列。</returns>
        public override string ToString()
        {
            // The type is formatted as two uppercase hex digits, e.g. a type of 0x21 prints as 21.
            return String.Format("不明なメタイベント {0:X2}", Type);
        }

        #endregion
    }
}
