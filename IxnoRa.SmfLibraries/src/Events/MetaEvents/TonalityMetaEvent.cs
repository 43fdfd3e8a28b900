/*
 * Decodes a key-signature meta event's two payload bytes into a Japanese key name. The name is
 * chosen from a fixed two-row table and stored once in the constructor. The raw bytes are not
 * kept, so KeyName and ToString both expose only that name.
 */
namespace IxnoRa.SmfLibraries.Events.MetaEvents
{
    /// <summary>
    /// メタイベントの"調"に対応するイベント情報を表します。
    /// </summary>
    public sealed class TonalityMetaEvent : MetaEventBase
    {
        /// <summary>
        /// イベントタイプを取得する定数値(0x59)を取得します。
        /// </summary>
        public const byte EventType = 0x59;
        /// <summary>
        /// イベントの長さを取得する定数値(2)を取得します。
        /// </summary>
        public const int EventLength = 2;
        /// <summary>
        /// イベントの名称を取得する定数値(調)を取得します。
        /// </summary>
        public const string EventName = "調";

        #region コンストラクタ

        internal TonalityMetaEvent(long tick, byte[] data)
            : base(tick, EventName, EventType)
        {
            // The first byte holds a signed sharp/flat count. Adding 7 and casting to byte maps
            // -7..7 onto 0..14. Example: 0xFD (three flats) gives 253 + 7 = 260, (byte)260 = 4, 4
            // % 15 = 4, which selects 変ホ長調. Out-of-range counts wrap modulo 15 instead of
            // throwing, e.g. 8 gives 0.
            int index = (byte)(data[0] + 7) % 15;
            // A second byte of 0 selects the major row and 1 the minor row. The % 2 keeps any
            // other value in range, so 2 reads as major.
            int indexOfKeys = data[1] % 2;
            _keyName = KeyNames[indexOfKeys][index];
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 調の名前を取得します。
        /// </summary>
        public string KeyName { get { return _keyName; } }

        #endregion

        #region 実装

        private readonly string _keyName;

        /// <summary>
        /// Both rows run from seven flats to seven sharps, so one index selects the relative major
        /// or minor: index 7 gives ハ長調 or イ短調.
        /// </summary>
        private static readonly string[][] KeyNames =
        {
            new[]
            {
                "変ハ長調", "変ト長調", "変ニ長調", "変イ長調", "変ホ長調",
                "変ロ長調", "ヘ長調", "ハ長調", "ト長調", "ニ長調",
                "イ長調", "ホ長調", "ロ長調", "嬰へ長調", "嬰ハ長調"
            },
            new[]
            {
                "変イ短調", "変ホ短調", "変ロ短調", "ヘ短調", "ハ短調",
                "ト短調", "ニ短調", "イ短調", "ホ短調", "ロ短調",
                "嬰ヘ短調", "嬰ハ短調", "嬰ト短調", "嬰ニ短調", "嬰イ短調"
            }
        };

        #endregion

        #region SmfEventBaseの実装

        /// <summary>
        /// 指定した訪問者を受け入れます。
        /// </summary>
        /// <param name="visitor">訪問者を表す<see cref="ISmfEventVisitor"/>を指定します。</param>
        public override void Accept(ISmfEventVisitor visitor)
        {
            // The static type TonalityMetaEvent binds Visit(TonalityMetaEvent). A null visitor
            // throws NullReferenceException.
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
            // Prints the stored key name, e.g. "調 (ハ長調)" for a zero sharp/flat count in the major
            // row.
            return string.Format("{0} ({1})", EventName, _keyName);
        }

        #endregion
    }
}
