using IxnoRa.SmfLibraries.Events.SystemExclusiveEvents;

namespace IxnoRa.SmfLibraries.Events
{
    /// <summary>
    /// システムエクスクルーシブイベント情報を訪問する訪問者が実装する必要があるメソッドを定義します。
    /// </summary>
    public interface ISysExEventVisitor
    {
        /// <summary>
        /// "システム・エクスクルーシブ"メタイベントを訪問します。
        /// </summary>
        /// <param name="sysExEvent"></param>
        void Visit(SystemExclusiveEvent sysExEvent);
    }
}
